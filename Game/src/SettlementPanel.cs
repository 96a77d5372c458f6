/*
 * Runs the end-of-match result screen. InitPanel finds the child widgets and wires the back,
 * rematch and share buttons once. Show then reads the match result, fills both player cards and
 * starts four delayed animations. It also records achievements, trophies, quest progress, local
 * statistics and analytics for the match. The experience panel calls back into ShowExpProgress,
 * and leaving goes through closePanel, which fades the panel out and then leaves the room. The
 * buttons and coroutines read selfWin, expDic, oldExp, addExp and addPrize, which are set in Show,
 * so Show must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettlementPanel : BasePanel
{
    /// <summary>
    /// Index 0 is the local player's card and index 1 is the rival's.
    /// </summary>
    private SettlementPlayer[] players = new SettlementPlayer[2];
    private GameObject rivalWin;
    private Button backBtn;
    private Button rematchBtn;
    private GameObject tournamentSettlement;
    private Text prize;

    private bool selfWin;
    private SettlementExpPanel expPanel;
    private Dictionary<BallOneMatch.ExpAction, int> expDic;
    private int oldExp;
    private int addExp;
    private int addPrize;

    private GameObject winText;
    private GameObject loseText;
    private GameObject cueSuggestion;
    private ExpProgressPanel expProgressPanel;

    /// <summary>
    /// The component is looked up on the panel at each access, not cached.
    /// </summary>
    private SettlementSound sound { get { return panel.GetComponent<SettlementSound>(); } }

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);

        // These child paths must match the panel's hierarchy. FindChild returns null for a missing
        // path, and the GetComponent call after it then throws.
        players[0] = panel.FindChild("Player/Player1").GetComponent<SettlementPlayer>();
        players[1] = panel.FindChild("Player/Player2").GetComponent<SettlementPlayer>();
        backBtn = panel.FindChild("Image_Back").GetComponent<Button>();
        tournamentSettlement = panel.FindChild("TournamentSettlement").gameObject;
        prize = panel.FindChild("BattleSettlement/Image_Container/Text_Chip").GetComponent<Text>();
        expPanel = panel.FindChild("Anime_Exp").GetComponent<SettlementExpPanel>();
        rematchBtn = panel.FindChild("BattleSettlement/Buttom/Buttom_Rematch").GetComponent<Button>();
        rematchBtn.onClick.AddListener(ClickRematchBtn);
        backBtn.onClick.AddListener(ClickBackBtn);
        // share is wired only here, once; Show just toggles the button's visibility.
        panel.FindChild("BattleSettlement/Buttom/Buttom_Share").GetComponent<Button>().onClick.AddListener(share);

        tournamentSettlement.SetActive(false);

        winText = panel.FindChild("Text/Text_Win").gameObject;
        loseText = panel.FindChild("Text/Text_Lose").gameObject;

        cueSuggestion = panel.FindChild("BuyCue").gameObject;
        // Hidden at start; Show turns it on after a loss.
        cueSuggestion.SetActive(false);

        expProgressPanel = panel.FindChild("ExpProgress").GetComponent<ExpProgressPanel>();

        // The platform back button takes the same path as the on-screen back button.
        panel.GetComponent<BackButtonHandler>().SetHandler(() =>
        {
            ClickBackBtn();
        });

    }

    public override void Destroy()
    {
        base.Destroy();
        Debug.Log("Settlement destroy.");
    }

    private void ClickBackBtn()
    {
        // The fade and the room leave are timed by a coroutine run through CoroutineRunner rather
        // than on this panel.
        CoroutineRunner.RunCoroutine(closePanel());
    }

    private void Reconnect(object param)
    {
        PVPSdk.PVPGlobal.player.OpConnectGameServer();
    }

    /// <summary>
    /// Shows the rematch state on the rival's card at index 1.
    /// </summary>
    public void ShowRivalRematchMsg(bool isRematch)
    {
        players[1].ShowRoomMsg(isRematch);
    }

    private void ClickRematchBtn()
    {
        // The rematch check passes the battle's fee as the first GameMoney amount and zero as the
        // second.
        GameMoney money = new GameMoney(SingleClass<FightMgr>.GetInstance().battleConfig.fee, 0);
        if (GameCurrency.GetInstance().HaveEnoughCurrency(money))
        {
            players[0].ShowRoomMsg(true);
            SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendRematchMessage();
            // Hiding the button keeps the rematch message from being sent more than once.
            rematchBtn.gameObject.SetActive(false);
        }
        else
        {
            // Charged players go straight to the chip shop page; everyone else is shown the chip
            // discount advert instead.
            if (FrontEndUserData.chargedPlayer)
            {
                BasePanel shopPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null);
                ShopPanel shop = shopPanel.panel.GetComponent<ShopPanel>();
                shop.GoToBuyChipPage();
                return;
            }

            AdvertisePanel.Display(AdvertisePanel.Type.CHIP_DISCOUNT_SPECIAL, false);
        }
    }

    public override void Show(object param)
    {
        // The rival's portrait and, further down, flag come from the match singleton, not from the
        // player card data.
        panel.FindChild("Player/Player2/Image_Portrait").GetComponent<PlayerPortrait>().Change(SingleClass<BallOneMatch>.GetInstance().rivalPortrait);

        GameSound.Stop(GameSoundType.Clock);

        // param must be an object[] of five items in this order: the win flag, the experience
        // dictionary, the added experience, the prize and the experience held before the match.
        // Any other shape makes these casts throw.
        selfWin = (bool)((object[])param)[0];

        expDic = (Dictionary<BallOneMatch.ExpAction, int>)((object[])param)[1];
        addExp = (int)((object[])param)[2];
        addPrize = (int)((object[])param)[3];
        oldExp = (int)((object[])param)[4];

        // The prize is shown in full here; ShowPrize later counts it down.
        prize.text = addPrize.ToString();

        // Offline matches show only the win state on each card. AI matches show a robot card for
        // the rival. Every other match shows player info on both cards.
        if(SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
        {
            players[0].ShowOfflineInfo(selfWin);
            players[1].ShowOfflineInfo(!selfWin);
        }
        else if (SingleClass<BallOneMatch>.GetInstance().isAIMatch)
        {
            IAppPlayerInfo localPlayerInfo = new AppPlayerInfoAdapter(PVPSdk.PVPGlobal.localAppPlayer);
            players[0].Show(localPlayerInfo, selfWin);

            players[1].ShowRobot(SingleClass<FightMgr>.GetInstance().ballLogic.rival, !selfWin);
        }
        else
        {
            IAppPlayerInfo localPlayerInfo = new AppPlayerInfoAdapter(PVPSdk.PVPGlobal.localAppPlayer);
            players[0].Show(localPlayerInfo, selfWin);
            players[1].Show(SingleClass<FightMgr>.GetInstance().ballLogic.rival, !selfWin);
        }

        panel.FindChild("Player/Player2/Image_Flag").GetComponent<CountryCodeIcon>().Change(SingleClass<BallOneMatch>.GetInstance().rivalCountryCode);
        // Sharing is offered only after a win while logged in to Facebook.
        panel.FindChild("BattleSettlement/Buttom/Buttom_Share").gameObject.SetActive(Facebook.Unity.FB.IsLoggedIn && selfWin);

        // If the real rival has already left the room, their card shows the no-rematch message at
        // once.
        if (SingleClass<BallOneMatch>.GetInstance().isRealRivalLeaveRoom)
        {
            players[1].ShowRoomMsg(false);
        }

        // All four coroutines run on the UI coroutine host. The exp panel, the chip animation and
        // the prize counter start after 1 s; the exp progress bar starts after 1.5 s.
        GetUICoroutine().StartCoroutine(ShowAddExpAnim());
        GetUICoroutine().StartCoroutine(ShowChipAnimation());
        GetUICoroutine().StartCoroutine(ShowPrize());
        GetUICoroutine().StartCoroutine(InitExpProgress());

        AchievementManager achievementManager = FrontEndUserData.achievementManager;
        TrophyManager trophyManager = FrontEndUserData.trophyManager;

        // Read once so that every quest increment below uses the same config id.
        int battleConfigId = SingleClass<FightMgr>.GetInstance().battleConfig.id;

        string title = SingleClass<FightMgr>.GetInstance().battleConfig.name;
        if (title == null) {
            title = string.Empty;
        }

        panel.FindChild("BG/Title_City").GetComponent<BattleCityTitle>().ChangeTitle(title);

        // City matching is a substring test in a fixed order, so a title naming two cities counts
        // only for the first one listed. A title naming none triggers no city achievement.
        if (title.Contains("Singapore"))
        {
            achievementManager.AchieveOnce(18);

        }else if(title.Contains("London"))
        {
            achievementManager.AchieveOnce(19);

        }else if(title.Contains("Berlin"))
        {
            achievementManager.AchieveOnce(20);

        }else if(title.Contains("Tokyo"))
        {
            achievementManager.AchieveOnce(21);
        }else if(title.Contains("Shanghai"))
        {
            achievementManager.AchieveOnce(36);
        }
        else if(title.Contains("Chicago"))
        {
            achievementManager.AchieveOnce(22);
        }

        // The loss branch below resets ids 25 to 27, which this branch advances, and this branch
        // resets 28 and 29, which the loss branch advances.
        if (selfWin)
        {
            sound.win.Play();
            achievementManager.AchieveOnce(14);
            achievementManager.AchieveOnce(15);
            achievementManager.AchieveOnce(16);
            achievementManager.AchieveOnce(17);
            achievementManager.AchieveOnce(25);
            achievementManager.AchieveOnce(26);
            achievementManager.AchieveOnce(27);
            achievementManager.ResetAchieveTimes(28);
            achievementManager.ResetAchieveTimes(29);

            // Same substring order as above; a win here also records the trophy for that city.
            if (title.Contains("Singapore"))
            {
                achievementManager.AchieveOnce(30);
                trophyManager.AchieveOnce(TrophyType.SINGAPORE);
            }
            else if (title.Contains("London"))
            {
                achievementManager.AchieveOnce(31);
                trophyManager.AchieveOnce(TrophyType.LONDON);
            }
            else if (title.Contains("Berlin"))
            {
                achievementManager.AchieveOnce(32);
                trophyManager.AchieveOnce(TrophyType.BERLIN);
            }
            else if (title.Contains("Tokyo"))
            {
                achievementManager.AchieveOnce(33);
                trophyManager.AchieveOnce(TrophyType.TOKYO);
            }
            else if (title.Contains("Shanghai"))
            {
                achievementManager.AchieveOnce(37);
                trophyManager.AchieveOnce(TrophyType.SHANGHAI);
            }
            else if (title.Contains("Chicago"))
            {
                achievementManager.AchieveOnce(34);
                trophyManager.AchieveOnce(TrophyType.CHICAGO);
            }

            if(SingleClass<FightMgr>.GetInstance().enableQuestManager)
            {
                // The chip quest grows by the prize won. Win is counted twice: once under this
                // battle config id and once with no id.
                SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.WinChips, addPrize);
                SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.Win, 1, battleConfigId);
                SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.Win, 1);
            }
        }
        else
        {
            sound.lose.Play();
            achievementManager.AchieveOnce(28);
            achievementManager.AchieveOnce(29);
            achievementManager.ResetAchieveTimes(25);
            achievementManager.ResetAchieveTimes(26);
            achievementManager.ResetAchieveTimes(27);
        }



        // Four level achievements are each given the player's current level.
        achievementManager.AchieveTimes(1, FrontEndUserData.level);
        achievementManager.AchieveTimes(2, FrontEndUserData.level);
        achievementManager.AchieveTimes(3, FrontEndUserData.level);
        achievementManager.AchieveTimes(4, FrontEndUserData.level);
        // Uploads happen only after every achievement and trophy change for this match has been
        // recorded.
        achievementManager.Upload();

        trophyManager.Upload();


        winText.SetActive(selfWin);
        loseText.SetActive(!selfWin);

        // The cue suggestion object appears only after a loss.
        cueSuggestion.SetActive(!selfWin);

        if(SingleClass<FightMgr>.GetInstance().enableQuestManager)
        {
            // Competition counts every finished match, won or lost, both under this battle config
            // id and with no id.
            SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.Competition, 1, battleConfigId);
            SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.Competition, 1);
        }


        GameStatistic stats = GameStatistic.localStatistic;
        // The game count always rises; a win extends the current streak and a loss resets it to 0.
        stats.gameEndCount++;
        if (selfWin)
        {
            stats.winCount++;
            stats.currentWinStreak++;
            if (SingleClass<FightMgr>.GetInstance().firstSingapore)
            {
                // Make this custom to avoid breaking our finish count across all level ends
                GameAnalytics.instance.FinishLevel("First-singapore");
            }
            else
            {
                // Custom name so we can see wins and loss broken down by level
            GameAnalytics.instance.FinishLevel(SingleClass<FightMgr>.GetInstance().battleConfig.name);
        }
        }
        else
        {
            stats.currentWinStreak = 0;
            if (SingleClass<FightMgr>.GetInstance().firstSingapore)
            {
                // Make this custom name so we can see wins and loss broken down by level
                GameAnalytics.instance.FailLevel("First-singapore");
            }
            else
            {
                // Custom name so we can see wins and loss broken down by level
            GameAnalytics.instance.FailLevel(SingleClass<FightMgr>.GetInstance().battleConfig.name);
            }
        }
        stats.Upload();

        // The flag is cleared only after the analytics calls above have read it, so the first such
        // match is reported under its fixed name exactly once.
        if (SingleClass<FightMgr>.GetInstance().firstSingapore)
        {
            // Done
            SingleClass<FightMgr>.GetInstance().firstSingapore = false;
        }

        GameAnalytics.instance.CustomEvent("EnterSettlement");

        // The round count and the number of potted balls are reported under the battle config
        // name.
        GameAnalytics.instance.CustomEvent("RoundInOneMatch", new Dictionary<string, object>
        {
            {"Type", SingleClass<FightMgr>.GetInstance().battleConfig.name},
            {"Round", SingleClass<BallOneMatch>.GetInstance().matchRound}
        });

        GameAnalytics.instance.CustomEvent("PottedBallNumber", new Dictionary<string, object>
        {
            { "Type", SingleClass<FightMgr>.GetInstance().battleConfig.name},
            { "Number", SingleClass<BallOneMatch>.GetInstance().pottedBallNumber}
        });

    }

    private IEnumerator ShowAddExpAnim()
    {
        // Timed so the exp panel appears 1 s after Show and its breakdown starts 1 s after that.
        yield return new WaitForSeconds(1f);
        expPanel.Show(expDic, addExp);
        expPanel.GetComponent<Animator>().enabled = true;
        sound.multiple.Play();
        yield return new WaitForSeconds(1f);
        expPanel.ShowExpAnim();
    }

    private IEnumerator ShowChipAnimation()
    {
        yield return new WaitForSeconds(1f);
        ChipAnimation chipOutAnim = null;
        // The winner's chips play from the left animation and the loser's from the right.
        if (selfWin)
        {
            chipOutAnim = panel.FindChild("ChipAnimation_Left").GetComponent<ChipAnimation>();
        }
        else
        {
            chipOutAnim = panel.FindChild("ChipAnimation_Right").GetComponent<ChipAnimation>();
        }
        chipOutAnim.TriggerAnimation();
        sound.scoreUp.Play();
    }

    private IEnumerator ShowPrize()
    {
        yield return new WaitForSeconds(1f);
        int totalTime = 2;
        int currPrize = addPrize;
        float startTime = Time.realtimeSinceStartup;
        while (currPrize > 0)
        {
            // Counts the prize down from addPrize to 0 over 2 s of real time; for example, 500
            // reads 375 after 0.5 s. With addPrize 0 the loop never runs and the text keeps the
            // value set in Show.
            currPrize = addPrize - (int)((Time.realtimeSinceStartup - startTime) / totalTime * addPrize);
            currPrize = currPrize < 0 ? 0 : currPrize;
            prize.text = currPrize.ToString();
            yield return new WaitForSeconds(0.03f);
        }
    }

    private IEnumerator InitExpProgress()
    {
        yield return new WaitForSeconds(1.5f);
        // Starts the bar at the experience held before the match.
        expProgressPanel.Init(oldExp);
    }

    public void ShowExpProgress()
    {
        // Raises the bar from the old experience to the old experience plus the added experience.
        expProgressPanel.ExpRise(oldExp, oldExp + addExp);
    }

    public void ShowCueSuggestion()
    {
        // Only a loss with a suggestion available plays the buy-cue animation. FadeOutPanel uses
        // the same test to pick the matching fade-out animation.
        if(selfWin == false && CueSuggestion.haveSuggestion)
        {
            panel.GetComponent<Animator>().Play("Anim_Settlement-BuyCue");
        }
    }

    public void FadeOutPanel()
    {
        var fadeOutAnim = "Anim_Settlement-Out";
        if(selfWin == false && CueSuggestion.haveSuggestion)
        {
            fadeOutAnim = "Anim_Settlement-BuyCueOut";
        }
        panel.GetComponent<Animator>().Play(fadeOutAnim);
    }

    private IEnumerator closePanel()
    {
        FadeOutPanel();

        // The 0.8 s wait lets the fade-out play before the room is left.
        yield return new WaitForSeconds(0.8f);
        SingleClass<FightMgr>.GetInstance().LeaveRoom();
    }

    private void share()
    {

        // Null becomes empty, as in Show, so the Contains checks below cannot throw.
        string title = SingleClass<FightMgr>.GetInstance().battleConfig.name ?? string.Empty;
        string name;
        // Only the six city titles can be shared; for any other title, share returns without
        // posting or logging anything.
        if (title.Contains("Singapore"))
        {
            name = "Singapore";
        }
        else if (title.Contains("London"))
        {
            name = "London";
        }
        else if (title.Contains("Berlin"))
        {
            name = "Berlin";
        }
        else if (title.Contains("Tokyo"))
        {
            name = "Tokyo";
        }
        else if (title.Contains("Shanghai"))
        {
            name = "Shanghai";
        }
        else if (title.Contains("Chicago"))
        {
            name = "Chicago";
        }
        else
        {
            return;
        }
        int[] textIds = { 1870, 1871, 1872, 1873, 1874, 1876 };
        // Random.Range with int bounds excludes the upper bound, so each of the six ids is equally
        // likely.
        int textId = textIds[UnityEngine.Random.Range(0, textIds.Length)];
        string content = RuntimeGameConfigs.instance.text.GetText(textId);
        // Only this text id is used as a format string: {0} gets twice the battle fee and {1} the
        // city name, so a fee of 100 gives 200.
        if (textId == 1876)
        {
            int reward = SingleClass<FightMgr>.GetInstance().battleConfig.fee * 2;
            content = String.Format(RuntimeGameConfigs.instance.text.GetText(textId), reward, name);
        }
        string link = "http://images.example/share/pool-ball-master.jpg";
        ShareSystem.instance.shareObject.ShareLink("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID", link, "Pool Ball Master", content);

        GameAnalytics.instance.CustomEvent("FacebookShare", new Dictionary<string, object>
        {
            {"Type", "Win"}
        });

        // The button is hidden after one share; Show turns it on again for the next result.
        panel.FindChild("BattleSettlement/Buttom/Buttom_Share").gameObject.SetActive(false);
    }
}
