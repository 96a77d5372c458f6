/*
 * Fills one recycled row of the achievement list and claims its reward. Initialize reads unlock
 * and reward state from the given manager and sets the lock mask, completion mark, claim button,
 * progress, name, condition text and reward display. ReceiveReward re-checks that state on the
 * current FrontEndUserData manager. It then adds the currency, marks the reward received, and
 * writes the manager back through UserCustomDataSetter between BeginSet and EndSet. Finally it
 * shows a chip or gold celebration.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class AchievementPageItem :  EnhancedScrollerCellView
{
    public Text nameText;
    public Text condition;
    public Text reward;
    public Image achievementImage;
    public Image rewardCurrencyIcon;
    public GameObject mask;
    public GameObject completeMark;
    public GameObject receiveRewardButton;
    public Text progress;
    public Sprite chipSpr, goldSpr;

    public SpriteCollection achievementIcons;

    private AchievementConfig configData;

    private bool received;


    public void Initialize(AchievementConfig configData, AchievementManager mgr)
    {
        bool unlocked = mgr.IsAchievementUnlocked(configData.id);
        bool rewardReceived = mgr.IsAchievementRewardReceived(configData.id);

        // Three states: locked shows the mask and progress; unlocked and unclaimed shows the claim
        // button; unlocked and claimed shows the complete mark.
        mask.SetActive(!unlocked);
        completeMark.SetActive(unlocked && rewardReceived);
        receiveRewardButton.SetActive(unlocked && !rewardReceived);
        progress.enabled = !unlocked;
        progress.text = mgr.GetAchievementProgression(configData.id).ToString();
        nameText.text = configData.displayName;
        condition.text = RuntimeGameConfigs.instance.text.GetText(configData.textID);
        // A gold value of zero means the reward is shown as chips. For example, gold 0 and chip
        // 500 shows "500" with chipSpr, while any nonzero gold shows the gold amount and goldSpr.
        reward.text = configData.gold == 0 ? configData.chip.ToString() : configData.gold.ToString();
        achievementImage.sprite = achievementIcons.GetSpriteByName(configData.imageName);
        rewardCurrencyIcon.sprite = configData.gold == 0 ? chipSpr : goldSpr;
        this.configData = configData;
        // Reset on every Initialize because the scroller reuses cell views for different
        // achievements.
        received = false;
    }

    public void ReceiveReward()
    {
        if (received)
        {
            return;
        }

        // Set before the state checks, so repeated taps do nothing until the cell is initialized
        // again, even if the checks fail.
        received = true;
        GameSound.Play(default(GameSoundType));
        var mgr = FrontEndUserData.achievementManager;

        if (mgr.IsAchievementUnlocked(configData.id) && !mgr.IsAchievementRewardReceived(configData.id))
        {
            GameMoney reward = new GameMoney(configData.chip, configData.gold);
            GameCurrency.GetInstance().AddCurrency(reward);
            mgr.SetAchievementRewardReceived(configData.id);

            // Persists the updated manager to the player's custom data so the received flag
            // survives.
            UserCustomDataSetter dataSetter = new UserCustomDataSetter(PVPSdk.PVPGlobal.localAppPlayer);
            dataSetter.BeginSet();
            dataSetter.achievement = mgr;
            dataSetter.EndSet();

            if (reward.moneyType == GameMoney.MoneyType.CHIP)
            {
                CelebratePanel.GetChip(reward.amount);
            }
            else if (reward.moneyType == GameMoney.MoneyType.GOLD)
            {
                CelebratePanel.GetGold(reward.amount);
            }
            else
            {
                throw new System.Exception("Not support multiple money type.");
            }
        }
    }
}
