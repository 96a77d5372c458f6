/*
 * A lobby entry card for one paid match tier. It shows the tier's prize, entry fee and rule text,
 * and the progress of its linked trophy. Show must run first, because it stores the dataBlock that
 * needChip, ShowHighLightObj, GetRuleStr and ClickEntrance all read. While the trophy is unlocked,
 * OnEnable starts a once-a-second countdown. When that countdown runs out, it plays the out
 * animation and redraws the card through ShowCupInfo.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleEntrance : MonoBehaviour
{
    public ImageNumberFlexible prize;
    public Text fee;
    public Text online;
    public Text cupInformationTitle;
    public Text buff;
    public TrophyType trophyType;
    public GameObject trophyOwnObj;
    public GameObject trophyNotOwnObj;
    public GameObject noGuideLinesObj;
    public GameObject highLightObj;
    public Text trophyToWin;
    public Text trophyLeftTimeText;
    public Text ruleTitle;
    public Text endText;
    public Image trophyProgression;
    public Image timeProgression;
    public Animator cupInfoAnim;
    private BattleValueConfig dataBlock;
    private Action<int> enterCB;
    private TimeSpan trophyLeftTime;
    private DateTime updateTimeTag;
    private MonoBehaviour countdownHost;
    private System.Collections.IEnumerator countdown;

    public int needChip
    {
        get { return dataBlock.fee; }
    }

    /// <summary>
    /// Comparison for sorting cards: higher fees come first and null cards go last. With fees 500
    /// (left) and 100 (right), 100.CompareTo(500) returns -1, so the 500 card sorts ahead.
    /// </summary>
    public static int FeeDescending(BattleEntrance left, BattleEntrance right)
    {
        if (left == null && right == null) return 0;
        if (left == null) return 1;
        if (right == null) return -1;

        return right.dataBlock.fee.CompareTo(left.dataBlock.fee);
    }

    public void Show(BattleValueConfig dataBlock, Action<int> enterCallback = null)
    {
        this.dataBlock = dataBlock;
        prize.ChangeNumber(Util.FormatDigit(dataBlock.prize.ToString()));
        fee.text = Util.FormatDigit(dataBlock.fee.ToString());
        if (online != null)
        {
            online.text = "Players Online:" + 999;
        }
        
        enterCB = enterCallback;
        ShowCupInfo();
        noGuideLinesObj.SetActive(dataBlock.guideLine == 0);
        ruleTitle.text = GetRuleStr();
        // The cup-info Animator stays off until ShowCupInfoAnim turns it on.
        cupInfoAnim.enabled = false;
    }

    /// <summary>
    /// Refreshes the trophy area from the shared trophy manager. It shows either the remaining-time
    /// state or the earned-count state.
    /// </summary>
    public void ShowCupInfo()
    {
        buff.text = TrophyManager.TrophyEffectDescript(trophyType);
        TrophyManager trophyManager = FrontEndUserData.trophyManager;
        bool isUnlocked = trophyManager.IsTrophyUnlocked(trophyType);
        if (isUnlocked)
        {
            // The time bar fills by the share of active time left: 12h left of a 48h total gives
            // 0.25.
            timeProgression.fillAmount = (float) (trophyManager.GetTrophyLeftTime(trophyType).TotalSeconds/trophyManager.GetTrophyTotalActiveTime(trophyType).TotalSeconds);
            // Trophies in the static unlockTrophyType collection return here. Their visibility
            // toggles and title text stay as they were.
            if (TrophyManager.unlockTrophyType.Contains(trophyType))
            {
                return;
            }
        }
        trophyOwnObj.SetActive(isUnlocked);
        trophyNotOwnObj.SetActive(!isUnlocked);
        endText.gameObject.SetActive(isUnlocked);
        buff.gameObject.SetActive(isUnlocked);
        cupInformationTitle.gameObject.SetActive(!isUnlocked);

        if (!isUnlocked)
        {
            trophyToWin.text = string.Format("{0}/{1}", trophyManager.GetTrophyAchieveTimes(trophyType), trophyManager.GetTrophyNeedAchieveTimes(trophyType));
            // Progress toward unlocking: 2 of 5 wins shows "2/5" and a fill of 0.4.
            trophyProgression.fillAmount = trophyManager.GetTrophyAchieveTimes(trophyType)*1.0f/trophyManager.GetTrophyNeedAchieveTimes(trophyType);
        }
        cupInformationTitle.text = RuntimeGameConfigs.instance.text.GetText(1218);
    }

    public void ShowCupInfoAnim(bool isIn = true)
    {
        cupInfoAnim.enabled = true; 
        string animName = isIn ? "Anim_CupGetInfo-In" : "Anim_CupGetInfo-Out";
        cupInfoAnim.Play(animName);
    }

    public void ShowHighLightObj(int recommandID)
    {
        highLightObj.SetActive(dataBlock.id == recommandID);
    }

    /// <summary>
    /// Builds the rule text from ruleTextID, a list of numeric text IDs joined by '_'. "12_34"
    /// becomes text 12, a newline, then text 34. A null or empty ID gives an empty string, and a
    /// segment that is not a number makes int.Parse throw.
    /// </summary>
    private string GetRuleStr()
    {
        StringBuilder builder = new StringBuilder();
        
        if (!String.IsNullOrEmpty(dataBlock.ruleTextID))
        {
            var textConfig = RuntimeGameConfigs.instance.text;
            var textIDs = dataBlock.ruleTextID.Split('_');
            for (int i = 0; i < textIDs.Length; i++)
            {
                builder.Append(textConfig.GetText(int.Parse(textIDs[i])));
                if (i < textIDs.Length - 1)
                {
                    builder.Append("\n");
                }
            }
        }

        return builder.ToString();
    }

    void OnEnable()
    {
        var mgr = FrontEndUserData.trophyManager;
        if (mgr.IsTrophyUnlocked(trophyType))
        {
            // The countdown runs on the main panel's coroutine host, so OnDisable stops it there.
            trophyLeftTime = mgr.GetTrophyLeftTime(trophyType);
            countdownHost = (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel).GetUICoroutine();
            // trophyLeftTime is read from the manager once, here. After that the coroutine counts
            // it down locally.
            countdown = updateTrophyLeftTime();
            countdownHost.StartCoroutine(countdown);
        }
    }

    void OnDisable()
    {
        // Stops coroutines on this card and also the countdown started on the external host, which
        // StopAllCoroutines here would not reach.
        StopAllCoroutines();
        if (countdownHost != null)
        {
            countdownHost.StopCoroutine(countdown);
        }
    }

    /// <summary>
    /// Shows the time left as days, hours and minutes, refreshed once a second. Each tick subtracts
    /// the real elapsed time, so a late frame still counts correctly. The fill bar, by contrast, is
    /// recomputed from the manager's own left time. As a do-while loop, it draws at least once even
    /// if the time has already run out.
    /// </summary>
    System.Collections.IEnumerator updateTrophyLeftTime()
    {
        WaitForSeconds wait = new WaitForSeconds(1);
        updateTimeTag = DateTime.Now;
        do
        {
            trophyLeftTimeText.text = string.Format("{0}d {1}h {2}m", trophyLeftTime.Days, trophyLeftTime.Hours, trophyLeftTime.Minutes);
            yield return wait;
            trophyLeftTime -= (DateTime.Now - updateTimeTag);
            updateTimeTag = DateTime.Now;
            var mgr = FrontEndUserData.trophyManager;
            timeProgression.fillAmount = (float) (mgr.GetTrophyLeftTime(trophyType).TotalSeconds / mgr.GetTrophyTotalActiveTime(trophyType).TotalSeconds);
        } while (trophyLeftTime.TotalSeconds > 0);

        // Once the time is gone, the card hides the cup info and redraws in its expired state.
        ShowCupInfoAnim(false);
        ShowCupInfo();
    }

    public void ClickEntrance(int matchTime = 10)
    {
        // Without enough chips for the fee, the chip-shortage handler runs and no match is
        // requested.
        if (GameCurrency.GetInstance().chip < dataBlock.fee)
        {
            CurrencyNotEnoughHandler.ChipNotEnough();
            return;
        }

		SingleClass<FightMgr>.GetInstance().ballLogic.RequestMatch(dataBlock, matchTime, false);
        if (enterCB != null)
        {
            // The callback gets the fee only after the match request has been sent.
            enterCB(dataBlock.fee);
        }
    }

    public void ClickCityInfo(Animator animator)
    {
        GameSound.Play(GameSoundType.Btn);
        // The rule text is passed to CityInfo as its title.
        animator.gameObject.GetComponent<CityInfo>().Show(GetRuleStr());
        animator.Play("Anim_Window-In");
    }
}
