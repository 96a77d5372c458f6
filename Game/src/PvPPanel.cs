using System;
using System.Linq;
using System.Collections.Generic;
using JALRERA.Logic.Framework;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// In-match HUD panel. It subscribes to match and hit events in the constructor and must drop every
/// one in Destroy, since the event sources are singletons that outlive the panel.
/// </summary>
public class PvPPanel : BasePanel
{
    private Transform selfTime;
    private Transform rivalTime;
    private GameObject prohibitIcon;
    private PvpCue pvpCue;
    private Image[] selfTargetBalls = new Image[7];
    private Image[] rivalTargetBalls = new Image[7];
    private Sprite ballBg;
    private Transform putBallHand;
    private List<GameObject> targetBalls = new List<GameObject>();
    private Text prizeObj;
    private GameObject vsObj;
    private GameObject waitingPanel;
    private GameObject reconnectIcon;
    private GameObject menuCloseBg;
    private GameObject targetBallIcon;
    private PlayerInfo[] playerInfos = new PlayerInfo[2];
    public PvpTutorial pvpToturial;
    private GameObject topPanel;
    private GameObject chatBtn;
    private Transform comboObj;
    public PvPPanelAssignHole pvpPanelAssignHole;
    public PvPPanelEnglish pvpEnglish = new PvPPanelEnglish();
    private GameObject matchResult;
    private GameObject blackMask;
    public PvPGuide pvpGuide;
    private float powerSlideMaxY;
    private Tweener tweener;
    public PvPPanelGuideline2 pvpPanelGuideline;
    public PvPPanelGuideline2 pvpPanelTutorialGuideline;
    public PvPPanelPowerSlider pvpPanelPowerSlider;
    public PvpPanelPrompt pvpPanelPrompt;
    private Animator whiteBallMark;

    public PvPPanel()
        : base()
    {
        // These subscriptions happen before InitPanel, so an event raised before InitPanel runs
        // would reach handlers whose fields are still null.
        SingleClass<BallOneMatch>.GetInstance().playerLeftBallChangeEvent += changeLocalPlayerLeftBall;
        SingleClass<BallOneMatch>.GetInstance().rivalLeftBallChangeEvent += changeRivalPlayerLeftBall;
        SingleClass<BallOneMatch>.GetInstance().gameSetEvent += popupGameResult;
        SingleClass<BallOneMatch>.GetInstance().nextHitEvent += nextRoundStart;
        SingleClass<BallOneMatch>.GetInstance().changePlayerEvent += this.SetHeadGray;
        SingleClass<BallOneHit>.GetInstance().oneHitBeginEvent += oneHitBegin;
        SingleClass<BallOneHit>.GetInstance().oneHitEndEvent += disableAssignHole;
        SingleClass<BallOneHit>.GetInstance().hitBallTimerChange += ShowCountDownTime;

        pvpPanelPrompt = new PvpPanelPrompt();
        pvpPanelPowerSlider = new PvPPanelPowerSlider();
    }

