/*
 * Holds the local player's profile in one lazily created instance and exposes it through static
 * properties. initializeData loads manager objects and plain values from
 * UserCustomDataGetter.LocalUser() into fields, which the getters then return. Each plain-value
 * setter updates its field and then writes the same value through dataSetter inside a
 * BeginSet/EndSet pair. Chip and gold are not cached here; they are read from and changed through
 * GameCurrency. ReinitializeData reloads every field in place, disposing the previous GameCurrency
 * and FriendSystem and building a new setter.
 */
using System;
using PVPSdk;
using UnityEngine;

public class FrontEndUserData
{
    /// <summary>
    /// Created on the first access to any static member through the instance property and never set
    /// back to null; ReinitializeData refreshes its fields rather than replacing it.
    /// </summary>
    private static FrontEndUserData _instance;

    private CueManager _cueManager;
    private GameCurrency _gameCurrency;
    private FriendSystem _friendSystem;
    private PortraitManager _portraitManager;
    private SocialManager _socialManager;
    private RateMeData _rateMeData;
    private TrophyManager _trophyManager;
    private AchievementManager _achievementManager;
    private PlayerStatusData _statusData;
    private QuestManager _questManager;

    private int _exp;
    private int _level;
    private bool _guide;
    private bool _pvpGuide;
    private long _lastFreeSpinTime;
    private bool _hasBuyFreeChipAdvertise;
    private int _piggybankTime;
    private FreeChip _freeChip;
    private ChatDataManager _chatData;
    private bool _chargedPlayer;
    private DateTime _lastLoginTime;
    private GameStatistic _statistic;
    private ShareReward _shareReward;
    private bool _ownFacebookReward;
    private DateTime _lastFacebookRewardTime;
    private LoginVersionLog _loginVersionLog;

    /// <summary>
    /// The write path for the scalar properties below; a new one is built at the end of every
    /// initializeData call, bound to whatever PVPGlobal.localAppPlayer is at that moment.
    /// </summary>
    private UserCustomDataSetter dataSetter;

    /// <summary>
    /// Private, so the instance property is the only place an object is made; construction loads
    /// all data at once.
    /// </summary>
    private FrontEndUserData()
    {
       initializeData();
    }


    public static CueManager cueManager
    {
        get { return instance._cueManager; }
    }

    public static GameCurrency gameCurrency
    {
        get { return instance._gameCurrency; }
    }

    public static FriendSystem friendSystem
    {
        get { return instance._friendSystem; }
    }

    public static PortraitManager portraitManager
    {
        get { return instance._portraitManager; }
    }

    public static SocialManager socialManager
    {
        get { return instance._socialManager; }
    }

    public static RateMeData rateMeData
    {
        get { return instance._rateMeData; }
    }

    public static TrophyManager trophyManager
    {
        get { return instance._trophyManager; }
    }

    public static AchievementManager achievementManager
    {
        get { return instance._achievementManager; }
    }

    public static PlayerStatusData statusData
    {
        get { return instance._statusData; }
    }

    public static FreeChip freeChip
    {
        get { return instance._freeChip; }
    }

    public static ChatDataManager chatData
    {
        get { return instance._chatData; }
    }

    public static GameStatistic statistic
    {
        get { return instance._statistic; }
    }

    public static ShareReward shareReward
    {
        get { return instance._shareReward; }
    }

    public static LoginVersionLog loginVersionLog
    {
        get { return instance._loginVersionLog; }
    }

    public static DateTime lastLoginTime
    {
        // The setter keeps the cached field and the saved value equal: field first, then one
        // BeginSet/EndSet round for this value alone. The scalar setters below follow the same
        // pattern, so setting two properties makes two separate rounds.
        get { return instance._lastLoginTime; }
        set
        {
            instance._lastLoginTime = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.lastLoginTime = value;
            instance.dataSetter.EndSet();
        }
    }

    public static DateTime lastFacebookRewardTime
    {
        get { return instance._lastFacebookRewardTime; }
        set
        {
            instance._lastFacebookRewardTime = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.lastFacebookRewardTime = value;
            instance.dataSetter.EndSet();
        }
    }

    /// <summary>
    /// The balance is GameCurrency's: reads and writes go through it, so there is one copy.
    /// </summary>
    public static int chip
    {
        get { return instance._gameCurrency.chip; }
        // Turns the absolute value into a delta for AddCurrency. With chip at 500, setting 800
        // calls AddCurrency(300, 0) and setting 200 calls AddCurrency(-300, 0); gold receives 0
        // and does not change.
        set { instance._gameCurrency.AddCurrency(value - instance._gameCurrency.chip, 0); }
    }

    public static int gold
    {
        get { return instance._gameCurrency.gold; }
        // Same delta approach with the amount in the second argument: gold 40 set to 25 calls
        // AddCurrency(0, -15).
        set { instance._gameCurrency.AddCurrency(0, value - instance._gameCurrency.gold); }
    }

