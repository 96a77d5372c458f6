using PVPSdk;

/// <summary>
/// The match objects FightMgr owns: input, table and balls, network, the rival, and the way to a
/// match through the matching panel.
/// </summary>
public class BallLogic
{
    public BallLogic()
    {
        matchResource = new MatchResource();
        ballOperation = new MatchOperation();
        matchNetwork = new MatchNetwork();
    }

    public MatchOperation ballOperation { get; private set; }
    public MatchResource matchResource { get; private set; }
    public MatchNetwork matchNetwork { get; private set; }
    public IAppPlayerInfo rival { get; private set; }
    public int rivalScore { get; private set; }
    // Lost matches in a row; two or more lower the matching score band.
    public int continuousLose { get; set; }

    public void SetRival(IAppPlayerInfo rival, int rivalScore)
    {
        this.rival = rival;
        this.rivalScore = rivalScore;
    }

    // A new game on the table: no input until BallOneMatch gives the turn.
    public void InitBallLogic()
    {
        ballOperation.Stop();
        ballOperation.DisableLocalPlayerHitBall();
        matchNetwork.Begin();
    }

    public void Clear()
    {
        ballOperation.Stop();
        matchResource.Clear();
    }

    /// <summary>
    /// Opens the matching panel and starts looking for an opponent in the table's lobby. The fee
    /// is taken when the match begins; a rematch offered after losing the beginner table is free.
    /// </summary>
    public void RequestMatch(BattleValueConfig battleConfig, int matchTime, bool tutorialLoseRematch = false)
    {
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        var panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.BattleMatchingPanel,
            new object[] { battleConfig, false, tutorialLoseRematch }) as BattleMatchingPanel;

        int score = PVPGlobal.localAppPlayer.score;
        var service = new BattleMatchingService(battleConfig.id, matchTime, score <= 0 ? 1200 : score);
        panel.RegisterMatchingService(service);
        service.Start();
    }

    // The first match after the tutorial, against the robot and free.
    public void TutorialRequestMatch(BattleValueConfig battleConfig)
    {
        SingleClass<FightMgr>.GetInstance().firstSingapore = true;
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.BattleMatchingPanel, new object[] { battleConfig, true, true });
    }
}