    public override void Destroy()
    {
        SingleClass<BallOneMatch>.GetInstance().playerLeftBallChangeEvent -= changeLocalPlayerLeftBall;
        SingleClass<BallOneMatch>.GetInstance().rivalLeftBallChangeEvent -= changeRivalPlayerLeftBall;
        SingleClass<BallOneMatch>.GetInstance().gameSetEvent -= popupGameResult;
        SingleClass<BallOneMatch>.GetInstance().nextHitEvent -= nextRoundStart;
        SingleClass<BallOneMatch>.GetInstance().changePlayerEvent -= this.SetHeadGray;
        SingleClass<BallOneHit>.GetInstance().oneHitBeginEvent -= oneHitBegin;
        SingleClass<BallOneHit>.GetInstance().oneHitEndEvent -= disableAssignHole;
        SingleClass<BallOneHit>.GetInstance().hitBallTimerChange -= ShowCountDownTime;

        // The cue-ball placement handlers are attached in InitPanel, not the constructor, so they
        // are detached here separately.
        PutWhiteBallOperation whiteBall = SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation;
        whiteBall.putWhiteBallBeginEvent -= enableWhiteBallMark;
        whiteBall.whiteBallMoveEvent -= updateWhiteBallMarkPosition;
        whiteBall.putWhiteBallEndEvent -= disableWhiteBallMark;

        pvpPanelPrompt.Dispose();
        pvpPanelPowerSlider.Dispose();

        base.Destroy();

        // Runs after base.Destroy to restore the normal background that Show turned off.
        SingleClass<UIMgr>.GetInstance().ShowNormalBg(true);
    }

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);

        putBallHand = panel.FindChild("PutBallHand");
        pvpCue = panel.FindChild("GuideLines/NewGuideLines/CueSprite").GetComponent<PvpCue>();
        pvpPanelGuideline = panel.FindChild("GuideLines/NewGuideLines").GetComponent<PvPPanelGuideline2>();
        pvpPanelTutorialGuideline = panel.FindChild("GuideLines/NewTutorialGuideLines/NewGuideLines").GetComponent<PvPPanelGuideline2>();

        Transform targetBallsLeft = panel.FindChild("Top/Player1/BallSlots");
        Transform targetBallsRight = panel.FindChild("Top/Player2/BallSlots");

        // Both slot rows assume at least 7 children under BallSlots, one per Image in the
        // fixed-size arrays.
        for (int i = 0; i < selfTargetBalls.Length; i++)
        {
            selfTargetBalls[i] = targetBallsLeft.GetChild(i).GetComponent<Image>();
        }

        for (int i = 0; i < rivalTargetBalls.Length; i++)
        {
            rivalTargetBalls[i] = targetBallsRight.GetChild(i).GetComponent<Image>();
        }

        // The empty-slot sprite is taken from the "Slot" child and reused for any slot beyond the
        // current remaining-ball count.
        ballBg = targetBallsLeft.FindChild("Slot").GetComponent<Image>().sprite;

        selfTime = panel.FindChild("Top/Player1/Portrait/Image_Time");
        rivalTime = panel.FindChild("Top/Player2/Portrait/Image_Time");

        playerInfos[0] = panel.FindChild("Top/Player1").GetComponent<PlayerInfo>();
        playerInfos[1] = panel.FindChild("Top/Player2").GetComponent<PlayerInfo>();
        topPanel = panel.FindChild("Top").gameObject;
        prohibitIcon = panel.FindChild("ProhibitIcon").gameObject;
        prizeObj = panel.FindChild("Top/MidIcon/Text_ChipSum").GetComponent<Text>();
        vsObj = panel.FindChild("Top/MidIcon/Image_VS").gameObject;
        waitingPanel = panel.FindChild("EmoticonWaiting").gameObject;
        reconnectIcon = panel.FindChild("ReconnectIcon").gameObject;
        menuCloseBg = panel.FindChild("CloseBg").gameObject;
        targetBallIcon = panel.FindChild("TargetBall/TargetBall").gameObject;
        pvpToturial = panel.FindChild("Tutorial").GetComponent<PvpTutorial>();
        chatBtn = panel.FindChild("Chat").gameObject;
        comboObj = panel.FindChild("Combo");
        pvpPanelAssignHole = panel.FindChild("AssignHole").GetComponent<PvPPanelAssignHole>();
        matchResult = panel.FindChild("Outcome").gameObject;
        blackMask = panel.FindChild("Black").gameObject;
        pvpGuide = panel.FindChild("GuideChat").GetComponent<PvPGuide>();
        whiteBallMark = panel.FindChild("WhiteBallMark").GetComponent<Animator>();

        blackMask.SetActive(true);
        putBallHand.gameObject.SetActive(false);
        prohibitIcon.SetActive(false);
        waitingPanel.SetActive(false);
        reconnectIcon.SetActive(false);
        comboObj.gameObject.SetActive(false);
        matchResult.SetActive(false);

        pvpPanelAssignHole.Init();
        pvpPanelGuideline.Init();
        pvpPanelTutorialGuideline.Init();
        pvpPanelPowerSlider.Init(panel);
        pvpPanelPrompt.Init(panel);
        pvpEnglish.Init(panel);

        // The back button toggles the in-match menu when it is open and asks to leave otherwise.
        panel.GetComponent<BackButtonHandler>().SetHandler(handleBackButton);

        PutWhiteBallOperation whiteBall = SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.putWhiteBallOperation;
        whiteBall.putWhiteBallBeginEvent += enableWhiteBallMark;
        whiteBall.whiteBallMoveEvent += updateWhiteBallMarkPosition;
        whiteBall.putWhiteBallEndEvent += disableWhiteBallMark;
    }

    public override void Show(object param)
    {
        SingleClass<UIMgr>.GetInstance().ShowNormalBg(false);

        resetCountDownTimer();

        // moveBallList[0] is treated as the cue ball. The placement hand shows only when it is the
        // local player's turn.
        if (SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList[0] != null)
        {
            ShowPutBallHand(SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn,
                SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList[0].transform.position);
        }

        prizeObj.text = Util.FormatDigit("" + SingleClass<FightMgr>.GetInstance().battleConfig.prize);

        //populate player info
        bool isOffline = SingleClass<BallOneMatch>.GetInstance().isOfflineMatch;

        // Online matches show the prize; offline matches show the VS badge in the same spot.
        prizeObj.gameObject.SetActive(!isOffline);
        vsObj.SetActive(isOffline);

        if (isOffline)
        {
            // Offline matches have no player data, so both portraits get null.
            playerInfos[0].SetPlayerInfo(null, false);
            playerInfos[1].SetPlayerInfo(null, false);
        }
        else
        {
            playerInfos[0].SetPlayerInfo(new AppPlayerInfoAdapter(PVPSdk.PVPGlobal.localAppPlayer), true);
            playerInfos[1].SetPlayerInfo(SingleClass<FightMgr>.GetInstance().ballLogic.rival, false);
        }

        SetHeadGray();

        pvpToturial.InitTutorialPanel();

        //is tutorial
        bool isTutorial = SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial;
        // The tutorial hides the top bar, the power slider, the spin button and chat.
        topPanel.SetActive(!isTutorial);
        pvpPanelPowerSlider.SetPowerSlideEnable(!isTutorial);
        pvpEnglish.englishBtn.gameObject.SetActive(!isTutorial);
        chatBtn.SetActive(!isTutorial);
        if (isTutorial)
        {
            pvpToturial.toturialPanel.ShowDialogue();
        }

        // The turn prompt is online only, so in offline matches neither side is announced.
        if(SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn && !SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
        {
            pvpPanelPrompt.ShowPromptMiddle(RuntimeGameConfigs.instance.text.GetText(1221));
        }
    }

    public void SetHeadGray()
    {
        playerInfos[0].SetGray();
        playerInfos[1].SetGray();
    }

    private void nextRoundStart(int round)
    {
        resetCountDownTimer();
        HideOperationUI();
    }

    /// <summary>
    /// Timer bars shrink along x only; a scale of 1 means a full bar.
    /// </summary>
    void resetCountDownTimer()
    {
        Vector3 localScale = selfTime.localScale;
        localScale.x = 1f;
        selfTime.localScale = localScale;
        localScale = rivalTime.localScale;
        localScale.x = 1f;
        rivalTime.localScale = localScale;
    }

    /// <summary>
    /// percent is the elapsed fraction, so the bar's x scale is 1 - percent. For example, 0.25
    /// elapsed leaves 0.75.
    /// </summary>
    public void ShowCountDownTime(int isSelf, float percent)
    {
        Transform time = isSelf == 1 ? selfTime : rivalTime;

        if (time == null)
        {
            return;
        }

        Vector3 scale = time.localScale;
        scale.x = 1 - percent;
        time.localScale = scale;

       // isSelf == 1 picks selfTime; the colour change below applies only to selfTime.
       if(isSelf == 0)
        {
            rivalTime.localScale = scale;
        }
        else
        {
            Image img = time.GetComponent<Image>();
            // Above 0.5 remaining the bar is green. Above 1/6 (about 0.167) it is yellow,
            // otherwise red.
            img.color = scale.x > 0.5f ? Color.green : scale.x > 1.0f / 6 ? new Color(1f, 0.85f, 0.18f) : new Color(1f, 0.19f, 0.18f);
        }
    }

    public void NextAnim()
    {
        pvpToturial.toturialPanel.NextAnim();
    }

    public void ShowNetworkMsg(bool show, bool isSelf = true)
    {

    }

    public void ShowReconnectIcon(bool show)
    {
        reconnectIcon.SetActive(show);
    }

    /// <summary>
    /// The cue sprite only changes for the side that is shooting locally; offline play always shows
    /// it.
    /// </summary>
    public void ShowCurrCue(int cueID)
    {
        if(SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn || SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
            pvpCue.ShowCurrCue(cueID);
    }

    public void ShowSentence(bool isSelf, string sentence)
    {
        if (!GameOptions.chat) {
            return;
        }
        PlayerInfo playerInfo = isSelf ? playerInfos[0] : playerInfos[1];

        playerInfo.ShowSentence(sentence);
        GameSound.Play(GameSoundType.Chat);
    }
    public void ShowExpression(bool isSelf, EmotionConfig config)
    {
        if (!GameOptions.chat) {
            return;
        }
        PlayerInfo playerInfo = isSelf ? playerInfos[0] : playerInfos[1];

        playerInfo.ShowExpression(config);
        GameSound.Play(GameSoundType.Chat);
    }

    /// <summary>
    /// The icon is 100x100 for cue-ball placement and 149x149 otherwise. pos is mapped from the
    /// table camera to screen, then to UI world space, then into panel-local space.
    /// </summary>
    public void ShowProhibitIcon(bool show, bool isPutWhiteBall, Vector3 pos = new Vector3())
    {
        prohibitIcon.SetActive(show);

        if (!show)
        {
            return;
        }

        Vector2 size = isPutWhiteBall ? new Vector2(100, 100) : new Vector2(149, 149);
        prohibitIcon.GetComponent<RectTransform>().sizeDelta = size;

        Vector3 worldToScreenPoint = Camera.main.WorldToScreenPoint(pos);
        Vector3 screenWorldPoint = SingleClass<UIMgr>.GetInstance().GetUICamera ().ScreenToWorldPoint(worldToScreenPoint);
        prohibitIcon.transform.localPosition = panel.worldToLocalMatrix.MultiplyPoint3x4(screenWorldPoint);
    }

    public void ShowPutBallHand(bool show, Vector3 pos = new Vector3())
    {
        putBallHand.gameObject.SetActive(show);

        if (!show)
        {
            return;
        }

        Vector3 worldToScreenPoint = Camera.main.WorldToScreenPoint(pos);
        Vector3 screenWorldPoint = SingleClass<UIMgr>.GetInstance().GetUICamera().ScreenToWorldPoint(worldToScreenPoint);
        putBallHand.localPosition = panel.worldToLocalMatrix.MultiplyPoint3x4(screenWorldPoint);
    }

    public void ShowCombo(int count)
    {
        Debug.Log("combo = " + count);
        comboObj.gameObject.SetActive(true);

        Animator animator = comboObj.GetComponent<Animator>();
        animator.Play("Anim_Combo");

        comboObj.FindChild("Text").GetComponent<Text>().text = count.ToString();
    }

    public void ShowTargetBalls(List<Vector3> ballsPos)
    {
        // Markers from the previous shot are destroyed before new ones are made, so they never
        // pile up.
        for (int i = 0; i < targetBalls.Count; i++)
        {
            UnityEngine.Object.Destroy(targetBalls[i]);
        }
        targetBalls.Clear();

        GameObject ball = null;
        Vector3 screenPoint = Vector3.zero;
        Vector3 pos = Vector3.zero;

        for (int i = 0; i < ballsPos.Count; i++)
        {
            // Each marker is a clone of the template icon, parented beside it and given the same
            // world-to-panel mapping as the prohibit icon.
            ball = UnityEngine.Object.Instantiate(targetBallIcon);
            ball.transform.SetParent(targetBallIcon.transform.parent);
            ball.transform.localScale = Vector3.one;
            screenPoint = Camera.main.WorldToScreenPoint(ballsPos[i]);
            pos = SingleClass<UIMgr>.GetInstance().GetUICamera().ScreenToWorldPoint(screenPoint);
            ball.transform.localPosition = panel.worldToLocalMatrix.MultiplyPoint3x4(pos);
            targetBalls.Add(ball);
        }
    }

    /// <summary>
    /// Fills slots in order from the remaining-ball list. Slots past its count get the empty
    /// sprite, and balls beyond 7 are not shown.
    /// </summary>
    private void changeLocalPlayerLeftBall(List<int> leftBalls)
    {
        for (int i = 0; i < selfTargetBalls.Length; i++)
        {
            if (i < leftBalls.Count)
            {
                selfTargetBalls[i].sprite = SingleClass<CacheMgr>.GetInstance().GetBallSprite(leftBalls[i] + "");
            }
            else
            {
                selfTargetBalls[i].sprite = ballBg;
            }
        }

    }

    private void changeRivalPlayerLeftBall(List<int> leftBalls)
    {
        for (int i = 0; i < rivalTargetBalls.Length; i++)
        {
            if (i < leftBalls.Count)
            {
                rivalTargetBalls[i].sprite = SingleClass<CacheMgr>.GetInstance().GetBallSprite(leftBalls[i] + "");
            }
            else
            {
                rivalTargetBalls[i].sprite = ballBg;
            }
        }
    }

    /// <summary>
    /// Runs at touch start. It records whether the spin panel is already closed, since its close
    /// animation may still be playing.
    /// </summary>
    public void EasyTouchStart()
    {        
        pvpEnglish.englishPanelCloseEnd = !pvpEnglish.englishPanel.activeSelf; 

        pvpPanelAssignHole.assignHolePanelCloseEnd = true;
        pvpPanelPowerSlider.hitInPowerSlide = false;
    }

    /// <summary>
    /// Table touch is allowed only when the spin and hole-call panels have finished closing, the
    /// touch did not start on the power slider, the menu is hidden and no profile panel is on top.
    /// </summary>
    public bool EasyTouchCanUse()
    {
        PvpMenuPanel pvpMenu = panel.GetComponentInChildren<PvpMenuPanel>();

        return pvpEnglish.englishPanelCloseEnd && pvpPanelAssignHole.assignHolePanelCloseEnd &&
            !pvpPanelPowerSlider.hitInPowerSlide &&
            !pvpMenu.shown &&
            !SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.PersonalDataPanel);
    }
    
    public void HideOperationUI()
    {
        pvpPanelGuideline.ShowGuideLines(false);
        pvpPanelTutorialGuideline.ShowGuideLines(false);
        pvpPanelPowerSlider.ShowPowerSlider(false);
        ShowPutBallHand(false);
        ShowProhibitIcon(false, true);
        pvpEnglish.englishPanel.SetActive(false);
        SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.HidePutBallBg();
    }

    public void StopToturialAnim()
    {
        pvpToturial.toturialPanel.StopAnim();
    }

    /// <summary>
    /// Win/lose animations play only online; offline results are left out here.
    /// </summary>
    void popupGameResult(bool isWin)
    {
        if(SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
        {
            return;
        }

        string animName = isWin ? "Outcome_Win" : "Outcome_Lose";
        matchResult.SetActive(true);
        matchResult.GetComponent<Animator>().Play(animName);

    }

    void oneHitBegin()
    {
        SetHeadGray();

        // Each new shot starts with spin reset to centre.
        pvpEnglish.EnglishIconToZero();

        List<Vector3> ballsPos = SingleClass<BallOneHit>.GetInstance().GetTargetBallsPos();
        // Target-ball markers are shown only to whoever is shooting on this device.
        if (SingleClass<BallOneMatch>.GetInstance().isOfflineMatch || SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn)
        {
            ShowTargetBalls(ballsPos);
        }


        // The spin guide is shown only once per user, on the local player's online turn.
        if (!SingleClass<BallOneMatch>.GetInstance().isOfflineMatch && !FrontEndUserData.pvpGuide && SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn)
        {
            pvpGuide.ShowEnglishGuide();
        }

        if (SingleClass<BallOneHit>.GetInstance().canAssignHole)
        {
            pvpPanelAssignHole.ShowHoles();
        }
    }

    /// <summary>
    /// In the tutorial the hole-call panel is kept open after the shot.
    /// </summary>
    void disableAssignHole(bool hitTimeOut)
    {
        if (SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial)
        {
            return;
        }
        pvpPanelAssignHole.gameObject.SetActive(false);
    }

    void enableWhiteBallMark(Vector2 whiteBallPosition)
    {
        whiteBallMark.SetBool("Shown", true);
        updateWhiteBallMarkPosition(whiteBallPosition);
    }

    void disableWhiteBallMark()
    {
        whiteBallMark.SetBool("Shown", false);
    }

    /// <summary>
    /// Maps a table-plane position to world, then screen, then the panel's RectTransform, so the
    /// mark follows the cue ball while it is being placed.
    /// </summary>
    void updateWhiteBallMarkPosition(Vector2 ballPlanePosition)
    {
        Vector3 markPosition = ColliderMgr.BallPlaneToWorld(ballPlanePosition);
        Vector3 screenPosition = Camera.main.WorldToScreenPoint(markPosition);

        Vector2 markLocalPosition;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(
            panel.GetComponent<RectTransform>(), screenPosition, SingleClass<UIMgr>.GetInstance().GetUICamera(), out markLocalPosition);
        whiteBallMark.GetComponent<RectTransform>().anchoredPosition = markLocalPosition;
    }

    void handleBackButton()
    {
        PvpMenuPanel pvpMenuPanel = panel.GetComponentInChildren<PvpMenuPanel>();

        if (pvpMenuPanel.shown) 
        {
            pvpMenuPanel.Toggle();
        }
        else 
        {
            pvpMenuPanel.ClickLeave();
        }
    }
}
