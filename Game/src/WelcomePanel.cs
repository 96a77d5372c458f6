/*
 * Welcome choice shown before the tutorial. Giving up marks the guide done, grants and equips the
 * tutorial cue, credits 500 chips and shows cue and currency popups. After the second panel pop,
 * the login flow opens the main panel. The other choice hands off to
 * LoginService.TutorialEnterMainPanel.
 */
using UnityEngine;

public class WelcomePanel : MonoBehaviour {

	public void ClickGiveUp()
    {
        int tutorialCueIndex = RuntimeGameConfigs.instance.constant.GetConstantIntValue("TutorialCue");
        // Set before the rewards, so tutorial code that later reads guide treats the tutorial as
        // done.
        FrontEndUserData.guide = true;

        // 给 toCue 物品
        CueManager cueMgr = FrontEndUserData.cueManager;
        cueMgr.GiveCue(tutorialCueIndex);
        cueMgr.ChangeCurrentCue(tutorialCueIndex);
        cueMgr.Upload();

        // 给 500 chip
        FrontEndUserData.gameCurrency.AddCurrency(new GameMoney(500));

        // 制造弹窗
        SingleClass<UIMgr>.GetInstance().SetPopupCallback(RewardPopupCallback, 2);
        // These two popups correspond to the pop count of 2 registered just above.
        NotifyPopper.GetCue(CueManager.GetCueConfig(tutorialCueIndex));
        NotifyPopper.GetCurrency(new GameMoney(500));

        GameAnalytics.instance.CustomEvent("Tutorial", new System.Collections.Generic.Dictionary<string, object> { { "Step", "welcome-skip" } });
    }

    public void ClickNoGiveUp()
    {
        LoginService.TutorialEnterMainPanel();
        GameAnalytics.instance.CustomEvent("Tutorial", new System.Collections.Generic.Dictionary<string, object>{ {"Step", "welcome-enter"} });
    }

    /// <summary>
    /// Called from UIMgr.PopPanel when the registered pop count reaches zero.
    /// </summary>
    void RewardPopupCallback()
    {
        LoginService.LoginEnterMainPanel();
    }
}
