using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The referee of one shot: runs the shot timer, records what the cue ball touched and what
/// dropped, and when the balls stop judges the shot for BallOneMatch. Results are from the view of
/// the player who shot.
/// </summary>
public class BallOneHit : SingleClass<BallOneHit>
{
    public enum TargetBall
    {
        None,
        ColorBall,
        FlowerBall,
        BlackBall
    }

    public enum HitType
    {
        BreakBall,
        NormalBall,
        BlackBall
    }

    public enum ResultType
    {
        Win,
        Lose,
        Foul,
        Continue,
        NormalChange
    }

    // Seconds left on the shooter's clock when the warning sound starts.
    private const float CLOCK_WARNING_TIME = 5f;

    public event Action hitBallEvent;
    public event Action oneHitBeginEvent;
    public event Action<bool> oneHitEndEvent;
    // isSelf (1 local player, 0 rival), elapsed part of the shot time.
    public event Action<int, float> hitBallTimerChange;
    public event Action<OneHitResult> oneHitEndWithResultEvent;

    private HitType hitType;
    private TargetBall targetBall;
    private float roundTime;
    private float timer;
    private bool timing;
    private bool clockPlayed;
    private bool shotRunning;
    private List<int> inBagList = new List<int>();
    // Written on the physics thread, read after the simulation ends.
    private int firstTouchBallID = -1;
    private bool edgeTouchedAfterContact;

    public BallOneHit()
    {
        SingleClass<ColliderMgr>.GetInstance().simulationEndEvent += simulationEnd;
    }

    public int cueID { get; private set; }
    public Vector2 englishPos { get; private set; }
    public int callHoleID { get; set; }
    public bool canAssignHole { get; private set; }
    public bool oneHitTimeOut { get; private set; }
    // Between the cue striking and the judgement.
    public bool hitting { get { return shotRunning; } }

    public void Begin(HitType hitType, TargetBall targetBall, float roundTime)
    {
        var match = SingleClass<BallOneMatch>.GetInstance();
        this.hitType = hitType;
        this.targetBall = targetBall;
        this.roundTime = roundTime;
        timer = 0f;
        // The tutorial is never timed.
        timing = !SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial;
        clockPlayed = false;
        shotRunning = false;
        oneHitTimeOut = false;
        inBagList.Clear();
        callHoleID = -1;
        englishPos = Vector2.zero;
        cueID = match.isLocalPlayerTurn ? match.GetSelfCueID() : match.GetRivalCueID();
        // The black's pocket is called by whoever shoots on this device.
        canAssignHole = hitType == HitType.BlackBall && (match.isLocalPlayerTurn || match.isOfflineMatch);

        if (oneHitBeginEvent != null)
        {
            oneHitBeginEvent();
        }
    }

    public void Update()
    {
        if (!timing)
        {
            return;
        }

        var match = SingleClass<BallOneMatch>.GetInstance();
        timer += Time.deltaTime;
        if (hitBallTimerChange != null)
        {
            hitBallTimerChange(match.isLocalPlayerTurn ? 1 : 0, Mathf.Clamp01(timer / roundTime));
        }

        if (!clockPlayed && match.isLocalPlayerTurn && roundTime - timer <= CLOCK_WARNING_TIME)
        {
            clockPlayed = true;
            GameSound.Play(GameSoundType.Clock);
        }

        // An online rival's clock is run out by the rival's own device.
        if (timer >= roundTime && (match.isLocalPlayerTurn || match.isLocalMatch))
        {
            TimeOut();
        }
    }

    // The shooter ran out of time: a foul without a shot.
    public void TimeOut()
    {
        if (!timing)
        {
            return;
        }
        timing = false;
        oneHitTimeOut = true;
        GameSound.Stop(GameSoundType.Clock);
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.Stop();
        if (SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn)
        {
            SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendTimeOutMessage();
        }
        if (oneHitEndEvent != null)
        {
            oneHitEndEvent(true);
        }
        endWithResult(new OneHitResult(ResultType.Foul, timer, 0));
    }

    // The cue is released: the clock stops and the shot goes to the rival's device.
    public void PreHitBall(float power, int cueID, Vector3 sightPos)
    {
        timing = false;
        GameSound.Stop(GameSoundType.Clock);
        this.cueID = cueID;
        SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendHitBallMessage(power, sightPos);
    }

    public void BeginCalcOnePot()
    {
        inBagList.Clear();
        firstTouchBallID = -1;
        edgeTouchedAfterContact = false;
        shotRunning = true;
    }

