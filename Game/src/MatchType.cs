using PVPSdk;

/// <summary>
/// What differs between the kinds of match BallOneMatch plays: online against a player, against
/// the AI, and offline for two players on one device, from the lobby (inside) or before login
/// (outside).
/// </summary>
public class MatchType
{
    private enum Kind
    {
        Normal,
        AI,
        OfflineInside,
        OfflineOutside
    }

    private Kind kind;

    private MatchType(Kind kind)
    {
        this.kind = kind;
    }

    public static MatchType Normal() { return new MatchType(Kind.Normal); }
    public static MatchType UseAI() { return new MatchType(Kind.AI); }
    public static MatchType OfflineInside() { return new MatchType(Kind.OfflineInside); }
    public static MatchType OfflineOutside() { return new MatchType(Kind.OfflineOutside); }

    public string matchTypeName { get { return kind.ToString(); } }
    public bool isOfflineMatch { get { return kind == Kind.OfflineInside || kind == Kind.OfflineOutside; } }
    public bool isOfflineOutsideMatch { get { return kind == Kind.OfflineOutside; } }
    public bool isAIMatch { get { return kind == Kind.AI; } }
    // The robot seems to leave the room after the match, so no rematch is offered.
    public bool realRivalLeaveRoom { get { return kind == Kind.AI; } }

    // Tables with guideLine 0 show no direction lines; offline practice always does.
    public bool isShowGuideLine
    {
        get
        {
            BattleValueConfig config = SingleClass<FightMgr>.GetInstance().battleConfig;
            return isOfflineMatch || config == null || config.guideLine != 0;
        }
    }

    public PortraitType rivalPortrait
    {
        get
        {
            IAppPlayerInfo rival = SingleClass<FightMgr>.GetInstance().ballLogic.rival;
            if (isOfflineMatch || rival == null)
            {
                return PortraitManager.CreateNewPortraitManager().usingPortrait;
            }
            return new UserCustomDataGetter(rival).portrait.usingPortrait;
        }
    }

    // In hundredths, 10 leaves the rack on the put-ball point.
    public int GetBallPositionOffset()
    {
        return 10;
    }

    public string GetRivalCountryCode()
    {
        IAppPlayerInfo rival = SingleClass<FightMgr>.GetInstance().ballLogic.rival;
        return isOfflineMatch || rival == null ? string.Empty : rival.countryCode;
    }

    public string GetPlayer1Name()
    {
        return isOfflineMatch ? "Player 1" : PVPGlobal.localAppPlayer.name;
    }

    public string GetPlayer2Name()
    {
        return isOfflineMatch ? "Player 2" : SingleClass<FightMgr>.GetInstance().ballLogic.rival.name;
    }

    public int GetSelfCueID()
    {
        return kind == Kind.OfflineOutside ? CueManager.DEFAULT_CUE_ID : FrontEndUserData.cueManager.usingCue;
    }

    // Offline, both players use the device owner's cue.
    public int GetRivalCueID()
    {
        if (isOfflineMatch)
        {
            return GetSelfCueID();
        }
        return new UserCustomDataGetter(SingleClass<FightMgr>.GetInstance().ballLogic.rival).cueManager.usingCue;
    }

    public int GetRivalScore()
    {
        return SingleClass<FightMgr>.GetInstance().ballLogic.rivalScore;
    }

    public void Begin()
    {
        if (kind == Kind.AI)
        {
            SingleClass<AiMgr>.GetInstance().aiCombo = 1;
        }
    }

    // A lost connection in an online match loses it.
    public void NetworkErrorKickOutRoom()
    {
        if (kind == Kind.Normal && SingleClass<BallOneMatch>.GetInstance().gameStart)
        {
            SingleClass<BallOneMatch>.GetInstance().GameSet(false);
        }
    }

    // Counts the robot's run of pots.
    public void OneHitEnd(OneHitResult oneHitResult)
    {
        if (kind == Kind.AI && !SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn &&
            oneHitResult.resultType == BallOneHit.ResultType.Continue)
        {
            SingleClass<AiMgr>.GetInstance().aiCombo++;
        }
    }

    // The rival's turn has begun: the robot plays it; an online rival's shot comes over the network.
    public void NextHit(bool isFoul)
    {
        if (kind == Kind.AI)
        {
            SingleClass<AiMgr>.GetInstance().TakeShot(isFoul);
        }
    }
}
