/*
 * Popup for an unlocked achievement. It shows the badge, name and reward, and lets the player
 * collect the reward and, when logged into Facebook, share the badge once. Collecting credits the
 * currency, plays the matching animation, counts the shown amount down and records the claim for
 * upload. After the fade-out, any count-down tween is killed and the panel is popped. For a fixed
 * set of achievement ids, the rate-us panel is then shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GetAchievementPanel : MonoBehaviour
{
    public Image icon;
    public Image rewardIcon;
    public Text achievementName;
    public Text rewardNumber;
    public Button shareButton;

    public GameObject chipAnimation;
    public GameObject goldAnimation;

    public Sprite chipSprite;
    public Sprite goldSprite;

    public SpriteCollection achievementIcons;

    public AudioSource getSound;

    private AchievementConfig config;

    private int rewardTweenNumber;
    private Tweener tweener;

    /// <summary>
    /// Checked after the fade-out to decide whether the rate-us panel follows this one.
    /// </summary>
    private bool rateUsTriggerAchievement
    {
        get
        {
            switch(config.id)
            {
                case 30:
                case 31:
                case 32:
                case 33:
                case 34:
                case 37:
                    return true;
                default:
                    return false;
            }
        }
    }

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    public void Initialize(AchievementConfig config)
    {
        this.config = config;
        icon.sprite = achievementIcons.GetSpriteByName(config.imageName);
        achievementName.text = config.displayName;

        GameMoney reward = config.reward;
        // A money type other than chip or gold leaves the reward icon's sprite as it was.
        switch (reward.moneyType)
        {
            case GameMoney.MoneyType.CHIP:
                rewardIcon.sprite = chipSprite;
                break;
            case GameMoney.MoneyType.GOLD:
                rewardIcon.sprite = goldSprite;
                break;
            default:
                break;
        }
        rewardNumber.text = reward.amount.ToString();

        shareButton.gameObject.SetActive(Facebook.Unity.FB.IsLoggedIn);
    }

    public void ClosePanel()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    public void FadeOutAnimationEnd()
    {
        // Killing the tween stops its OnUpdate from writing to rewardNumber after the panel is
        // popped.
        if (tweener != null)
            tweener.Kill();

        UIMgr.GetInstance().PopPanel();

        // Runs after PopPanel, so the rate-us panel is shown once this panel is gone.
        if (rateUsTriggerAchievement)
            RateUsPanel.Display();
    }

    public void Share()
    {
        string pictureUrl = "http://images.example/pool/achievement-badge.jpg";
        string badgeName = string.Format(RuntimeGameConfigs.instance.text.GetText(1880), config.displayName);
        ShareSystem.instance.shareObject.ShareLink("https://play.google.com/store/apps/details?id=example.pool.ball.free", pictureUrl, "Pool Ball Master", badgeName);

        GameAnalytics.instance.CustomEvent("FacebookShare", new System.Collections.Generic.Dictionary<string, object>()
        { { "Type", "Achievement" } });

        // Hiding the button limits sharing to once per display of the panel.
        shareButton.gameObject.SetActive(false);
    }

    public void CollectReward()
    {
        GameCurrency.GetInstance().AddCurrency(config.reward);

        switch (config.reward.moneyType)
        {
            case GameMoney.MoneyType.CHIP:
                chipAnimation.SetActive(true);
                break;
            case GameMoney.MoneyType.GOLD:
                goldAnimation.SetActive(true);
                break;
            default:
                break;
        }

        rewardTweenNumber = config.reward.amount;
        // Counts the displayed number from the reward amount down to 0 over 1 second, so 500 chips
        // run from 500 to 0. The tween is kept so FadeOutAnimationEnd can stop it.
        tweener = DOTween.To(() => rewardTweenNumber, x => rewardTweenNumber = x, 0, 1)
            .OnUpdate(() =>
            {
                rewardNumber.text = rewardTweenNumber.ToString();
            });

        AchievementManager mgr = FrontEndUserData.achievementManager;
        // The received flag is set locally before Upload sends the achievement state.
        mgr.SetAchievementRewardReceived(config.id);
        mgr.Upload();
    }

    void OnEnable()
    {
        getSound.Play();
    }
}