    public void AfterBallHit()
    {
        timing = false;
        if (hitBallEvent != null)
        {
            hitBallEvent();
        }
    }

    public void AddInBagList(int ballID)
    {
        inBagList.Add(ballID);
    }

    public void ChangeEnglishPosition(Vector2 englishPos)
    {
        this.englishPos = englishPos;
    }

    public void Clear()
    {
        timing = false;
        shotRunning = false;
        oneHitTimeOut = false;
        inBagList.Clear();
        GameSound.Stop(GameSoundType.Clock);
    }

    public List<Vector3> GetTargetBallsPos()
    {
        var positions = new List<Vector3>();
        foreach (var ball in SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.GetTargetBallsInTable(targetBall))
        {
            if (ball.isOnTable)
            {
                positions.Add(ball.transform.position);
            }
        }
        return positions;
    }

    // Whether the cue ball may touch this ball first.
    public bool CheckTargetLegal(int ballID)
    {
        if (MatchResource.IsWhiteBall(ballID))
        {
            return false;
        }
        switch (targetBall)
        {
            case TargetBall.ColorBall:
                return MatchResource.IsColorBall(ballID);
            case TargetBall.FlowerBall:
                return MatchResource.IsFlowerBall(ballID);
            case TargetBall.BlackBall:
                return MatchResource.IsBlackBall(ballID);
            default:
                return !MatchResource.IsBlackBall(ballID);
        }
    }

    // Called on the physics thread for both balls of every contact.
    public void BallTouch(int ballID, int otherBallID)
    {
        if (firstTouchBallID == -1 && MatchResource.IsWhiteBall(ballID))
        {
            firstTouchBallID = otherBallID;
        }
    }

    // Called on the physics thread for every cushion contact.
    public void EdgeTouch(int ballID)
    {
        if (firstTouchBallID != -1)
        {
            edgeTouchedAfterContact = true;
        }
    }

    /**************************  Private  **************************/

    private void simulationEnd()
    {
        if (!hitting)
        {
            return;
        }
        shotRunning = false;
        var result = judge();
        if (oneHitEndEvent != null)
        {
            oneHitEndEvent(false);
        }
        endWithResult(result);
    }

    private void endWithResult(OneHitResult result)
    {
        SingleClass<BallOneMatch>.GetInstance().OneHitEnd(result);
        if (oneHitEndWithResultEvent != null)
        {
            oneHitEndWithResultEvent(result);
        }
    }

    /// <summary>
    /// 8-ball rules. The black dropping wins on the break or as the last, called ball of a clean
    /// shot, and loses otherwise. A foul is a scratch, no contact, a first contact with a ball that
    /// is not the target, or (after the break) nothing dropped and no cushion after contact.
    /// Dropping one of the shooter's balls keeps the turn.
    /// </summary>
    private OneHitResult judge()
    {
        bool whiteIn = inBagList.Contains(MatchResource.WHITE_BALL_ID);
        bool blackIn = inBagList.Contains(MatchResource.BLACK_BALL_ID);
        int inHoleNumber = 0;
        int firstInBagID = -1;
        bool targetIn = false;
        foreach (int ballID in inBagList)
        {
            if (MatchResource.IsWhiteBall(ballID))
            {
                continue;
            }
            inHoleNumber++;
            if (MatchResource.IsBlackBall(ballID))
            {
                continue;
            }
            if (firstInBagID == -1)
            {
                firstInBagID = ballID;
            }
            if (CheckTargetLegal(ballID))
            {
                targetIn = true;
            }
        }

        bool foul = whiteIn || firstTouchBallID == -1 || !CheckTargetLegal(firstTouchBallID) ||
            (hitType != HitType.BreakBall && inHoleNumber == 0 && !edgeTouchedAfterContact);

        ResultType resultType;
        if (blackIn)
        {
            bool win;
            if (hitType == HitType.BreakBall)
            {
                win = !whiteIn;
            }
            else
            {
                int blackHole = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList[MatchResource.BLACK_BALL_ID].inHoleID;
                win = hitType == HitType.BlackBall && !foul && (callHoleID < 0 || callHoleID == blackHole);
            }
            resultType = win ? ResultType.Win : ResultType.Lose;
        }
        else if (foul)
        {
            resultType = ResultType.Foul;
        }
        else if (targetIn)
        {
            resultType = ResultType.Continue;
        }
        else
        {
            resultType = ResultType.NormalChange;
        }

        return new OneHitResult(resultType, timer, inHoleNumber, firstInBagID);
    }
}
