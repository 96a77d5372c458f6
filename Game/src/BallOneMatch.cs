/*
 * Runs one pool match between the local player and a rival, using two groups of seven balls plus
 * the black ball, with match-kind specifics delegated to a MatchType object. Begin resets the
 * per-match state and picks who breaks, then a one-frame-delayed coroutine starts the first hit.
 * After that, each shot's OneHitEnd call drives the flow: foul and combo counting, group
 * assignment, turn change, then either game over or the next hit. The ballInbag handler, fed by
 * MoveBall's pot event, records potted balls and moves a side onto the black once its seven are
 * down. GameSet ends the match, and the afterMatch coroutine grants experience, chips and rating
 * before showing settlement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PVPSdk;
using PVPSdk.PVP.Handler;
using UnityEngine;

public class BallOneMatch : SingleClass<BallOneMatch>
{
	public enum ExpAction
	{
		Base = 0,
		Combo = 1,
		HoleInOne = 2,
		OpponentFoul = 3,
		Breaic = 4,
		OpponentBall = 5
	}

	/// <summary>
	/// Number of consecutive fouls by one side that ends the match: the local player loses on the
	/// third, or wins on the rival's third.
	/// </summary>
	private const int FOUL_LOSE_TIME = 3;

	public int currMatch;

	public Action<List<int>> playerLeftBallChangeEvent;

	public Action<List<int>> rivalLeftBallChangeEvent;

	public Action<bool> gameSetEvent;

	public Action<int> nextHitEvent;

	public Action changePlayerEvent;

	public Action<string> promptMessageMiddleService;

	public Action<string, bool> promptMessageService;

	/// <summary>
	/// Cleared by SetPower as soon as any local shot uses less than the cue's full power; it is
	/// read for the MaxPowerWin quest on a win.
	/// </summary>
	private bool _allUseMaxPower = true;

	/// <summary>
	/// Hole of the last ball the local player potted on the break, compared against the next potted
	/// ball for the HoleInOne quest.
	/// </summary>
	private int _lastHoleIndex = -1;

	private BallOneHit.TargetBall selfTarget;

	private BallOneHit.HitType currHitType;

	/// <summary>
	/// IDs of potted balls from the 1–7 group, kept separately from the 9–15 group; duplicates are
	/// rejected in ballInbag.
	/// </summary>
	private List<int> inBagColorBall;

	private List<int> inBagFlowerBall;

	private OneHitResult lastHitResult;

	/// <summary>
	/// Per-match counters keyed by ExpAction, filled with zeros for every key by clearExpActionData
	/// in Begin, so OneHitEnd must not run before Begin or its indexer reads would throw.
	/// </summary>
	private Dictionary<ExpAction, int> expActionDic;

	/// <summary>
	/// Consecutive fouls by the local player; reset to zero by any clean local shot.
	/// </summary>
	private int iFoulTime;

	/// <summary>
	/// Starts at 1 for each turn, so a value of 3 means two shots in a row that kept the turn.
	/// </summary>
	private int currCombo;

	/// <summary>
	/// Set to 1 only while the local player has held the turn without losing it: 1 if the local
	/// player breaks, 0 if the rival does, and changePlayer moves 0 to 1 when the local player
	/// first gets the turn and 1 to 2 when they give it up.
	/// </summary>
	private int breaicTag;

	/// <summary>
	/// Value of round captured in Begin, so matchRound counts hits within this match; if round is
	/// 12 at Begin and five hits have started since, matchRound is 5.
	/// </summary>
	private int beginRound;

	private IBallGamePlayer localPlayer;

	private IBallGamePlayer rivalPlayer;

	private IBallGamePlayer actingPlayer;

	private MatchType matchTypeObject;

	private BattleValueConfig battleValueConfig;

	/// <summary>
	/// Set whenever a ball is potted during the rival's turn; reset in Begin.
	/// </summary>
	private bool _otherPlayerPotBallInHole;

	public bool isOfflineMatch => matchTypeObject.isOfflineMatch;

	public bool isShowGuideLine => matchTypeObject.isShowGuideLine;

	public int ballPositionOffset => matchTypeObject.GetBallPositionOffset();

	public PortraitType rivalPortrait => matchTypeObject.rivalPortrait;

	public bool isRealRivalLeaveRoom => matchTypeObject.realRivalLeaveRoom;

	public string rivalCountryCode => matchTypeObject.GetRivalCountryCode();

	public BallOneHit.TargetBall rivalTarget
	{
		get;
		private set;
	}

	public int round
	{
		get;
		private set;
	}

	/// <summary>
	/// round is only reset by ResetRoundTimes, so it keeps counting across matches; this subtracts
	/// the starting value.
	/// </summary>
	public int matchRound => round - beginRound;

	/// <summary>
	/// True only until the first nextHit, because currHitType is BreakBall only from Begin until
	/// then.
	/// </summary>
	public bool isFirstRound => currHitType == BallOneHit.HitType.BreakBall;

	public bool isAIMatch => matchTypeObject.isAIMatch;

	public bool isOfflineOutsideMatch => matchTypeObject.isOfflineOutsideMatch;

	public bool isLocalMatch => matchTypeObject.isAIMatch || matchTypeObject.isOfflineMatch;

	public int pottedBallNumber
	{
		get;
		private set;
	}

	/// <summary>
	/// currCombo starts at 1, so this holds from the third consecutive turn-keeping shot onward.
	/// </summary>
	public bool isHighCombo => currCombo > 3;

	public bool gameStart
	{
		get;
		private set;
	}

	public bool inMatch
	{
		get;
		private set;
	}

	/// <summary>
	/// Subscribes to MoveBall's pot event and the SDK's leave-room broadcast; Dispose removes both,
	/// and must be called before another instance is made or both handlers would run twice.
	/// </summary>
	public BallOneMatch()
	{
		inBagColorBall = new List<int>();
		inBagFlowerBall = new List<int>();
		expActionDic = new Dictionary<ExpAction, int>();
		selfTarget = BallOneHit.TargetBall.None;
		rivalTarget = BallOneHit.TargetBall.None;
		matchTypeObject = MatchType.OfflineOutside();
		localPlayer = new LocalBallGamePlayer();
		rivalPlayer = new RivalBallGamePlayer();
		MoveBall.ballInBagEvent += ballInbag;
		PVPSdk.PVPGlobal.handlerRegister.otherMemberLeaveRoomBroadcastHandler += otherMemberLeaveRoomBroadcast;
	}

	/// <summary>
	/// Compares a local shot's power against the cue's top power, a Lerp between the configured
	/// minimum and maximum by the cue's force percent. With CueMinPower 10, CueMaxPower 110 and
	/// force 50 the threshold is 60, so any shot below 60 clears _allUseMaxPower for the rest of
	/// the match. Rival shots are ignored.
	/// </summary>
	public void SetPower(float power)
	{
		if (isLocalPlayerTurn)
		{
			int selfCueID = GetSelfCueID();
			int maxPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMaxPower"));
			int minPower = int.Parse(RuntimeGameConfigs.instance.constant.GetConstantValue("CueMinPower"));
			CueConfig cueConfig = CueManager.GetCueConfig(selfCueID);
			float cuePower = Mathf.Lerp(minPower, maxPower, cueConfig.force * 0.01f);
			if (power < cuePower)
			{
				_allUseMaxPower = false;
			}
		}
	}

	public bool isLocalPlayerTurn => actingPlayer == localPlayer;

	public void SetNormalMatch()
	{
		matchTypeObject = MatchType.Normal();
	}

	public void SetOfflineOutsideMatch()
	{
		matchTypeObject = MatchType.OfflineOutside();
	}

	public void SetOfflineInsideMatch()
	{
		matchTypeObject = MatchType.OfflineInside();
	}

	public void SetAIMatch()
	{
		matchTypeObject = MatchType.UseAI();
	}

	public void Dispose()
	{
		MoveBall.ballInBagEvent -= ballInbag;
		PVPSdk.PVPGlobal.handlerRegister.otherMemberLeaveRoomBroadcastHandler -= otherMemberLeaveRoomBroadcast;
	}

	public void ResetRoundTimes()
	{
		round = 0;
	}

	/// <summary>
	/// Resets all per-match state, then chooses the breaker: the local player always breaks in AI
	/// and offline matches, and online only when the room's first random sequence entry is this
	/// player's ID. The ball logic and colliders are initialised before matchBegin runs on the next
	/// frame.
	/// </summary>
	public void Begin(BattleValueConfig battleValueConfig)
	{
		this.battleValueConfig = battleValueConfig;
		inBagColorBall.Clear();
		inBagFlowerBall.Clear();
		_otherPlayerPotBallInHole = false;
		clearExpActionData();
		currCombo = 1;
		iFoulTime = 0;
		lastHitResult = null;
		selfTarget = BallOneHit.TargetBall.None;
		rivalTarget = BallOneHit.TargetBall.None;
		beginRound = round;
		pottedBallNumber = 0;
		_allUseMaxPower = true;
		SingleClass<FightMgr>.GetInstance().ballLogic.InitBallLogic();
		SingleClass<ColliderMgr>.GetInstance().Initialize();
		currHitType = BallOneHit.HitType.BreakBall;
		if (isLocalMatch || PVPGlobal.room.randomSequence[0] == PVPGlobal.player.playerId)
		{
			actingPlayer = localPlayer;
			breaicTag = 1;
		}
		else
		{
			actingPlayer = rivalPlayer;
			breaicTag = 0;
		}
		CoroutineRunner.RunCoroutine(matchBegin());
	}

	/// <summary>
	/// Waits one frame before enabling input, starting the break hit with no target, and starting
	/// both players and the match type; the rival's side gets hitting disabled and the put-ball
	/// background hidden.
	/// </summary>
	private IEnumerator matchBegin()
	{
		yield return 0;
		if (!isLocalPlayerTurn)
		{
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.DisableLocalPlayerHitBall();
			SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.ShowPutBallBg(false);
		}
		gameStart = true;
		inMatch = true;
		SingleClass<BallOneHit>.GetInstance().Begin(currHitType, BallOneHit.TargetBall.None, battleValueConfig.roundTime);
		if (isLocalPlayerTurn)
		{
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.EnableLocalPlayerHitBall();
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.EnablePutWhiteBall();
		}
		localPlayer.Begin();
		rivalPlayer.Begin();
		matchTypeObject.Begin();
		GameSound.Stop(GameSoundType.BGM);
		vibrate();
		if (!SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial)
		{
			showTurnMsg(1221);
		}
	}

	public void NetworkErrorKickOutRoom()
	{
		matchTypeObject.NetworkErrorKickOutRoom();
	}

	public List<MoveBall> GetRivalTargetBalls()
	{
		return SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.GetTargetBallsInTable(rivalTarget);
	}

	/// <summary>
	/// Handles the end of every shot. For a rival shot the result is flipped first, so Win and Lose
	/// below are read from the local player's side, matching GameSet's isWin. Win and Lose end the
	/// match at once. Foul and NormalChange count fouls before changePlayer, so the count goes to
	/// the shooter. Continue keeps the turn and grows the combo. After that the first clean pot
	/// outside the break assigns the groups, three straight fouls by either side ends the match,
	/// and otherwise the next hit starts.
	/// </summary>
	public void OneHitEnd(OneHitResult oneHitResult)
	{
		lastHitResult = oneHitResult;
		if (!isLocalPlayerTurn)
		{
			oneHitResult.FlipWinLoseResultType();
		}
		// Keeps the largest number of balls potted by any single shot this match.
		if (expActionDic[ExpAction.HoleInOne] < oneHitResult.inHoleBallNumber)
		{
			expActionDic[ExpAction.HoleInOne] = oneHitResult.inHoleBallNumber;
		}
		switch (oneHitResult.resultType)
		{
		case BallOneHit.ResultType.Win:
			GameSet(isWin: true);
			if (isLocalPlayerTurn && SingleClass<FightMgr>.GetInstance().enableQuestManager)
			{
				if (isFirstRound)
				{
					SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.WinFirstTurn);
				}
				SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.TimeLimitWin, (int)oneHitResult.useTime);
				SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.WinOtherNotPotInHole);
				if (_allUseMaxPower)
				{
					SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.MaxPowerWin);
				}
			}
			return;
		case BallOneHit.ResultType.Lose:
			GameSet(isWin: false);
			return;
		case BallOneHit.ResultType.Foul:
			setFoulNum(oneHitResult);
			changePlayer();
			showTurnMsg(1224);
			break;
		case BallOneHit.ResultType.Continue:
			// Combos are counted for the local player, and for both players in an offline match.
			if (isLocalPlayerTurn || isOfflineMatch)
			{
				currCombo++;
				if (currCombo >= 3)
				{
					(SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel)?.ShowCombo(currCombo - 1);
				}
				if (isHighCombo)
				{
					GameSound.Play(GameSoundType.Applause);
				}
				if (SingleClass<FightMgr>.GetInstance().enableQuestManager)
				{
					SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.Combo);
				}
			}
			setFoulNum(oneHitResult);
			if (isLocalPlayerTurn)
			{
				showTurnMsg(1234);
			}
			else
			{
				showTurnMsg(1222);
			}
			break;
		case BallOneHit.ResultType.NormalChange:
			setFoulNum(oneHitResult);
			changePlayer();
			if (isLocalPlayerTurn)
			{
				showTurnMsg(1234);
			}
			else
			{
				showTurnMsg(1222);
			}
			break;
		default:
			break;
		}
		// Groups are assigned only once, from the first ball potted on a shot that is neither a
		// foul nor the break; firstInBagID above zero means something was potted.
		if (selfTarget == BallOneHit.TargetBall.None && oneHitResult.firstInBagID > 0 && oneHitResult.resultType != BallOneHit.ResultType.Foul && currHitType != BallOneHit.HitType.BreakBall)
		{
			setTarget(oneHitResult.firstInBagID);
			updateLeftBalls();
		}
		// iFoulTime is checked before the rival's count, so the local player's third foul decides
		// the match first.
		if (iFoulTime >= FOUL_LOSE_TIME)
		{
			ShowPrompt(RuntimeGameConfigs.instance.text.GetText(1238));
			GameSet(isWin: false);
		}
		else if (expActionDic[ExpAction.OpponentFoul] >= FOUL_LOSE_TIME)
		{
			GameSet(isWin: true);
		}
		else
		{
			// Hitting is disabled first; nextHit enables it again only when the next turn belongs
			// to the local player.
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.DisableLocalPlayerHitBall();
			nextHit();
			matchTypeObject.OneHitEnd(oneHitResult);
		}
	}

	/// <summary>
	/// Runs for each potted ball, possibly several times within one shot. It bumps the pot count,
	/// records the ball with the current hit, and handles first-round quests for the local player.
	/// Potting a ball already recorded throws. After the group lists change, changeTarget moves
	/// either side onto the black once its group is complete.
	/// </summary>
	private void ballInbag(int ballID, int holeIndex)
	{
		pottedBallNumber++;
		SingleClass<BallOneHit>.GetInstance().AddInBagList(ballID);
		if (!isLocalPlayerTurn)
		{
			_otherPlayerPotBallInHole = true;
		}
		else if (isFirstRound)
		{
			if (SingleClass<FightMgr>.GetInstance().enableQuestManager)
			{
				SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.FirstRoundGoal);
				if (MatchResource.IsBlackBall(ballID))
				{
					SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.BeginBlack);
				}
				// The quest counts when this ball drops into the same hole as the previous ball
				// recorded on the break.
				if (_lastHoleIndex == holeIndex)
				{
					SingleClass<FightMgr>.GetInstance().questManager.Increment(QuestType.HoleInOne);
				}
			}
			_lastHoleIndex = holeIndex;
		}
		// The black ball is in neither group, so it is not added to either list.
		if (MatchResource.IsFlowerBall(ballID))
		{
			if (inBagFlowerBall.Contains(ballID))
			{
				throw new Exception($"Ball {ballID} re-inbag!");
			}
			inBagFlowerBall.Add(ballID);
			updateLeftBalls();
		}
		else if (MatchResource.IsColorBall(ballID))
		{
			if (inBagColorBall.Contains(ballID))
			{
				throw new Exception($"Ball {ballID} re-inbag!");
			}
			inBagColorBall.Add(ballID);
			updateLeftBalls();
		}
		changeTarget();
	}

	public string GetCurrPlayerName()
	{
		if (isLocalPlayerTurn)
		{
			return matchTypeObject.GetPlayer1Name();
		}
		return matchTypeObject.GetPlayer2Name();
	}

	public void ShowPrompt(string text, bool autoHide = true)
	{
		this.promptMessageService?.Invoke(text, autoHide);
	}

	public void HidePrompt()
	{
		(SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel)?.pvpPanelPrompt.HidePrompt();
	}

	/// <summary>
	/// inMatch is cleared first, so a leave-room broadcast arriving afterwards does not call
	/// GameSet a second time.
	/// </summary>
	public void GameSet(bool isWin)
	{
		inMatch = false;
		SingleClass<FightMgr>.GetInstance().NoticeGameEnd();
		gameSetEvent?.Invoke(isWin);
		Debug.Log("Check point 2");
		CoroutineRunner.RunCoroutine(afterMatch(isWin));
	}

	public void Interrupt()
	{
		inMatch = false;
	}

	public void Clear()
	{
		SingleClass<FightMgr>.GetInstance().ballLogic.Clear();
		SingleClass<BallOneHit>.GetInstance().Clear();
		SingleClass<UIMgr>.GetInstance().ClearPreLoadPanel();
		gameStart = false;
		inMatch = false;
	}

	public void InitializeNormalMatch()
	{
		if (PVPGlobal.room == null)
		{
			throw new Exception("Initialize normal match fail, PVPGlobal.room is null.");
		}
		SetNormalMatch();
		SingleClass<FightMgr>.GetInstance().SetRivalInfo();
		GameAnalytics.instance.CustomEvent("MatchType", new Dictionary<string, object>
		{
			{
				"Type",
				matchTypeObject.matchTypeName
			}
		});
	}

	public void InitializeAIMatch()
	{
		SetAIMatch();
		SingleClass<AiMgr>.GetInstance().CreateAi();
		GameAnalytics.instance.CustomEvent("MatchType", new Dictionary<string, object>
		{
			{
				"Type",
				matchTypeObject.matchTypeName
			}
		});
	}

	public CueConfig GetCurrCueConfig()
	{
		if (isLocalPlayerTurn)
		{
			return CueManager.GetCueConfig(GetSelfCueID());
		}
		return CueManager.GetCueConfig(GetRivalCueID());
	}

	public int GetSelfCueID()
	{
		return matchTypeObject.GetSelfCueID();
	}

	public int GetRivalCueID()
	{
		return matchTypeObject.GetRivalCueID();
	}

	/// <summary>
	/// Checks only gameStart, so it can end a match whose inMatch flag is already cleared.
	/// </summary>
	public void PlayerWin()
	{
		if (gameStart)
		{
			GameSet(isWin: true);
		}
	}

	private void vibrate()
	{
		if (isLocalPlayerTurn && GameOptions.vibration)
		{
			Handheld.Vibrate();
		}
	}

	private void clearExpActionData()
	{
		expActionDic.Clear();
		ExpAction[] actions = (ExpAction[])Enum.GetValues(typeof(ExpAction));
		foreach (ExpAction key in actions)
		{
			expActionDic[key] = 0;
		}
	}

	/// <summary>
	/// Counts consecutive fouls for whoever is shooting: a foul increments that side's count and a
	/// clean shot resets it. The rival's count lives in expActionDic, so it also feeds the
	/// experience bonus.
	/// </summary>
	private void setFoulNum(OneHitResult oneHitResult)
	{
		if (oneHitResult.isFoul)
		{
			if (!isLocalPlayerTurn)
			{
				expActionDic[ExpAction.OpponentFoul]++;
			}
			else
			{
				iFoulTime++;
			}
		}
		else if (!isLocalPlayerTurn)
		{
			expActionDic[ExpAction.OpponentFoul] = 0;
		}
		else
		{
			iFoulTime = 0;
		}
	}

	/// <summary>
	/// The potted ball's group goes to the shooter and the other group to the opponent. For
	/// example, if the rival pots a ball from the 1–7 group, rivalTarget becomes ColorBall and
	/// selfTarget becomes FlowerBall. The middle prompt always tells the local player's group.
	/// </summary>
	private void setTarget(int ballID)
	{
		BallOneHit.TargetBall targetBall = ((!MatchResource.IsColorBall(ballID)) ? BallOneHit.TargetBall.FlowerBall : BallOneHit.TargetBall.ColorBall);
		BallOneHit.TargetBall otherTarget = ((targetBall != BallOneHit.TargetBall.ColorBall) ? BallOneHit.TargetBall.ColorBall : BallOneHit.TargetBall.FlowerBall);
		if (isLocalPlayerTurn)
		{
			selfTarget = targetBall;
			rivalTarget = otherTarget;
		}
		else
		{
			selfTarget = otherTarget;
			rivalTarget = targetBall;
		}
		TextConfigTable text = RuntimeGameConfigs.instance.text;
		int id = ((selfTarget != BallOneHit.TargetBall.ColorBall) ? 1226 : 1225);
		this.promptMessageMiddleService?.Invoke(text.GetText(id));
	}

	/// <summary>
	/// Sends each side the ball IDs it still has to pot. If balls 2 and 5 are down, the 1–7 list is
	/// 1, 3, 4, 6, 7. A side on the black gets only the black ID. Nothing is sent before groups are
	/// assigned.
	/// </summary>
	private void updateLeftBalls()
	{
		if (selfTarget == BallOneHit.TargetBall.None)
		{
			return;
		}
		List<int> colorBallsLeft = new List<int>();
		List<int> flowerBallsLeft = new List<int>();
		List<int> blackBallLeft = new List<int>();
		blackBallLeft.Add(MatchResource.BLACK_BALL_ID);
		for (int i = 1; i <= 7; i++)
		{
			if (!inBagColorBall.Contains(i))
			{
				colorBallsLeft.Add(i);
			}
		}
		for (int j = 9; j <= 15; j++)
		{
			if (!inBagFlowerBall.Contains(j))
			{
				flowerBallsLeft.Add(j);
			}
		}
		if (playerLeftBallChangeEvent != null)
		{
			switch (selfTarget)
			{
			case BallOneHit.TargetBall.ColorBall:
				playerLeftBallChangeEvent(colorBallsLeft);
				break;
			case BallOneHit.TargetBall.FlowerBall:
				playerLeftBallChangeEvent(flowerBallsLeft);
				break;
			case BallOneHit.TargetBall.BlackBall:
				playerLeftBallChangeEvent(blackBallLeft);
				break;
			}
		}
		if (rivalLeftBallChangeEvent != null)
		{
			switch (rivalTarget)
			{
			case BallOneHit.TargetBall.ColorBall:
				rivalLeftBallChangeEvent(colorBallsLeft);
				break;
			case BallOneHit.TargetBall.FlowerBall:
				rivalLeftBallChangeEvent(flowerBallsLeft);
				break;
			case BallOneHit.TargetBall.BlackBall:
				rivalLeftBallChangeEvent(blackBallLeft);
				break;
			}
		}
	}

	/// <summary>
	/// Picks the hit type from the shooter's potted count: 7 means the black is next, otherwise a
	/// normal hit. It then starts BallOneHit for the shooter's target and advances round. After a
	/// foul, ball-in-hand placement is enabled when iHitBall is set or the match is offline;
	/// otherwise the aim line is shown. The match type is told about rival turns.
	/// </summary>
	private void nextHit()
	{
		if (currHitType == BallOneHit.HitType.BreakBall)
		{
			currHitType = BallOneHit.HitType.NormalBall;
		}
		int currPlayerInBagCount = getCurrPlayerInBagCount();
		currHitType = ((currPlayerInBagCount != 7) ? BallOneHit.HitType.NormalBall : BallOneHit.HitType.BlackBall);
		BallOneHit.TargetBall targetType = (isLocalPlayerTurn ? selfTarget : rivalTarget);
		SingleClass<BallOneHit>.GetInstance().Begin(currHitType, targetType, battleValueConfig.roundTime);
		round++;
		if (isLocalPlayerTurn)
		{
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.EnableLocalPlayerHitBall();
		}
		if (nextHitEvent != null)
		{
			nextHitEvent(round);
		}
		if (lastHitResult != null && lastHitResult.isFoul && (SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.iHitBall || isOfflineMatch))
		{
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.EnablePutWhiteBall();
		}
		else
		{
			showSelfCue();
		}
		if (!isLocalPlayerTurn)
		{
			bool isFoul = lastHitResult != null && lastHitResult.isFoul;
			matchTypeObject.NextHit(isFoul);
		}
	}

	private void showTurnMsg(int textID)
	{
		TextConfigTable text = RuntimeGameConfigs.instance.text;
		this.promptMessageService?.Invoke(string.Format(text.GetText(textID), GetCurrPlayerName()), true);
	}

	/// <summary>
	/// Returns 7 for a side already on the black, so nextHit keeps choosing the BlackBall hit type
	/// for it.
	/// </summary>
	private int getCurrPlayerInBagCount()
	{
		BallOneHit.TargetBall targetBall = (isLocalPlayerTurn ? selfTarget : rivalTarget);
		if (targetBall == BallOneHit.TargetBall.BlackBall)
		{
			return 7;
		}
		List<int> inBagBalls = (targetBall == BallOneHit.TargetBall.ColorBall) ? inBagColorBall : inBagFlowerBall;
		return inBagBalls.Count;
	}

	/// <summary>
	/// Checked for both sides after every pot, so a side can switch to the black in the middle of a
	/// shot.
	/// </summary>
	private void changeTarget()
	{
		if ((selfTarget == BallOneHit.TargetBall.ColorBall && inBagColorBall.Count == 7) || (selfTarget == BallOneHit.TargetBall.FlowerBall && inBagFlowerBall.Count == 7))
		{
			selfTarget = BallOneHit.TargetBall.BlackBall;
		}
		if ((rivalTarget == BallOneHit.TargetBall.ColorBall && inBagColorBall.Count == 7) || (rivalTarget == BallOneHit.TargetBall.FlowerBall && inBagFlowerBall.Count == 7))
		{
			rivalTarget = BallOneHit.TargetBall.BlackBall;
		}
	}

	/// <summary>
	/// Before switching, the local turn's combo is folded into the match best, and online the
	/// lifetime maxCombo statistic is updated, stored minus one like the display. Both the local
	/// and AI combo are reset to 1 before actingPlayer flips. The breaicTag checks below read the
	/// new turn owner.
	/// </summary>
	private void changePlayer()
	{
		if (isLocalPlayerTurn)
		{
			if (expActionDic[ExpAction.Combo] < currCombo)
			{
				expActionDic[ExpAction.Combo] = currCombo;
			}
			if (!isOfflineMatch && GameStatistic.localStatistic.maxCombo < expActionDic[ExpAction.Combo] - 1)
			{
				GameStatistic.localStatistic.maxCombo = expActionDic[ExpAction.Combo] - 1;
			}
		}
		SingleClass<AiMgr>.GetInstance().aiCombo = 1;
		currCombo = 1;
		actingPlayer = (isLocalPlayerTurn ? rivalPlayer : localPlayer);
		if (breaicTag == 0 && isLocalPlayerTurn)
		{
			breaicTag = 1;
		}
		else if (breaicTag == 1 && !isLocalPlayerTurn)
		{
			breaicTag = 2;
		}
		changePlayerEvent?.Invoke();
		if (isLocalPlayerTurn)
		{
			GameSound.Play(GameSoundType.Ready);
		}
		vibrate();
	}

	private void showSelfCue()
	{
		if (isLocalPlayerTurn || isOfflineMatch)
		{
			SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.ShowSightLine(Vector3.zero, localPlayerOperation: true);
			if (SingleClass<FightMgr>.GetInstance().battleConfig.IsBeginnerTable())
			{
				AIBrain.AutoAimInBag();
			}
			else
			{
				AIBrain.AutoAimNonInBag();
			}
		}
	}

	/// <summary>
	/// Starts from the table's base experience and, only on a win, adds a fraction of it made from
	/// the summed bonus rates of the ExpAction table. For example, a base of 100 with rates summing
	/// to 0.3 gives 100 + 30 = 130; the cast truncates the bonus. Every action that adds a rate is
	/// also recorded in expAddDic for the settlement screen.
	/// </summary>
	private int calculateExp(bool isWin, Dictionary<ExpAction, int> expAddDic)
	{
		int totalExp = battleValueConfig.baseExp;
		expAddDic[ExpAction.Base] = totalExp;
		ExpConfigTable exp = RuntimeGameConfigs.instance.exp;
		float bonusRate = 0f;
		if (isWin && expActionDic.Count > 0)
		{
			float actionRate = 0f;
			// Needs breaicTag still 1 and the black no longer on the table.
			if (breaicTag == 1 && !SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList[MatchResource.BLACK_BALL_ID].isOnTable)
			{
				expAddDic[ExpAction.Breaic] = 1;
				bonusRate += exp.GetExpData(ExpAction.Breaic, 0);
				if (!isOfflineMatch)
				{
					GameStatistic.localStatistic.breaic++;
				}
			}
			actionRate = exp.GetExpData(ExpAction.Combo, expActionDic[ExpAction.Combo]);
			if (actionRate > 0f)
			{
				bonusRate += actionRate;
				expAddDic[ExpAction.Combo] = expActionDic[ExpAction.Combo];
			}
			actionRate = exp.GetHoleInOne(expActionDic[ExpAction.HoleInOne]);
			if (actionRate > 0f)
			{
				bonusRate += actionRate;
				expAddDic[ExpAction.HoleInOne] = expActionDic[ExpAction.HoleInOne];
			}
			actionRate = exp.GetRivalFoulData(expActionDic[ExpAction.OpponentFoul]);
			if (actionRate > 0f)
			{
				bonusRate += actionRate;
				expAddDic[ExpAction.OpponentFoul] = expActionDic[ExpAction.OpponentFoul];
			}
			actionRate = exp.GetRivalLeftBallData(getRivalLeftBalls());
			if (actionRate > 0f)
			{
				bonusRate += actionRate;
				expAddDic[ExpAction.OpponentBall] = getRivalLeftBalls();
			}
			totalExp += (int)(totalExp * bonusRate);
		}
		return totalExp;
	}

	/// <summary>
	/// Counts the rival's group balls still on the table: 0 when the rival is on the black, 7
	/// before groups are assigned. Group membership is decided by comparing each ball's ID with the
	/// black's ID, from index 1 of the ball list.
	/// </summary>
	private int getRivalLeftBalls()
	{
		if (rivalTarget == BallOneHit.TargetBall.BlackBall)
		{
			return 0;
		}
		if (rivalTarget == BallOneHit.TargetBall.None)
		{
			return 7;
		}
		int leftBalls = 0;
		MoveBall[] balls = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList;
		for (int i = 1; i < balls.Length; i++)
		{
			if ((rivalTarget == BallOneHit.TargetBall.ColorBall && balls[i].isOnTable && balls[i].ballID < MatchResource.BLACK_BALL_ID) || (rivalTarget == BallOneHit.TargetBall.FlowerBall && balls[i].isOnTable && balls[i].ballID > MatchResource.BLACK_BALL_ID))
			{
				leftBalls++;
			}
		}
		return leftBalls;
	}

	/// <summary>
	/// Elo rating update with factor 32 and scale 400; a score of zero or less is treated as 1200.
	/// Example: both at 1200 gives an exponent of 0 and an expected result of 0.5, so a win gives
	/// 1216 and a loss 1184.
	/// </summary>
	private void updatePlayerMatchingScore(bool isWin)
	{
		int rivalScore = matchTypeObject.GetRivalScore();
		int score = ((PVPGlobal.localAppPlayer.score <= 0) ? 1200 : PVPGlobal.localAppPlayer.score);
		float exponent = (rivalScore - score) / 400f;
		int newScore = score + (int)(32f * (((!isWin) ? 0f : 1f) - 1f / (1f + Mathf.Pow(10f, exponent))));
		PVPGlobal.localAppPlayer.OpUpdateAppUserInfo(0, -1, newScore, -1, -1, null, null, null, null);
		Debug.Log("score = " + newScore);
	}

	/// <summary>
	/// For online matches it applies experience (raised by the trophies' summed effectEXP percent),
	/// a possible level-up popup, chips (a prize on a win, a fee refund on a loss), the rating, and
	/// the loss streak, then waits two seconds. Offline matches skip all of this and keep the base
	/// profit and zero experience. Either way it clears the match and opens settlement, or first
	/// offers a rematch after a beginner-table loss when encouragement is available.
	/// </summary>
	private IEnumerator afterMatch(bool isWin)
	{
		Dictionary<ExpAction, int> expAddDic = new Dictionary<ExpAction, int>();
		int oldExp = 0;
		int addExp = 0;
		int addPrize = battleValueConfig.GetProfit();
		if (!isOfflineMatch)
		{
			int cupAddChip = 0;
			int cupAddExp = 0;
			int cupReturnChip = 0;
			oldExp = FrontEndUserData.exp;
			List<CupConfig> cups = FrontEndUserData.trophyManager.GetAllUnlockedTrophys();
			for (int i = 0; i < cups.Count; i++)
			{
				cupAddExp += cups[i].effectEXP;
				cupAddChip += cups[i].effectChip;
				cupReturnChip += cups[i].effectReturn;
			}
			int oldLevel = FrontEndUserData.level;
			addExp = calculateExp(isWin, expAddDic);
			// For example, 130 experience with trophies summing to 10 percent becomes 143.
			addExp = (int)((1f + 0.01f * cupAddExp) * addExp);
			FrontEndUserData.exp = oldExp + addExp;
			int newLevel = RuntimeGameConfigs.instance.levelExp.GetLevelByExp(FrontEndUserData.exp);
			if (oldLevel != newLevel)
			{
				NotifyPopper.Levelup(oldLevel, newLevel);
			}
			if (isWin)
			{
				addPrize = battleValueConfig.GetProfit(cupAddChip * 0.01f);
				GameCurrency.GetInstance().AddCurrency(new GameMoney(addPrize));
				LeaderboardSubmitter.WinOnce();
			}
			else if (cupReturnChip > 0)
			{
				// Refunds a percentage of the table fee; for example, a fee of 500 with 20 percent
				// gives 100 chips.
				int returnChip = (int)(battleValueConfig.fee * (0.01f * cupReturnChip));
				GameCurrency.GetInstance().AddCurrency(new GameMoney(returnChip));
			}
			updatePlayerMatchingScore(isWin);
			SingleClass<FightMgr>.GetInstance().ballLogic.continuousLose = (isWin ? 0 : (SingleClass<FightMgr>.GetInstance().ballLogic.continuousLose + 1));
			if (isAIMatch && SingleClass<AiMgr>.GetInstance().isTutorial)
			{
				GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object>
				{
					{
						"Battle",
						isWin ? "win" : "lose"
					}
				});
			}
			yield return new WaitForSeconds(2f);
		}
		SingleClass<FightMgr>.GetInstance().Clear();
		SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.DisableLocalPlayerHitBall();
		SingleClass<UIMgr>.GetInstance().ClearPanels();
		object[] settlementParam = new object[5]
		{
			isWin,
			expAddDic,
			addExp,
			addPrize,
			oldExp
		};
		if (!isWin && battleValueConfig.IsBeginnerTable() && FrontEndUserData.statusData.haveBeginnerEncourage)
		{
			EncourageConfirmationPanel.ShowConfirmMsg(tutorialLoseRematch, tutorialLoseNoRematch, settlementParam);
		}
		else
		{
			tutorialLoseNoRematch(settlementParam);
		}
		ConfirmPanel.ClosePanel();
		GameSound.Play(GameSoundType.BGM);
		GameSound.Stop(GameSoundType.Clock);
	}

	private void tutorialLoseRematch()
	{
		FrontEndUserData.statusData.UseBeginnerEncourage();
		SingleClass<FightMgr>.GetInstance().ballLogic.RequestMatch(RuntimeGameConfigs.instance.battleValue.GetFirstBattleValue(), 10, tutorialLoseRematch: true);
	}

	/// <summary>
	/// Receives the five-element array built in afterMatch: win flag, bonus dictionary, experience
	/// added, prize and previous experience.
	/// </summary>
	private void tutorialLoseNoRematch(object param)
	{
		object[] settlementParam = (object[])param;
		if (isOfflineMatch)
		{
			SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.OfflineSettlementPanel, settlementParam);
		}
		else
		{
			SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.SettlementPanel, settlementParam);
		}
	}

	/// <summary>
	/// A nonzero error code is only logged; otherwise, if a match is still running, the local
	/// player wins.
	/// </summary>
	private void otherMemberLeaveRoomBroadcast(int errorCode, ulong memberUid)
	{
		if (errorCode != 0)
		{
			Debug.Log($"Other member leave room broadcast called with errorCode {errorCode}");
		}
		else if (gameStart && inMatch)
		{
			this.promptMessageService?.Invoke("Rival leave room", true);
			GameSet(isWin: true);
		}
	}
}
