/*
 * Drives the game's main menu panel. InitPanel wires every button and starts one-second polling
 * coroutines that toggle red dots and hints. Show runs each time the panel appears and handles the
 * offline state, quick-start prompts and the tutorial. The handlers share the tutorialBattle and
 * tutorialWheelSpin flags, which block most navigation during a tutorial, and the animator bools
 * Out, Battle and Tournament, which switch between the main, battle and tournament child views.
 * The quick-start prompt, trophy animations and chip checks all index into entranceList in its
 * sorted order. Destroy removes the currency listener that InitPanel adds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using PVPSdk;
using Facebook.Unity;

public class MainPanel : BasePanel {

    // Start and find children.
    private Text IDText;
    private GameObject mainPanel;
    private GameObject battlePanel;
    private GameObject tournamentPanel;
    private Button backBtn;
    private Text gold;
    private Text chip;
    private Text level;
    private Animator animator;
    private Image levelLine;
    /// <summary>
    /// Holds only entrances whose config is displayed, sorted with BattleEntrance.FeeDescending;
    /// GetQuickEntranceForUser and DelayShowCupInfo both rely on this order.
    /// </summary>
    private List<BattleEntrance> entranceList = new List<BattleEntrance>();

    private FlashAnimation battleNoticeAnim;
    private GameObject wheelSpinTutorialFinger;
    private GameObject battleTutorialFinger;
    private QuickStart quickStartPanel;
    /// <summary>
    /// Seconds of idle time before the quick-start prompt opens; ShowQuickStart sets it and
    /// ClickBackBtn pushes it further out.
    /// </summary>
    private int showQuickStartTime;
    private PlayerAvatarDisplay avatarDisplay;
    private GameObject _questPoint;
    private GameObject _rankPoint;
    /// <summary>
    /// While either tutorial flag is true, most handlers return early; TutorialCanOpenUI exposes
    /// the same test to other components.
    /// </summary>
    private bool tutorialWheelSpin;
    private bool tutorialBattle;

    // Constant.
    private enum ChildPanels {
        MainPanel,
        BattlePanel,
        TournamentPanel
    }


    // Property.
    private bool stillInsideMainPanel {
        // True only while UIMgr reports the main panel as current, so the open-panel handlers do
        // nothing while another panel is on top.
        get {
            return SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.MainPanel);
        }
    }

    public bool TutorialCanOpenUI() {
        return !tutorialBattle && !tutorialWheelSpin;
    }
    
    #region BasePanel implementation

    /// <summary>
    /// Each FindChild path must exist in the panel hierarchy, or the GetComponent or gameObject
    /// access after it throws.
    /// </summary>
    public override void InitPanel(Transform panel) {
        base.InitPanel(panel);

        IDText = panel.FindChild("Strake-Top/PlayerID").GetComponent<Text>();
        mainPanel = panel.FindChild("Center-Main").gameObject;
        battlePanel = panel.FindChild("Center-Battle").gameObject;
        tournamentPanel = panel.FindChild("Center-Tournament").gameObject;
        gold = panel.FindChild("Strake-Top/GoldSlot/Text_ChipNumber").GetComponent<Text>();
        chip = panel.FindChild("Strake-Top/ChipSlot/Text_ChipNumber").GetComponent<Text>();
        level = panel.FindChild("Strake-Top/EXP/Level").GetComponent<Text>();
        levelLine = panel.FindChild("Strake-Top/EXP/Image_EXP-Line").GetComponent<Image>();
        animator = panel.GetComponent<Animator>();

        // Main.
        Transform button = panel.FindChild("Center-Main/Battle");
        button.GetComponent<Button>().onClick.AddListener(ClickBattleBtn);

        button = panel.FindChild("Center-Main/Tournament");
        button.GetComponent<Button>().onClick.AddListener(ClickTournament);

        button = panel.FindChild("Center-Main/Offline");
        button.GetComponent<Button>().onClick.AddListener(ClickOffline);

        button = panel.FindChild("Strake-Down/Shop/Buttom_Shop");
        button.GetComponent<Button>().onClick.AddListener(OpenShop);

        button = panel.FindChild("Strake-Down/Buttom_Rank");
        button.GetComponent<Button>().onClick.AddListener(OpenRanking);
        _rankPoint = button.FindChild("RankPoint").gameObject;
        // These polling coroutines run on the object from GetUICoroutine and loop forever,
        // refreshing once a second.
        GetUICoroutine().StartCoroutine(CheckTakeRankPrize());
        
        button = panel.FindChild("Strake-Down/Button_Task");
        button.GetComponent<Button>().onClick.AddListener(OpenTask);
        _questPoint = button.FindChild("QuestPoint").gameObject;
        GetUICoroutine().StartCoroutine(CheckTakeQuestPrize());

        button = panel.FindChild("Strake-Top/Portrait");
        button.GetComponent<Button>().onClick.AddListener(OpenPersonalInformation);

        backBtn = panel.FindChild("Image_Back").GetComponent<Button>();
        backBtn.onClick.AddListener(ClickBackBtn);

        button = panel.FindChild("Strake-Top/GoldSlot");
        button.GetComponent<Button>().onClick.AddListener(ClickBuyGold);
        button = panel.FindChild("Strake-Top/ChipSlot");
        button.GetComponent<Button>().onClick.AddListener(ClickBuyChip);

        button = panel.FindChild("Center-Main/MiniGame");
        button.GetComponent<Button>().onClick.AddListener(OpenWheelSpin);

        button = panel.FindChild("Strake-Down/Buttom_Menu");
        button.GetComponent<Button>().onClick.AddListener(openGameOption);

        button = panel.FindChild("Strake-Down/Buttom_Friend");
        button.GetComponent<Button>().onClick.AddListener(clickFriendButton);

        // Battle.
        button = panel.FindChild("BattleNotice");
        battleNoticeAnim = button.GetComponent<FlashAnimation>();

        // Tutorial.
        wheelSpinTutorialFinger = panel.FindChild("Center-Main/MiniGame/TutorialFinger").gameObject;
        battleTutorialFinger = panel.FindChild("Center-Main/Battle/TutorialFinger").gameObject;

        // Quick start.
        quickStartPanel = panel.FindChild("QuickStart").GetComponent<QuickStart>();

        avatarDisplay = panel.FindChild("Strake-Top/Portrait/Image_Photo").GetComponent<PlayerAvatarDisplay>();

        GameObject noticeObj = panel.FindChild("Strake-Down/Buttom_Friend/Image_Point").gameObject;
        // The friend red dot is polled only for the two Facebook login types; for any other login
        // it keeps its authored state.
        if (PVPGlobal.player.loginType == PVPSdk.PVP.LoginType.Facebook || PVPGlobal.player.loginType == PVPSdk.PVP.LoginType.FACEBOOK_2) {
            GetUICoroutine().StartCoroutine(updateFriendRedDot(noticeObj));
        }

        GameObject messageObj = panel.FindChild("Center-Main/MiniGame/Message").gameObject;
        GetUICoroutine().StartCoroutine(CheckFreeSpin(messageObj));

        Animator freeChipAnim = panel.FindChild("Strake-Top/FreeChip/").GetComponent<Animator>();
        GetUICoroutine().StartCoroutine(CheckFreeChip(freeChipAnim));

        InitBattleEntrance(panel);

        // Fills the currency, level and avatar now; later currency changes arrive through
        // updateCurrency.
        ShowData();

        // Subscribed here and removed in Destroy, so the panel stops receiving currency updates
        // once destroyed.
        GameCurrency.GetInstance().updateNotify += updateCurrency;
    }

    /// <summary>
    /// Shows the quest dot whenever the quest manager reports a collectable prize, rechecked every
    /// second.
    /// </summary>
    private IEnumerator CheckTakeQuestPrize(){
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while(true){
            _questPoint.SetActive(FrontEndUserData.questManager.CanTakePrize());
            yield return wait;
        }
    }
    private IEnumerator CheckTakeRankPrize(){
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while(true){
            int lastRefreshRankTime = UserCustomDataGetter.LocalUser().lastRefreshRank;
            // A stored value of 0 shows the rank dot without any date comparison.
            if(lastRefreshRankTime == 0){
                _rankPoint.SetActive(true);
            }
            else{
                // The stored times are server seconds, and one second is 10,000,000 DateTime ticks,
                // counted from the base LoginService.serverTicks uses; the last refresh is that many
                // seconds before now.
                System.DateTime lastDate = new System.DateTime(LoginService.serverTicks - (LoginService.serverTime - lastRefreshRankTime) * 10000000L);
                System.DateTime nowDate = new System.DateTime(LoginService.serverTicks);

                // For example, with serverTime 5000 and lastRefresh 4400, lastDate is 600 seconds
                // (6,000,000,000 ticks) before nowDate; the dot shows only when Util.IsInSameWeek
                // says the two dates fall in different weeks.
                if(!Util.IsInSameWeek(lastDate,nowDate)){
                     _rankPoint.SetActive(true);
                }
                else{
                    _rankPoint.SetActive(false);
                }

               
            }
            yield return wait;
        }
    }
    
    private IEnumerator CheckFreeChip(Animator freeChipAnim) {
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while (true) {
            // The threshold is re-read on every pass, so a changed constant takes effect within a
            // second.
            int interval = RuntimeGameConfigs.instance.constant.GetConstantIntValue("FreeChipsLimit");
            int passTime = LoginService.serverTime - FrontEndUserData.piggybankTime;
            // With FreeChipsLimit 3600 and 3700 seconds since piggybankTime, canReceive is true;
            // at exactly 3600 it is false unless a video is available.
            bool canReceive = SDKIntergration.haveVideo || (passTime > interval);

            // This coroutine only ever enables the animator; the hasFree bool set below then
            // drives its state either way.
            if (canReceive) {
                freeChipAnim.enabled = true;
            }

            freeChipAnim.SetBool("hasFree", canReceive);
            yield return wait;
        }
    }
    private IEnumerator CheckFreeSpin(GameObject hintObj) {
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while (true) {
            // The hint needs both a free spin and guide being true, so it stays hidden while guide
            // is false, the state in which Show starts the battle tutorial.
            hintObj.SetActive(WheelSpin.HaveFreeSpin() && FrontEndUserData.guide);
            yield return wait;
        }
    }
    private IEnumerator updateFriendRedDot(GameObject dotObject) {
        WaitForSeconds wait = new WaitForSeconds(1.0f);
        while (true) {
            dotObject.SetActive(FriendSystem.instance.haveNews);
            yield return wait;
        }
    }

    /// <summary>
    /// Runs the base cleanup first, then removes the handler added in InitPanel.
    /// </summary>
    public override void Destroy() {
        base.Destroy();

        GameCurrency.GetInstance().updateNotify -= updateCurrency;
    }

    /// <summary>
    /// Public so other code can refresh the header; the level label prefixes the level number with
    /// text entry 1065, and the avatar is loaded only when its string is non-empty.
    /// </summary>
    public void ShowData() {
        gold.text = Util.FormatDigit(GameCurrency.GetInstance().gold.ToString());
        chip.text = Util.FormatDigit(GameCurrency.GetInstance().chip.ToString());
        level.text = RuntimeGameConfigs.instance.text.GetText(1065) + " " + FrontEndUserData.level;

        PlayerLevel playerLevel = new PlayerLevel(FrontEndUserData.level, FrontEndUserData.exp, RuntimeGameConfigs.instance.levelExp);
        levelLine.fillAmount = playerLevel.expPercentage;

        if(!string.IsNullOrEmpty(PVPGlobal.localAppPlayer.avatar)){
            avatarDisplay.Initialize(PVPGlobal.localAppPlayer.avatar);
        }
    }

    /// <summary>
    /// Grid child i maps to config id i+1 and to the child City{i+1}/Content. Entries with display
    /// 0 are hidden and left out of entranceList, and a displayed entry with no config throws.
    /// </summary>
    private void InitBattleEntrance(Transform panel) {
        BattleEntrance entrance = null;
        BattleValueConfig config = null;
        entranceList.Clear();
        Transform grid = panel.FindChild("Center-Battle/CityScrollView/Grid");

        for (int i = 0; i < grid.childCount; i++) {
            config = RuntimeGameConfigs.instance.battleValue.GetConfig(i+1);
            entrance = grid.FindChild("City" + (i+1) + "/Content").GetComponent<BattleEntrance>();

            if (config.display == 0) {
                entrance.gameObject.SetActive(false);
            }
            else {
                entrance.gameObject.SetActive(true);

                if (RuntimeGameConfigs.instance.battleValue.HaveConfigWithID(i + 1)) {
                    entrance.Show(config, Advertising.LogBattleFee);
                }
                else {
                    throw new System.Exception("Battle value config not exist.");
                }

                entranceList.Add(entrance);
            }
        }

        // Sorting after filtering fixes the order used by quick start and trophy animations, and
        // the grid width is sized from the displayed count only.
        entranceList.Sort(BattleEntrance.FeeDescending);
        ChangeGridPos(grid, entranceList.Count);
    }

    /// <summary>
    /// Sizes the grid to 422 units per entrance. Above four entrances it also moves the grid right
    /// by half the excess over 1920: with 5 entrances the width is 2110 and x becomes (2110 - 1920)
    /// / 2 = 95. With four or fewer entrances the position stays as authored.
    /// </summary>
    private void ChangeGridPos(Transform grid, int entranceCount)
    {
        int tableWidth = 422;
        RectTransform rect = grid.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(tableWidth * entranceCount, rect.sizeDelta.y);
        if (entranceCount > 4)
        {
            Vector3 vec3 = grid.localPosition;
            vec3.x = (rect.sizeDelta.x - 1920f) / 2;
            grid.localPosition = vec3;
        }
    }

    /// <summary>
    /// Tournament children City1, City2 and so on map to config ids 11, 12 and so on, and a missing
    /// config throws. Unlike battle entrances, these get no fee-logging callback.
    /// </summary>
    private void InitTournamentEntrance(Transform panel) {
        BattleEntrance entrance = null;
        Transform grid = panel.FindChild("Center-Tournament");

        for (int i = 0; i < grid.childCount; i++) {
            entrance = grid.FindChild("City" + (i+1)).GetComponent<BattleEntrance>();

            if (RuntimeGameConfigs.instance.battleValue.HaveConfigWithID(i + 11)) {
                entrance.Show(RuntimeGameConfigs.instance.battleValue.GetConfig(i + 11), null);
            }
            else {
                throw new System.Exception("Battle value config not exist.");
            }
        }
    }

    /// <summary>
    /// Does nothing until the local app player exists. Otherwise it shows the player's name, offers
    /// a reconnect when offline, starts the quick-start timer for quick logins and sets up the
    /// tutorial state.
    /// </summary>
    public override void Show(object param) {
        if (PVPGlobal.localAppPlayer == null) {
            return;
        }

        IDText.text = PVPGlobal.localAppPlayer.name;

        if (!NetworkStatus.instance.connected) {
            TextConfigTable textConfigTable = RuntimeGameConfigs.instance.text;
            // Confirming runs Reconnect; cancelling clears the panel stack and returns to the
            // login panel.
            ConfirmPanel.ShowConfirmMsg(
                textConfigTable.GetText(1127), textConfigTable.GetText(1122) + textConfigTable.GetText(1123),
                textConfigTable.GetText(1124),
                Reconnect, null, CancelReconnect);
        }

        if (PVPGlobal.player.loginType == PVPSdk.PVP.LoginType.QUICKLY) {
            GetUICoroutine().StartCoroutine(ShowQuickStart());
        }

        // When guide is false the battle tutorial starts: its finger shows and every graphic
        // except those tagged OneVOneBattle is greyed. When guide is true the wheel-spin tutorial
        // is cleared as well.
        tutorialBattle = !FrontEndUserData.guide;
        battleTutorialFinger.SetActive(tutorialBattle);
        if (!FrontEndUserData.guide) {
            darkenUI(true, DontChangeColor.Type.OneVOneBattle);
        }
        else {
            tutorialWheelSpin = false;
            wheelSpinTutorialFinger.SetActive(false);
        }
    }

    private void Reconnect(object param) {
        PVPGlobal.player.OpConnectGameServer();
    }

    private void CancelReconnect(object param) {
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel, null);
    }

    #endregion


    #region Button event.

    private void ClickBuyGold() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        GameSound.Play(GameSoundType.Tap);
        // PushPanel returns the shop's BasePanel, whose panel object carries the ShopPanel used to
        // jump straight to a page.
        BasePanel shop = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel);
        shop.panel.GetComponent<ShopPanel>().GoToBuyGoldPage();
    }

    private void ClickBuyChip() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        GameSound.Play(GameSoundType.Tap);
        BasePanel shop = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel);
        shop.panel.GetComponent<ShopPanel>().GoToBuyChipPage();
    }

    public void ClickQuickStartBtn(BattleEntrance entrance) {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        GameAnalytics.instance.CustomEvent("QuickStart", new Dictionary<string, object> { { "Times", 1 } });
        GameSound.Play(GameSoundType.Tap);
        // Enters the battle only if the player holds at least the entrance's needChip; otherwise
        // it opens the chip discount offer.
        if (GameCurrency.GetInstance().chip >= entrance.needChip) {
            entrance.ClickEntrance(RuntimeGameConfigs.instance.constant.GetConstantIntValue("QSMatching"));
        } else {
            AdvertisePanel.Display(AdvertisePanel.Type.CHIP_DISCOUNT);
        }
    }

    /// <summary>
    /// Walks entranceList in sorted order and returns the first entrance the player's chips cover.
    /// If none qualifies it falls back to the first entry, and an empty list makes that index
    /// throw.
    /// </summary>
    public BattleEntrance GetQuickEntranceForUser() {
        for (int i = 0; i < entranceList.Count; i++) {
            if (GameCurrency.GetInstance().chip >= entranceList[i].needChip) {
                return entranceList[i];
            }
        }

        return entranceList[0];
    }

    public void ClickBattleBtn() {
        if (tutorialWheelSpin) { return; }
        // During the battle tutorial this button starts the tutorial fight instead of opening the
        // battle view.
        if (tutorialBattle) {
            SingleClass<FightMgr>.GetInstance().BeginToturialFight();
            return;
        } 

        battleNoticeAnim.StopAnimation();

        // Out plus Battle switches the animator to the battle view; ClickBackBtn resets both
        // bools.
        animator.SetBool("Out", true);
        animator.SetBool("Battle", true);
        RecommandBattle(-1);

        GetUICoroutine().StartCoroutine(DelayShowCupInfo());

        // Routes back presses to ClickBackBtn while the battle view is open; ClickBackBtn clears
        // the handler again.
        panel.GetComponent<BackButtonHandler>().SetHandler(ClickBackBtn);
    }

    /// <summary>
    /// Forwards the id to ShowHighLightObj on every entrance in entranceList.
    /// </summary>
    public void RecommandBattle(int battleConfigID) {
        for (int i = 0; i < entranceList.Count; i++) {
            entranceList[i].ShowHighLightObj(battleConfigID);
        }
    }

    /// <summary>
    /// Waits one second, then plays the cup animation for each unlocked trophy type, mapping type k
    /// to index Count - k - 1. With 5 entrances, type 0 maps to index 4 and type 3 to index 1. The
    /// shared unlock collection is cleared afterwards.
    /// </summary>
    IEnumerator DelayShowCupInfo()
    {
        yield return new WaitForSeconds(1);
        var newUnlockType = TrophyManager.unlockTrophyType;
        if (newUnlockType.Count == 0)
            yield return 0;
        TrophyManager mgr = FrontEndUserData.trophyManager;
        int index = 0;
        foreach (var key in newUnlockType)
        {
            if (mgr.IsTrophyUnlocked(key))
            {
                index = entranceList.Count - (int)key - 1;
                entranceList[index].ShowCupInfoAnim();
            }
        }
        newUnlockType.Clear();
    }

    private void ClickTournament() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        animator.SetBool("Out", true);
        animator.SetBool("Tournament", true);
    }

    private void ClickOffline() {
        if (tutorialWheelSpin || tutorialBattle) { return; }
        
        GameSound.Play(GameSoundType.Tap);
        SingleClass<FightMgr>.GetInstance().BeginPractice();
    }

    private void ClickBackBtn() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        // Acts only while the battle or tournament view is shown; on the main view a back press
        // changes nothing.
        if (tournamentPanel.activeSelf || battlePanel.activeSelf) {
            animator.SetBool("Out", false);
            animator.SetBool("Battle", false);
            animator.SetBool("Tournament", false);

            ConstantConfigTable constant = RuntimeGameConfigs.instance.constant;
            // If the prompt is showing, the next one waits its remaining time plus QSInterval and
            // QSAppear; leftTime 5, QSInterval 30 and QSAppear 10 give 45. Otherwise the wait is
            // QSAppear alone.
            showQuickStartTime = quickStartPanel.isShowing ?
                (quickStartPanel.leftTime + constant.GetConstantIntValue("QSInterval") + constant.GetConstantIntValue("QSAppear")) :
                constant.GetConstantIntValue("QSAppear");

            panel.GetComponent<BackButtonHandler>().ClearHandler();
        }
        
        return;
    }

    private void OpenPersonalInformation() {
        if (tutorialWheelSpin || tutorialBattle) { return; }
        if (stillInsideMainPanel) {
            GameSound.Play(GameSoundType.Change);
            BasePanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel);
            panel.panel.GetComponent<PersonalDataPanel>().InitializeAsLocalUserInformation(false);
        }
    }


    private void OpenRanking() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        if (stillInsideMainPanel) {
            GameSound.Play(GameSoundType.Tap);
            GameSound.Play(GameSoundType.Change);
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.RankPanel);
        }
    }

    private void OpenTask() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        if (stillInsideMainPanel) {
            GameSound.Play(GameSoundType.Tap);
            GameSound.Play(GameSoundType.Change);
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.TaskPanel);
        }
    }

    private void OpenShop() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        if (stillInsideMainPanel) {
            GameSound.Play(GameSoundType.Tap);
            GameSound.Play(GameSoundType.Change);
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel);
        }
    }

    /// <summary>
    /// Blocked during the battle tutorial. During the wheel tutorial the first tap ends the
    /// tutorial and restores the greyed UI before the wheel opens.
    /// </summary>
    public void OpenWheelSpin() {
        if (tutorialBattle) { return; }
        if (tutorialWheelSpin) {
            tutorialWheelSpin = false;
            wheelSpinTutorialFinger.SetActive(false);
            darkenUI(false, DontChangeColor.Type.MiniGame);
        }

        if (stillInsideMainPanel) {
            GetUICoroutine().StartCoroutine(openingWheelSpin());
        }
    }

    /// <summary>
    /// Plays the Quit animation for half a second, then pops this panel before pushing the wheel
    /// panel, so the wheel replaces the main panel on the stack.
    /// </summary>
    private IEnumerator openingWheelSpin() {
        panel.GetComponent<Animator>().SetBool("Quit", true);
        yield return new WaitForSeconds(0.5f);

        SingleClass<UIMgr>.GetInstance().PopPanel();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.WheelOfFortunePanel);
    }

    /// <summary>
    /// Only the wheel-spin tutorial blocks the options menu; the battle tutorial does not.
    /// </summary>
    private void openGameOption() {
        if (tutorialWheelSpin) { return; }
        if (stillInsideMainPanel) {
            GameSound.Play(GameSoundType.Tap);
            GameSound.Play(GameSoundType.Change);
            GameOptionPanel.OpenNormalOption();
        }
    }

    #endregion

    /// <summary>
    /// Handler for GameCurrency.updateNotify; it refreshes the two currency labels only, not the
    /// level or avatar.
    /// </summary>
    private void updateCurrency() {
        chip.text = Util.FormatDigit(GameCurrency.GetInstance().chip.ToString());
        gold.text = Util.FormatDigit(GameCurrency.GetInstance().gold.ToString());
    }

    private void popFacebookAd() {
        AdvertisePanel.Display(AdvertisePanel.Type.FACE_BOOK_LOGIN);
    }

    private void clickFriendButton() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        GameSound.Play(GameSoundType.Tap);
        // Without an active Facebook login, the Facebook login offer opens instead of the friends
        // list.
        if (FB.IsLoggedIn) {
            openFriendUI();
        } else {
            popFacebookAd();
        }
    }

    private void openFriendUI() {
        if (tutorialWheelSpin || tutorialBattle) { return; }

        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FriendsListPanel);
    }

    /// <summary>
    /// Runs every frame. The idle timer resets whenever the main child view is hidden or any touch
    /// is down. When the timer reaches showQuickStartTime, the prompt opens with the entrance from
    /// GetQuickEntranceForUser. The first prompt waits QSAppear seconds; later ones wait QSContinue
    /// + QSInterval + QSAppear, for example 5 + 30 + 10 = 45.
    /// </summary>
    private IEnumerator ShowQuickStart() {
        float currTime = 0;
        ConstantConfigTable constant = RuntimeGameConfigs.instance.constant;
        int bigShowTime = constant.GetConstantIntValue("QSContinue") + constant.GetConstantIntValue("QSInterval") + constant.GetConstantIntValue("QSAppear");
        showQuickStartTime = constant.GetConstantIntValue("QSAppear");

        while (true) {
            yield return 0;

            if (!mainPanel.activeSelf || Input.touchCount != 0) {
                currTime = 0;
            }

            currTime += Time.deltaTime;
            if (currTime >= showQuickStartTime) {
                // While the prompt is already showing, the timer keeps growing and no second
                // prompt opens.
                if (!quickStartPanel.isShowing) {
                    showQuickStartTime = bigShowTime;
                    quickStartPanel.Show(GetQuickEntranceForUser());
                    currTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Starts the battle notice flash when idle time crosses 3 seconds upward and stops it when a
    /// touch or hidden view drops the time back below 3. Comparing against the previous frame's
    /// value makes each call happen once per crossing.
    /// </summary>
    private IEnumerator battleNotice() {
        float timer = 0;
        float logTimer = 0;
        float startFlashTime = 3;
        while (true) {
            if (!stillInsideMainPanel) {
                yield return 0;
            }

            logTimer = timer;

            if (!mainPanel.activeSelf || Input.touchCount != 0) {
                timer = 0;
            } else {
                timer += Time.deltaTime;
            }

            if (logTimer < startFlashTime && timer >= startFlashTime) {
                battleNoticeAnim.StartAnimation();
            } else if(logTimer >= startFlashTime && timer < startFlashTime) {
                battleNoticeAnim.StopAnimation();
            }

            yield return 0;
        }
    }

    /// <summary>
    /// Tints every Graphic under the panel grey or white but keeps each one's own alpha, and skips
    /// graphics whose DontChangeColor tag matches type. A white image at alpha 0.5 becomes grey at
    /// alpha 0.5.
    /// </summary>
    private void darkenUI(bool isDark, DontChangeColor.Type type) {
        DontChangeColor dc = null;
        Graphic[] graphics = panel.GetComponentsInChildren<Graphic>();
        Color color = isDark ? Color.grey : Color.white;
        foreach (Graphic g in graphics) {
            dc = g.GetComponent<DontChangeColor>();
            if (dc != null && dc.type == type) {
                continue;
            }

            color.a = g.color.a;
            g.color = color;
        }
    }
}