    public static int exp
    {
        get { return instance._exp; }
        set
        {
            instance._exp = value;
            // Goes through the level setter, so one exp assignment saves level first and then exp
            // in two rounds. Setting level directly does not change exp, so only this path keeps
            // the two consistent with the level table.
            level = RuntimeGameConfigs.instance.levelExp.GetLevelByExp(value);
            instance.dataSetter.BeginSet();
            instance.dataSetter.exp = value;
            instance.dataSetter.EndSet();
        }
    }

    public static int level
    {
        get { return instance._level; }
        set
        {
            instance._level = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.level = value;
            instance.dataSetter.EndSet();
        }
    }

    public static bool guide
    {
        get { return instance._guide; }
        set
        {
            instance._guide = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.guide = value;
            instance.dataSetter.EndSet();
        }
    }

    public static bool pvpGuide
    {
        get { return instance._pvpGuide; }
        set
        {
            instance._pvpGuide = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.pvpGuide = value;
            instance.dataSetter.EndSet();
        }
    }

    public static long lastFreeSpinTime
    {
        get { return instance._lastFreeSpinTime; }
        set
        {
            instance._lastFreeSpinTime = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.lastFreeSpinTime = value;
            instance.dataSetter.EndSet();
        }
    }

    public static bool hasBuyFreeChipAdvertise
    {
        get { return instance._hasBuyFreeChipAdvertise; }
        set
        {
            instance._hasBuyFreeChipAdvertise = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.hasBuyFreeChipAdvertise = value;
            instance.dataSetter.EndSet();
        }
    }

    public static int piggybankTime
    {
        get { return instance._piggybankTime; }
        set
        {
            instance._piggybankTime = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.piggybankTime = value;
            instance.dataSetter.EndSet();
        }
    }

    public static bool chargedPlayer
    {
        get { return instance._chargedPlayer; }
        set
        {
            instance._chargedPlayer = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.chargedPlayer = value;
            instance.dataSetter.EndSet();
        }
    }

    public static bool ownFacebookReward
    {
        get { return instance._ownFacebookReward; }
        set
        {
            instance._ownFacebookReward = value;
            instance.dataSetter.BeginSet();
            instance.dataSetter.ownFacebookReward = value;
            instance.dataSetter.EndSet();
        }
    }


    private static FrontEndUserData instance
    {
        get
        {
            // No locking; the first static access of any kind, including a getter, triggers the
            // full load from local user data.
            if (_instance == null)
            {
                _instance = new FrontEndUserData();
            }
            return _instance;
        }
    }

    public static QuestManager questManager
    {
        get { return instance._questManager; }
    }


    public static void ReinitializeData()
    {
        // If no instance exists yet, the instance getter constructs one, which already runs
        // initializeData, so a first call here loads the data twice.
        instance.initializeData();
    }

    void initializeData()
    {
        // Most fields take objects straight from this getter; only GameCurrency, FriendSystem and
        // SocialManager are built here.
        UserCustomDataGetter userDataGetter = UserCustomDataGetter.LocalUser();
        _cueManager = userDataGetter.cueManager;
        _portraitManager = userDataGetter.portrait;
        // Created fresh rather than read from the saved data, so it keeps no state across
        // ReinitializeData. The one it replaces stops listening to the backend.
        if (_gameCurrency != null)
        {
            _gameCurrency.Dispose();
        }
        _gameCurrency = new GameCurrency();
        if (_friendSystem != null)
        {
            _friendSystem.Dispose();
        }
        _friendSystem = new FriendSystem();
        // Built fresh around the loaded social data on every call; unlike GameCurrency and
        // FriendSystem, the previous one is not disposed.
        _socialManager = new SocialManager(userDataGetter.socialData);
        _rateMeData = userDataGetter.rateMeData;
        _trophyManager = userDataGetter.trophy;
        _achievementManager = userDataGetter.achievement;
        _statusData = userDataGetter.statusData;
        _questManager = userDataGetter.questData;
        // The scalar fields are overwritten directly, bypassing the property setters, so reloading
        // writes nothing back and exp is not used to recompute level here.
        _exp = userDataGetter.exp;
        _level = userDataGetter.level;
        _guide = userDataGetter.guide;
        _pvpGuide = userDataGetter.pvpGuide;
        _lastFreeSpinTime = userDataGetter.lastFreeSpinTime;
        _hasBuyFreeChipAdvertise = userDataGetter.hasBuyFreeChipAdvertise;
        _piggybankTime = userDataGetter.piggybankTime;
        _freeChip = userDataGetter.freeChip;
        _chatData = userDataGetter.chatData;
        _chargedPlayer = userDataGetter.chargedPlayer;
        _lastLoginTime = userDataGetter.lastLoginTime;
        _statistic = userDataGetter.statistic;
        _shareReward = userDataGetter.shareReward;
        _ownFacebookReward = userDataGetter.ownFacebookReward;
        _lastFacebookRewardTime = userDataGetter.lastFacebookRewardTime;
        _loginVersionLog = userDataGetter.loginVersionLog;

        // Built last, after all fields are filled; nothing in this method calls a setter, so the
        // null setter during the first construction is never reached.
        dataSetter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
    }
}
