using System.Collections;
using PVPSdk;
using UnityEngine;

/// <summary>
/// Starts and ends each kind of match and owns the match objects; GameLaunch ticks it every frame.
/// </summary>
public class FightMgr : SingleClass<FightMgr>
{
    private const int BALL_NUMBER = 16;
    // The tutorial table has the cue ball and ball 1 only.
    private const int TUTORIAL_BALL_NUMBER = 2;

    public FightMgr()
    {
        ballLogic = new BallLogic();
        matchInformation = new MatchInformation();
    }

    public BallLogic ballLogic { get; private set; }
    public MatchInformation matchInformation { get; private set; }
    public BattleValueConfig battleConfig { get; private set; }
    public bool firstSingapore { get; set; }
    // The tutorial was opened from the settings, so it ends back there.
    public bool tutorialEntryIsGameSetting { get; private set; }

    public QuestManager questManager
    {
        get { return FrontEndUserData.questManager; }
    }

    // Quests count only real matches.
    public bool enableQuestManager
    {
        get { return !matchInformation.isTutorial && !SingleClass<BallOneMatch>.GetInstance().isOfflineMatch; }
    }

    public void Update()
    {
        SingleClass<ColliderMgr>.GetInstance().Update();
        SingleClass<BallOneHit>.GetInstance().Update();
        if (ballLogic.matchResource.loadResEnd)
        {
            ballLogic.ballOperation.Update();
        }
        ballLogic.matchNetwork.Update();
    }

    /// <summary>
    /// A matched (or robot) match on battleConfig's table; the fee is paid here unless isFree. A
    /// rematch in the same room keeps counting rounds.
    /// </summary>
    public void BeginFight(BattleValueConfig battleConfig, bool isRematch, bool isFree)
    {
        if (!isFree)
        {
            GameCurrency.GetInstance().UseCurrency(new GameMoney(battleConfig.fee, 0));
        }
        if (!isRematch)
        {
            SingleClass<BallOneMatch>.GetInstance().ResetRoundTimes();
        }
        startFight(battleConfig, false);
    }

    // A challenge between friends was taken up: the room comes from the server.
    public void BeginFriendsFight(bool isRematch)
    {
        CoroutineRunner.RunCoroutine(waitForRoomThenFight(isRematch));
    }

    public void BeginPractice()
    {
        SingleClass<BallOneMatch>.GetInstance().SetOfflineInsideMatch();
        SingleClass<BallOneMatch>.GetInstance().ResetRoundTimes();
        startFight(practiceConfig(), false);
    }

    public void BeginPracticeOffline()
    {
        SingleClass<BallOneMatch>.GetInstance().SetOfflineOutsideMatch();
        SingleClass<BallOneMatch>.GetInstance().ResetRoundTimes();
        startFight(practiceConfig(), false);
    }

    public void BeginToturialFight()
    {
        tutorialEntryIsGameSetting = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettingsPanel) != null;
        beginTutorial();
    }

    // After a failed tutorial shot the table is set up again.
    public void RestartTutorial()
    {
        Clear();
        beginTutorial();
    }

    public void SetRivalInfo()
    {
        foreach (var info in PVPGlobal.room.appPlayerInfos)
        {
            if (info.playerId != PVPGlobal.player.playerId)
            {
                ballLogic.SetRival(new AppPlayerInfoAdapter(info), info.score);
            }
        }
    }

    // The game is decided: no more turns.
    public void NoticeGameEnd()
    {
        SingleClass<BallOneHit>.GetInstance().Clear();
        ballLogic.ballOperation.Stop();
        ballLogic.ballOperation.DisableLocalPlayerHitBall();
    }

    public void LeaveRoom()
    {
        bool offlineOutside = SingleClass<BallOneMatch>.GetInstance().isOfflineOutsideMatch;
        Clear();
        if (PVPGlobal.room != null)
        {
            new LeaveRoomService().Start();
        }
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(offlineOutside ? UIMgr.PanelType.LoginPanel : UIMgr.PanelType.MainPanel);
    }

    // Takes the table and balls away; the room, if any, stays for a rematch.
    public void Clear()
    {
        SingleClass<BallOneMatch>.GetInstance().Clear();
        SingleClass<ColliderMgr>.GetInstance().Initialize();
        matchInformation.isTutorial = false;
    }

    /**************************  Private  **************************/

    // Practice is played on the second table: the beginner table's encouragement after a loss
    // reads the player's data, which a practice before login does not have.
    private BattleValueConfig practiceConfig()
    {
        BattleValueConfigTable battleValue = RuntimeGameConfigs.instance.battleValue;
        return battleValue.HaveConfigWithID(2) ? battleValue.GetConfig(2) : battleValue.GetFirstBattleValue();
    }

    private void beginTutorial()
    {
        SingleClass<BallOneMatch>.GetInstance().SetOfflineInsideMatch();
        SingleClass<BallOneMatch>.GetInstance().ResetRoundTimes();
        startFight(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), true);
        // Otherwise the tutorial panel begins the match once its welcome is done.
        if (tutorialEntryIsGameSetting)
        {
            SingleClass<BallOneMatch>.GetInstance().Begin(battleConfig);
        }
    }

    private void startFight(BattleValueConfig battleConfig, bool isTutorial)
    {
        this.battleConfig = battleConfig;
        matchInformation.isTutorial = isTutorial;
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        ballLogic.matchResource.Clear();
        ballLogic.matchResource.InitFightRes(isTutorial ? TUTORIAL_BALL_NUMBER : BALL_NUMBER);
        // The breaker is decided before the panel shows, which announces the break to them.
        if (!isTutorial)
        {
            SingleClass<BallOneMatch>.GetInstance().Begin(battleConfig);
        }
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.PvPPanel);
    }

    private IEnumerator waitForRoomThenFight(bool isRematch)
    {
        while (PVPGlobal.room == null)
        {
            yield return 0;
        }
        SingleClass<BallOneMatch>.GetInstance().InitializeNormalMatch();
        BeginFight(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), isRematch, true);
    }
}
