/*
 * Lets the player raise a free-spin reward by watching a rewarded video. DoBoost opens the
 * confirmation panel and hands it the reward and a callback. Playing the video and cancelling both
 * end by triggering the FadeOut animation; if the video finishes, its end event first multiplies
 * the reward by boostRate. FadeOutEnd then pops this panel, credits the reward, and opens the
 * reward panel with the callback attached.
 */
using UnityEngine;
using System;

public class FreeSpinRewardBoost : MonoBehaviour {
    public float boostRate = 1.5f;

    private GameMoney reward;
    private Action callback;
    
    public static bool CanBoost(GameMoney originReward)
    {
        // The boost is offered only for these exact amounts (100, 500 or 1000 chips, or 1 or 3
        // gold), and only while a video is available.
        bool moneyMeetCondition = originReward.chip == 100 || originReward.chip == 500 || originReward.chip == 1000 || originReward.gold == 1 || originReward.gold == 3;
        return SDKIntergration.haveVideo && moneyMeetCondition;
    }

    public static void DoBoost(GameMoney originReward, Action callback)
    {
        FreeSpinRewardBoost boost = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FreePrizeConfirmationPanel).panel.GetComponent<FreeSpinRewardBoost>();
        // Filled right after PushPanel returns, before the player can press anything on the new
        // panel.
        boost.reward = originReward;
        boost.callback = callback;
    }

    void Awake()
    {
        GetComponent<BackButtonHandler>().SetHandler(Cancel);
    }

    void OnEnable()
    {
        // Subscribed only while enabled, so a video ending while this panel is hidden leaves its
        // reward unchanged.
        SDKIntergration.rewardVideoEnd += rewardVideoEnd;
    }

    void OnDisable()
    {
        SDKIntergration.rewardVideoEnd -= rewardVideoEnd;
    }

    public void PlayVideo()
    {
        GameAnalytics.instance.CustomEvent("RewardBoostVedio", new System.Collections.Generic.Dictionary<string, object> { {"Action", "Yes"} });
        SDKIntergration.PlayVideo();
    }

    public void Cancel()
    {
        GameAnalytics.instance.CustomEvent("RewardBoostVedio", new System.Collections.Generic.Dictionary<string, object> { { "Action", "No" } });
        fadeOutPanel();
    }

    public void FadeOutEnd()
    {
        giveReward();
    }

    private void giveReward()
    {
        // Pops this panel before pushing the reward panel, so the reward panel takes its place on
        // top of the stack.
        SingleClass<UIMgr>.GetInstance().PopPanel();
        GameCurrency.GetInstance().AddCurrency(reward);
        RewardPanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.WheelSpinRewardPanel).panel.GetComponent<RewardPanel>();
        panel.DisplayReward(reward);
        panel.ShowAdvertise();
        panel.closeCallback = callback;
    }

    private void rewardVideoEnd()
    {
        // With the default boostRate of 1.5, this multiplied value is the one giveReward credits
        // and displays.
        reward = reward * boostRate;
        fadeOutPanel();
    }

    private void fadeOutPanel()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }
}
