/*
 * Runs the in-match tutorial. For each step it plays a hand animation, shows dialogue and moves
 * the panel, then it handles the flow from the first shot to the reward and the next match. Start
 * either shows the step at once, when entered from game settings, or waits for match resources,
 * closes the welcome screen and begins the tutorial match. Shot results arrive through the
 * BallOneHit event: a foul or turn change restarts the tutorial, and a continuing shot ends it.
 * TutorialEnd shows reward popups; once the popup counter is done, a confirmation panel offers a
 * match or a return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TableConfig;
using UnityEngine.UI;
using PVPSdk.PVP;

public class ToturialPanel : MonoBehaviour {

	public static bool toturalBegin = false;
    /// <summary>
    /// Steps run from 0 to 3. The settings entry and StopAnim both reset the step to 2, and
    /// ClickBall leaves it at 2.
    /// </summary>
    public static int toturialStep = 2;
    public Animator toturialAnim;
    public Text dialogue;
    public GameObject welcome;
    public Transform skipBtn;

    public static bool firstMatch;
    /// <summary>
    /// Set when a bad shot restarts the tutorial. Being static, it outlives this instance, and step
    /// 0 dialogue then gets a re-welcome prefix.
    /// </summary>
    public static bool reEnter = false;

    private Vector3 dialoguePos = Vector3.zero;
    private Vector3 skipBtnPos = Vector3.zero;

    /// <summary>
    /// World-space positions: the aim point for the sight line, the guide-line target, and the
    /// target ball used by IsClickInLegalArea.
    /// </summary>
    public static Vector3 clickPos = new Vector3(4.5f, 0, 2.05f);
    public static Vector3 clickBallPos = new Vector3(4.5f, 0.15f, 2.25f);
    public static Vector3 ball1Pos = new Vector3(4.69f, .15f, 2.46f);
    /// <summary>
    /// Set by Skip. It makes toturailHitEnd ignore later shots and stops ToturialMatch adding the
    /// 1000-chip grant.
    /// </summary>
    public bool hasSkip = false;
    /// <summary>
    /// Set by TutorialEnd, after which shot results are ignored.
    /// </summary>
    public bool isEnd = false;
    /// <summary>
    /// Guards CloseWelcome so that only its first run waits and begins the match.
    /// </summary>
    private bool welcomeClosing = false;

    void Start()
    {
        // From game settings the welcome screen is bypassed and the cue-drag step is shown at
        // once; otherwise CloseWelcome waits for resources before starting.
        if (SingleClass<FightMgr>.GetInstance().tutorialEntryIsGameSetting)
        {
            toturialStep = 2;
            ShowAnim();
        }
        else
        {
            StartCoroutine(CloseWelcome());
        }
        // Subscribed in Start and removed in OnDestroy, so shot results are handled only while
        // this panel exists.
        SingleClass<BallOneHit>.GetInstance().oneHitEndWithResultEvent += toturailHitEnd;
    }

    private void OnDestroy()
    {
        Debug.Log("OnDestroy");
        SingleClass<BallOneHit>.GetInstance().oneHitEndWithResultEvent -= toturailHitEnd;
    }

    public void NextAnim()
    {
        toturialStep++;
        ShowAnim();
    }

    void ShowAnim()
    {
        toturialAnim.gameObject.SetActive(true);
        // The first call records the dialogue and skip-button world positions. Every call restores
        // them after ChangeAnimPos moves this object, so those two stay fixed on screen.
        if (dialoguePos == Vector3.zero)
        {
            dialoguePos = dialogue.transform.position;
            skipBtnPos = skipBtn.gameObject.transform.position;
        }
        string state;
        switch (toturialStep)
        {
            case 0:
                state = "Move";
                break;
            case 1:
                state = "Click";
                break;
            case 2:
                // ClickBall aims at the target ball and returns with the step at 2, so the
                // dialogue and position that follow are those of step 2.
                ClickBall();
                state = "DragCue";
                break;
            case 3:
                state = "DragPower";
                // The analytics event is sent only on the first-run path, not when the tutorial is
                // replayed from settings.
                if (!SingleClass<FightMgr>.GetInstance().tutorialEntryIsGameSetting)
                {
                    GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object> { { "Step", "1-2-6" } });
                }
                break;
            // Steps above 3 reuse the power-drag animation. ShowDialogue then sets null text, and
            // ChangeAnimPos leaves the position unchanged.
            default:
                state = "DragPower";
                break;
        }
        // A zero-length cross-fade switches to the state immediately.
        toturialAnim.CrossFade(state, 0);
        ShowDialogue();
        ChangeAnimPos();
        dialogue.transform.position = dialoguePos;
        skipBtn.position = skipBtnPos;
    }

    /// <summary>
    /// Points the sight line at clickPos, shows a guide line to clickBallPos, and hides the
    /// put-ball background and hand. The step is restored to 2 before it returns.
    /// </summary>
    private void ClickBall()
    {
        toturialStep = 1;
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.ShowSightLine(clickPos, true);
        TutorialOperation.EnableTutorialGuideLine(clickBallPos);
        SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.HidePutBallBg();
        var pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        pvpPanel.ShowPutBallHand(false, default(Vector3));
        toturialStep = 2;
    }
    
    public static bool IsClickInLegalArea(Vector3 hitPos)
    {
        Debug.Log("hitpos = " + hitPos);
        // Flattens the tap to the ball's height, so only x and z distance count. A tap within
        // three ball diameters of ball1Pos is accepted.
        hitPos.y = ball1Pos.y;
        return Vector3.Distance(hitPos, ball1Pos) < 3 * ColliderMgr.BALL_DIAMETER;
    }

    public void ShowDialogue()
    {
        dialogue.gameObject.SetActive(true);
        string text = null;
        TextConfigTable textTB = RuntimeGameConfigs.instance.text;
        switch (toturialStep)
        {
            case 0:
                // After a restart (reEnter), step 0 text is prefixed with the re-welcome and
                // expectation lines and a line break.
                string reWelcome = reEnter ? textTB.GetText((int)TextID.TURORIAL_RE_WELCOME) + textTB.GetText((int)TextID.Game_expectation) + "\n" : string.Empty;
                text = reWelcome + textTB.GetText((int)TextID.TURORIAL_HEAD);
                break;
            case 1:
                text = textTB.GetText((int)TextID.TURORIAL_CLICK);
                break;
            case 2:
                text = textTB.GetText((int)TextID.TURORIAL_CUE) + "\n" + textTB.GetText((int)TextID.TURORIAL_HINT);
                break;
            case 3:
                text = textTB.GetText((int)TextID.TURORIAL_ATTACK);
                break;
        }

        dialogue.text = text;
    }
    /// <summary>
    /// Moves this panel to fixed local UI coordinates for each step; any other step keeps the
    /// current position.
    /// </summary>
    private void ChangeAnimPos()
    {
        var pos = transform.localPosition;
        switch (toturialStep)
        {
            case 0:
                pos.x = 0;
                pos.y = -83;
                break;
            case 1:
                pos.x = 685;
                pos.y = 237;
                break;
            case 2:
                pos.x = 564;
                pos.y = 173;
                break;
            case 3:
                pos.x = -904;
                pos.y = 153;
                break;
        }
        transform.localPosition = pos;
    }
    public void StopAnim()
    {
        // Resets the step to 2, matching the settings entry, so the next showing starts at cue
        // dragging.
        toturialStep = 2;
        gameObject.SetActive(false);
    }


    public void ClickSkip()
    {
        TextConfigTable textTB = RuntimeGameConfigs.instance.text;
        // Opens a confirmation dialog; Skip runs only if the player confirms.
        ConfirmPanel.ShowConfirmMsg(textTB.GetText(1127), textTB.GetText(1779) , textTB.GetText(1780), Skip);
    }

    private void Skip(object param)
    {
        // Skip pays 500 chips at once. hasSkip then blocks ToturialMatch's 1000-chip grant, and
        // TutorialEnd(true) shows 500 in the popup.
        FrontEndUserData.gameCurrency.AddCurrency(new GameMoney(500));

        GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object> { { "Step", "Skip" } });
        toturialAnim.gameObject.SetActive(false);
        var pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        pvpPanel.HideOperationUI();
        hasSkip = true;
        // Ends through the normal path so that the reward popups and the next-match offer still
        // follow.
        TutorialEnd(true);
    }

    public void ClickWelcome()
    {
        welcome.GetComponent<Animator>().Play("Anim_Welcome-Out");
        StartCoroutine(CloseWelcome());
    }

    IEnumerator CloseWelcome()
    {
        // A tap while Start's wait runs would begin the match a second time.
        if (welcomeClosing) yield break;
        welcomeClosing = true;
        // Polls every 0.1 s until match resources report loaded, then hides the welcome screen,
        // begins the match and shows the current step.
        while(!SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.loadResEnd)
        {
            yield return new WaitForSeconds(0.1f);
        }
        welcome.SetActive(false);
        SingleClass<BallOneMatch>.GetInstance().Begin(SingleClass<FightMgr>.GetInstance().battleConfig);
        ShowAnim();
    }

    /// <summary>
    /// On a first run (guide not yet set), shows cue and currency popups and registers
    /// RewardPopupCallback for the second panel pop. Otherwise it calls the callback directly. The
    /// popup amount is 500 when skipped and 1000 otherwise.
    /// </summary>
    public void TutorialEnd(bool isSkip = false)
    {
        if (!FrontEndUserData.guide)
        {
            GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object> { { "Step", "3-6" } });
            SingleClass<UIMgr>.GetInstance().SetPopupCallback(RewardPopupCallback, 2);
            NotifyPopper.GetCue(CueManager.GetCueConfig(RuntimeGameConfigs.instance.constant.GetConstantIntValue("TutorialCue")));
            NotifyPopper.GetCurrency(new GameMoney(isSkip ? 500 : 1000));
        }
        else
        {
            RewardPopupCallback();
        }
        // Marks the end so that any later shot results are ignored.
        isEnd = true;
    }

    void RewardPopupCallback()
    {
        var pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        // The 0.2 s delay runs on the PvP panel's coroutine host rather than on this component.
        pvpPanel.GetUICoroutine().StartCoroutine(DelayRewardPopup());
    }

    IEnumerator DelayRewardPopup()
    {
        yield return new WaitForSeconds(0.2f);
        if (!FrontEndUserData.guide)
        {
            GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object> { { "Step", "4-6" } });
            // On a first run both callbacks are ToturialMatch, so either choice starts a match.
            // Once guide is set, the alternative is ToturialEnd.
            TutorialConfirmationPanel.ShowConfirmMsg(ToturialMatch, null, ToturialMatch, null);
        }
        else
        {
            TutorialConfirmationPanel.ShowConfirmMsg(ToturialMatch, null, ToturialEnd, null);
        }
    }

    /// <summary>
    /// Clears the fight and every stacked panel, then requests a match. On the first run it also
    /// marks guide done, grants and equips the tutorial cue, uploads it, and adds 1000 chips unless
    /// Skip already paid 500. The tutorial achievement is recorded on both paths.
    /// </summary>
    public void ToturialMatch(object param)
    {
        SingleClass<FightMgr>.GetInstance().Clear();
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        if (!FrontEndUserData.guide)
        {
            GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object> { { "Step", "5-6" } });
            // Set before the rewards, so any later call takes the plain-match branch and grants
            // nothing again.
            FrontEndUserData.guide = true;
            // 给 toCue 物品
            CueManager cueMgr = FrontEndUserData.cueManager;
            cueMgr.GiveCue(RuntimeGameConfigs.instance.constant.GetConstantIntValue("TutorialCue"));
            cueMgr.ChangeCurrentCue(RuntimeGameConfigs.instance.constant.GetConstantIntValue("TutorialCue"));
            cueMgr.Upload();

            // 给 1000 chip, unless Skip has paid its 500
            if (!hasSkip)
                FrontEndUserData.gameCurrency.AddCurrency(new GameMoney(1000));

            SingleClass<FightMgr>.GetInstance().ballLogic.TutorialRequestMatch(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue());
        }
        else
        {
            SingleClass<FightMgr>.GetInstance().ballLogic.RequestMatch(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), 10);
        }
        FrontEndUserData.achievementManager.AchieveOnce((int)AchievementManager.AchievementID.TUTORIAL, true);
        GameSound.Play(GameSoundType.BGM);
    }

    public void ToturialEnd(object param)
    {
        SingleClass<FightMgr>.GetInstance().Clear();
        FrontEndUserData.achievementManager.AchieveOnce((int)AchievementManager.AchievementID.TUTORIAL, true);

        // Entered from settings: the panel stack is rebuilt as the main panel with settings on
        // top. Otherwise control goes through the login flow to the main panel.
        if (SingleClass<FightMgr>.GetInstance().tutorialEntryIsGameSetting)
        {
            SingleClass<UIMgr>.GetInstance().ClearPanels();
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.SettingsPanel);
        }
        else
        {
            LoginService.LoginEnterMainPanel();
        }

        GameSound.Play(GameSoundType.BGM);
    }

    void toturailHitEnd(OneHitResult oneHitResult)
    {
        // Once skipped or ended, later shots do nothing.
        if (hasSkip || isEnd)
        { return; }
        // A foul or turn change restarts the tutorial with reEnter set; a continuing shot ends it;
        // any other result type does nothing.
        if (oneHitResult.resultType == BallOneHit.ResultType.Foul || oneHitResult.resultType == BallOneHit.ResultType.NormalChange)
        {
            reEnter = true;
            SingleClass<FightMgr>.GetInstance().RestartTutorial();
        }
        else if (oneHitResult.resultType == BallOneHit.ResultType.Continue)
        {
            TutorialEnd();
        }
    }
}
