/*
 * Queues notification requests through static methods on a single persistent instance and shows
 * them later, one at a time, from two polling coroutines. Every half second, pop shows a pending
 * trophy, a level-up, or the next achievement, in that priority, and only while the main panel is
 * on top. popPurchaseSuccess shows the next purchased currency, purchased cue, received cue or
 * received currency whenever the top panel is not a CelebratePanel. Levelup grants its gold when
 * requested, not when shown. The static methods use instance, so Awake must have run first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class NotifyPopper : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one used.
    /// </summary>
    private static NotifyPopper instance;

    #region Notifyee data and method

    // Achievement
    private Queue<AchievementConfig> achievementQueue;

    /// <summary>
    /// Nothing is deduplicated, so the same config queued twice pops twice.
    /// </summary>
    public static void Achievement(AchievementConfig achievement)
    {
        instance.achievementQueue.Enqueue(achievement);
    }

    // trophy and levelup

    private bool levelupRequest;
    private bool trophyRequest;
    private int oldLevel;
    private int newLevel;
    private TrophyType trophyType;

    /// <summary>
    /// Only a rise in level counts. For example, Levelup(3, 5) stores 3 and 5 and adds the gold
    /// prize for level 5 alone. A second call before the popup shows overwrites both levels but
    /// adds its gold again.
    /// </summary>
    public static void Levelup(int oldLevel, int newLevel)
    {
        if (newLevel > oldLevel)
        {
            instance.oldLevel = oldLevel;
            instance.newLevel = newLevel;
            instance.levelupRequest = true;

            // give player gold for the levelup
            var levelupTable = RuntimeGameConfigs.instance.levelExp;
            GameCurrency.GetInstance().AddCurrency(new GameMoney(0, levelupTable.GetGoldPrizeByLevel(newLevel)));
        }
    }

    public static void Trophy(TrophyType trophyType)
    {
        // Only one trophy can be pending, so a second request before pop consumes the first
        // throws.
        if (instance.trophyRequest)
        {
            throw new System.Exception("Not support multiple trophy request.");
        }

        instance.trophyRequest = true;
        instance.trophyType = trophyType;
    }

    // Purchased cue item or chip or gold
    private Queue<CueConfig> cueQueue;
    private Queue<GameMoney> currencyQueue;

    public static void PurchaseCurrency(GameMoney money)
    {
        instance.currencyQueue.Enqueue(money);
    }

    public static void PurchaseCue(CueConfig config)
    {
        instance.cueQueue.Enqueue(config);
    }

    // Obtain item
    private Queue<GetCurrencyRequest> getCurrencyQueue;
    private Queue<CueConfig> getCueQueue;

    public static void GetCurrency(GameMoney money, string description = null)
    {
        instance.getCurrencyQueue.Enqueue(new GetCurrencyRequest(money, description));
    }

    public static void GetCue(CueConfig config)
    {
        instance.getCueQueue.Enqueue(config);
    }

    /// <summary>
    /// Pairs an amount with an optional description, and null lets CelebratePanel use its default
    /// text.
    /// </summary>
    private class GetCurrencyRequest
    {
        public GameMoney money;
        public string description;

        public GetCurrencyRequest(GameMoney money, string description)
        {
            this.money = money;
            this.description = description;
        }
    }

    #endregion

    #region Monobehaviour

    void Awake()
    {
        // Survives scene loads, so queued notifications are kept across scenes.
        DontDestroyOnLoad(gameObject);
        achievementQueue = new Queue<AchievementConfig>();
        cueQueue = new Queue<CueConfig>();
        currencyQueue = new Queue<GameMoney>();
        getCueQueue = new Queue<CueConfig>();
        getCurrencyQueue = new Queue<GetCurrencyRequest>();
        levelupRequest = false;
        trophyRequest = false;

        instance = this;
    }

    void Start()
    {
        // The two loops run independently and can each push a panel on the same frame.
        StartCoroutine(pop());
        StartCoroutine(popPurchaseSuccess());
    }

    IEnumerator pop()
    {
        WaitForSeconds wait = new WaitForSeconds(0.5f);

        while (true)
        {
            yield return wait;

            // Requests stay queued while any other panel is on top.
            if (!UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.MainPanel))
            {
                continue; // the only place the pop up will appear is the main panel;
            }

            // One popup per tick. After it is pushed, the main panel is no longer on top, so the
            // following ticks wait until it returns.
            if (trophyRequest)
            {
                trophyRequest = false;
                CelebratePanel.GetTrophy(trophyType);
            }
           else if (levelupRequest)
            {
                levelupRequest = false;
                var basePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.LevelUpPanel, null);
                var panel = basePanel.panel.GetComponent<LevelupPanel>();
                panel.Levelup(oldLevel, newLevel);
            }
            else if (achievementQueue.Count > 0)
            {
                var basePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.GetAchievementPanel, null);
                GetAchievementPanel panel = basePanel.panel.GetComponent<GetAchievementPanel>();
                panel.Initialize(achievementQueue.Dequeue());
            }
        }
    }

    IEnumerator popPurchaseSuccess()
    {
        WaitForSeconds wait = new WaitForSeconds(0.5f);

        while (true)
        {
            yield return wait;

            // Each item shows a CelebratePanel, so the next one waits until that panel leaves the
            // top. This loop does not require the main panel.
            if (!UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.CelebratePanel))
            {
                if (currencyQueue.Count != 0)
                {
                    GameMoney money = currencyQueue.Dequeue();

                    switch (money.moneyType)
                    {
                        case GameMoney.MoneyType.CHIP:
                            CelebratePanel.PurchaseChip(money.amount);
                            break;

                        case GameMoney.MoneyType.GOLD:
                            CelebratePanel.PurchaseGold(money.amount);
                            break;

                        default:
                            // An exception here ends this coroutine, so no further purchase or
                            // received items are shown.
                            throw new System.Exception("Do not support multple money type.");
                    }
                }
                else if (cueQueue.Count != 0)
                {
                    CelebratePanel.PurchaseCue(cueQueue.Dequeue());
                }
                else if (getCueQueue.Count != 0)
                {
                    CelebratePanel.GetCue(getCueQueue.Dequeue());
                }
                else if (getCurrencyQueue.Count != 0)
                {
                    var request = getCurrencyQueue.Dequeue();

                    // Money types other than chip and gold are dequeued without showing anything.
                    switch (request.money.moneyType)
                    {
                        case GameMoney.MoneyType.CHIP:
                            CelebratePanel.GetChip(request.money.amount, request.description);
                            break;

                        case GameMoney.MoneyType.GOLD:
                            CelebratePanel.GetGold(request.money.amount, request.description);
                            break;
                    }
                }
            }
        }
    }

    #endregion
}
