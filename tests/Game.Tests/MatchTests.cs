using System;
using System.IO;
using System.Linq;
using System.Reflection;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A match on the table as FightMgr starts it: real physics, the referee's judgement and
// BallOneMatch's turns.
public class MatchTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "match-tests-" + Guid.NewGuid().ToString("N"));

	public MatchTests(GameServerProcess server)
	{
		this.server = server;
		// A fresh FightMgr, its MatchNetwork heard by the SDK: an earlier test may have dropped its handlers or left others.
		PVPGlobal.handlerRegister = new PVPSdk.PVP.Handler.HandlerRegister();
		typeof(SingleClass<FightMgr>).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MatchScene.Build(dir);
	}

	public void Dispose()
	{
		SingleClass<FightMgr>.GetInstance().Clear();
		SingleClass<UIMgr>.GetInstance().ClearPanels();
		// Closes the connection, so no late broadcast of this match reaches the next test's.
		PVPGlobal.Init("test");
		EngineLoop.Reset();
		Directory.Delete(dir, true);
	}

	static BallOneMatch match { get { return SingleClass<BallOneMatch>.GetInstance(); } }
	static MoveBall[] balls { get { return SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList; } }

	static void beginPractice()
	{
		SingleClass<FightMgr>.GetInstance().BeginPracticeOffline();
		Assert.True(EngineLoop.RunUntil(() => match.gameStart, 30f));
	}

	// Strikes the cue ball towards aim and plays frames until the next turn begins or the game ends.
	static void shoot(float power, Vector3 aim)
	{
		int round = match.round;
		SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.HitBall(power, aim);
		Assert.True(EngineLoop.RunUntil(() => match.round != round || !match.inMatch, 120f));
	}

	[Fact]
	public void BreakShotSpreadsTheRackAndEveryBallEndsStillOnTheTableOrPocketed()
	{
		beginPractice();
		Vector2[] before = new Vector2[16];
		for (int i = 0; i < 16; i++) before[i] = balls[i].ballPlanePosition;

		shoot(100f, balls[1].transform.position);

		int moved = 0;
		Rect table = Rect.MinMaxRect(-2.25f, 0f, 6.75f, 4.5f);
		for (int i = 1; i < 16; i++)
		{
			if ((balls[i].ballPlanePosition - before[i]).magnitude > 0.1f) moved++;
			Assert.True(!balls[i].isOnTable || table.Contains(balls[i].ballPlanePosition), "ball " + i + " off the table");
		}
		Assert.True(moved >= 10, moved + " rack balls moved");
		Assert.Empty(EngineLoop.exceptions);
	}

	// Sets the balls out for one shot: the listed balls where given, every other object ball in a
	// row along the top cushion, out of the way.
	static void place(Vector2 white, params object[] ballAndPosition)
	{
		var res = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
		res.ChangeWhiteBallPosition(ColliderMgr.BallPlaneToWorld(white));
		int parked = 0;
		for (int id = 1; id < 16; id++)
		{
			if (!balls[id].isOnTable) continue;
			int at = Array.IndexOf(ballAndPosition, id);
			balls[id].SetLocalPos(at >= 0 ? (Vector2)ballAndPosition[at + 1] : new Vector2(-1.65f + 0.36f * parked++, 4.0f));
		}
	}

	// Ball 1 (or id) sits 1.7 in front of the cue ball on the line to the bottom-right pocket.
	static void setUpPot(int id)
	{
		place(new Vector2(4.136f, 2.614f), id, new Vector2(5.55f, 1.2f));
	}

	[Fact]
	public void PottingAnOwnBallKeepsTheTurnAndTheBlackBeforeTheGroupLoses()
	{
		beginPractice();
		bool? won = null;
		Action<bool> gameSet = w => won = w;
		match.gameSetEvent += gameSet;
		try
		{
			// The break: any ball dropped keeps the turn and the table stays open.
			setUpPot(1);
			shoot(40f, balls[1].transform.position);
			Assert.False(balls[1].isOnTable);
			Assert.True(match.isLocalPlayerTurn);
			Assert.Equal(BallOneHit.TargetBall.None, match.rivalTarget);

			// On the open table a stripe dropped makes stripes the shooter's group.
			setUpPot(9);
			shoot(40f, balls[9].transform.position);
			Assert.False(balls[9].isOnTable);
			Assert.True(match.isLocalPlayerTurn);
			Assert.Equal(BallOneHit.TargetBall.ColorBall, match.rivalTarget);

			// The black dropped while stripes are left loses the game.
			setUpPot(8);
			shoot(40f, balls[8].transform.position);
			Assert.False(won.Value);
			Assert.False(match.inMatch);
		}
		finally
		{
			match.gameSetEvent -= gameSet;
		}
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void ACueBallDroppedIsAFoulThatGivesTheOtherPlayerBallInHand()
	{
		beginPractice();
		// Straight into the bottom-right pocket, touching nothing.
		place(new Vector2(5.55f, 1.2f));
		shoot(30f, ColliderMgr.BallPlaneToWorld(new Vector2(6.55f, 0.2f)));

		Assert.False(match.isLocalPlayerTurn);
		var operation = SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation;
		Assert.True(operation.putWhiteBallOperation.processing);
		Assert.True(balls[0].isOnTable);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void TheRobotTakesItsTurnWithALegalShot()
	{
		server.LogInGuest();

		// As the matching panel falls back to the robot.
		match.SetAIMatch();
		SingleClass<AiMgr>.GetInstance().CreateAi();
		SingleClass<FightMgr>.GetInstance().BeginFight(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), false, true);
		Assert.True(EngineLoop.RunUntil(() => match.gameStart, 30f));

		// The player's break misses the rack: a foul, and the robot plays with the ball in hand, on its own clock.
		shoot(8f, ColliderMgr.BallPlaneToWorld(new Vector2(-1.75f, 2.25f)));
		Assert.False(match.isLocalPlayerTurn);
		Transform top = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel).panel.FindChild("Top");
		Assert.True(EngineLoop.RunUntil(() => top.FindChild("Player2/Portrait/Image_Time").localScale.x < 1f, 30f));
		Assert.Equal(1f, top.FindChild("Player1/Portrait/Image_Time").localScale.x);
		OneHitResult robotShot = null;
		Action<OneHitResult> hitEnd = r => robotShot = r;
		SingleClass<BallOneHit>.GetInstance().oneHitEndWithResultEvent += hitEnd;
		try
		{
			Assert.True(EngineLoop.RunUntil(() => robotShot != null, 30f));
		}
		finally
		{
			SingleClass<BallOneHit>.GetInstance().oneHitEndWithResultEvent -= hitEnd;
		}
		Assert.NotEqual(BallOneHit.ResultType.Foul, robotShot.resultType);
		Assert.Empty(EngineLoop.exceptions);
	}

	// The first match after launch, no turn played yet: the breaker is known as the HUD shows, which announces the break to them.
	[Fact]
	public void TheBreakersHudAnnouncesTheBreak()
	{
		server.LogInGuest();
		typeof(BallOneMatch).GetField("actingPlayer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(match, null);
		match.SetAIMatch();
		SingleClass<AiMgr>.GetInstance().CreateAi();
		SingleClass<FightMgr>.GetInstance().BeginFight(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), false, true);
		Transform hud = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel).panel;
		Assert.Equal("Break!", hud.FindChild("Prompt-Middle(Clone)").GetComponent<PvpPanelMiddlePrompt>().promptText.text);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void AMatchsExpCountsOnceTowardsTheLevelAndItsGold()
	{
		server.LogInGuest();
		match.SetAIMatch();
		SingleClass<AiMgr>.GetInstance().CreateAi();
		// The second table: a loss on the beginners' one offers the encouragement first.
		BattleValueConfig table = RuntimeGameConfigs.instance.battleValue.configs[1];
		SingleClass<FightMgr>.GetInstance().BeginFight(table, false, true);
		Assert.True(EngineLoop.RunUntil(() => match.gameStart, 30f));

		// One base exp short of the level's end: the lost match's exp reaches 99, still level 1, and no gold is paid.
		FrontEndUserData.exp = 99 - table.baseExp;
		int gold = GameCurrency.GetInstance().gold;
		setUpPot(1);
		shoot(40f, balls[1].transform.position);
		setUpPot(8);
		int chip = GameCurrency.GetInstance().chip;
		shoot(40f, balls[8].transform.position);
		// The rival leaves the room while the settled game waits for its settlement: no second settlement, no win.
		Assert.False(match.inMatch);
		typeof(BallOneMatch).GetMethod("otherMemberLeaveRoomBroadcast", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(match, new object[] { 0, 1UL });
		Assert.True(EngineLoop.RunUntil(() => FrontEndUserData.exp == 99, 30f));
		Assert.True(EngineLoop.RunUntil(() => SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.SettlementPanel), 30f));
		Assert.Equal(99, FrontEndUserData.exp);
		Assert.Equal(chip, GameCurrency.GetInstance().chip);
		Assert.Equal(1, FrontEndUserData.level);
		Assert.Equal(gold, GameCurrency.GetInstance().gold);
		Assert.Empty(EngineLoop.exceptions);
	}

	// The lobby as the start's prefab holds it: the city cards hidden until the Animator's Battle bool shows them, so
	// an unlocked trophy's card counts down once the panel is registered.
	[Fact]
	public void TheLobbysCityCardsWakeOnTheBattleButtonAfterThePanelIsRegistered()
	{
		server.LogInGuest();
		Transform lobby = ((GameObject)UIPrefabReference.instance.GetPrefab("MainPanel")).transform;
		// Each card draws its prize with blank digit sprites.
		GameObject digit = new GameObject("Digit");
		digit.AddComponent<Image>();
		digit.AddComponent<SpriteChanger>().sprites = Enumerable.Range(0, 10).Select(i => Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
		foreach (BattleValueConfig table in RuntimeGameConfigs.instance.battleValue.configs)
		{
			BattleEntrance card = lobby.FindChild("Center-Battle/CityScrollView/Grid/City" + table.id + "/Content").gameObject.AddComponent<BattleEntrance>();
			card.trophyType = (TrophyType)Enum.Parse(typeof(TrophyType), table.name, true);
			UnityEngine.Object.Destroy(card.prize.numberPrefab);
			card.prize.numberPrefab = digit;
		}
		lobby.FindChild("Center-Battle").gameObject.SetActive(false);
		lobby.GetComponent<Animator>().AddActiveCurve("Battle", "Center-Battle");
		new GameObject("SDKIntergration").AddComponent<SDKIntergration>();
		FrontEndUserData.guide = true;
		FrontEndUserData.trophyManager.unlock(TrophyType.LONDON, false);
		EngineLoop.Frame();

		MainPanel panel = (MainPanel)SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);
		EngineLoop.Frame();
		GameObject cards = panel.panel.FindChild("Center-Battle").gameObject;
		Assert.False(cards.activeSelf);
		panel.ClickBattleBtn();
		Assert.True(cards.activeSelf);
		Text left = cards.GetComponentsInChildren<BattleEntrance>(false).Single(c => c.trophyType == TrophyType.LONDON).trophyLeftTimeText;
		Assert.True(EngineLoop.RunUntil(() => left.text.StartsWith("2d 23h"), 5f), left.text);
		cards.SetActive(false);
		left.text = "";
		EngineLoop.RunUntil(() => false, 1.5f);
		Assert.Equal("", left.text);
		cards.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => left.text.StartsWith("2d 23h"), 5f), left.text);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void TwoPlayersMatchedThroughTheServerSeeTheSameShot()
	{
		server.LogInGuest();
		using (MatchClientProcess other = new MatchClientProcess(server.httpUri))
		{
			Assert.Equal("requested", other.Next(120f));
			GameCurrency.GetInstance().AddCurrency(new GameMoney(1000));
			SingleClass<FightMgr>.GetInstance().ballLogic.RequestMatch(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), 10);
			Assert.True(EngineLoop.RunUntil(() => match.gameStart, 60f));
			Assert.True(EngineLoop.RunUntil(() => other.Ask("state").StartsWith("True"), 60f));

			// Whoever breaks: the other device's turn runs out on its own clock and the ball in hand comes here.
			Assert.True(EngineLoop.RunUntil(() => match.isLocalPlayerTurn, 120f));
			int cueID = match.GetSelfCueID();
			Vector3 aim = balls[1].transform.position;
			SingleClass<BallOneHit>.GetInstance().PreHitBall(60f, cueID, aim);
			shoot(60f, aim);

			string here = string.Join(" ", Array.ConvertAll(balls, b => b.isOnTable ? b.ballPlanePosition.x.ToString("R") + "," + b.ballPlanePosition.y.ToString("R") : "in"));
			string there = null;
			Assert.True(EngineLoop.RunUntil(() => (there = other.Ask("balls")) == here, 60f), here + " | " + there);

			// The other device's connection drops: the server tells this member of the room who is gone.
			ulong rival = SingleClass<FightMgr>.GetInstance().ballLogic.rival.playerId, lost = 0;
			PVPSdk.PVP.Handler.OtherConnectionLosedBroadcastHandler heard = (error, id) => lost = id;
			PVPGlobal.handlerRegister.otherConnectionLosedBroadcastHandler += heard;
			other.Dispose();
			Assert.True(EngineLoop.RunUntil(() => lost != 0, 30f));
			Assert.Equal(rival, lost);
		}
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void TheTutorialShotPotsBallOneAndEndsTheTutorial()
	{
		server.LogInGuest();
		SingleClass<FightMgr>.GetInstance().BeginToturialFight();
		Assert.True(EngineLoop.RunUntil(() => match.gameStart, 30f));
		Assert.Equal(2, balls.Length);

		// The tutorial turns the aim to this point before the power step.
		shoot(60f, ToturialPanel.clickBallPos);

		Assert.False(balls[1].isOnTable);
		PvPPanel hud = (PvPPanel)SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel);
		Assert.True(hud.pvpToturial.toturialPanel.isEnd);
	}

	[Fact]
	public void ASkippedTutorialPaysItsFiveHundredChipsOnce()
	{
		server.LogInGuest();
		FrontEndUserData.ReinitializeData();
		SingleClass<FightMgr>.GetInstance().BeginToturialFight();
		Assert.True(EngineLoop.RunUntil(() => match.gameStart, 30f));
		ToturialPanel tutorial = ((PvPPanel)SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel)).pvpToturial.toturialPanel;
		int chip = GameCurrency.GetInstance().chip;

		// Skip, confirmed; then the confirmation that follows the reward pop-ups starts the first match.
		tutorial.ClickSkip();
		SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.ConfirmationPanel).panel.FindChild("Window/BottomL").GetComponent<Button>().onClick.Invoke();
		tutorial.ToturialMatch(null);
		Assert.Equal(chip + 500, GameCurrency.GetInstance().chip);
		Assert.True(FrontEndUserData.guide);
	}
}
