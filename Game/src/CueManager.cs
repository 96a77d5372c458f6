/*
 * Holds a player's cue state: bought cues as one ByteStorage bit per cue id, the cue in use, a
 * time-limited given cue and the time each cue was first used. The current cue changes through
 * ChangeCurrentCue, Reset or CheckGiveCueTimeOut, and reading usingCue first reverts an unowned
 * cue to the default. Serialize writes protobuf, and Deserialize also reads the BinaryFormatter
 * layout that OldSerialize writes. Static comparers order cue configs by level, quality or gold.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CodeStage.AntiCheat.ObscuredTypes;
using ProtoBuf;
using PVPSdk;

[Serializable]
[ProtoContract]
public class CueManager
{
    public static int DEFAULT_CUE_ID = 1;

    /// <summary>
    /// 充值球杆
    /// </summary>
    public static int CHARGE_CUE = 19;

	[NonSerialized]
	public Action updateEvent;

    /// <summary>
    /// BinaryFormatter skips _currentCue, but protobuf writes it as member 1. In the
    /// BinaryFormatter layout the chosen cue is carried in currentCue instead.
    /// </summary>
    [NonSerialized]
    [ProtoMember (1)]
    private int _currentCue;

    [ProtoMember (2)]
    public int giveCueID;
    [ProtoMember (3)]
    public int giveTime;
    [ProtoMember (4)]
    public ByteStorage boughtData;

    /// <summary>
    /// Maps each cue id to the LoginService.serverTime when the cue was first bought or selected;
    /// later selections never overwrite an entry.
    /// </summary>
    [ProtoMember (5)]
    private Dictionary<int, int> _startUseTime = new Dictionary<int, int> ();

    public int usingCue
    {
        get
        {
            // Can switch the current cue to the default and fire updateEvent before returning, so
            // reading this getter has side effects.
            CheckGiveCueTimeOut ();
            return this._currentCue;
        }
    }
    public ObscuredInt currentCue { get; private set; }

    public CueConfig currentCueConfig { get { return GetCueConfig (this._currentCue); } }

    public CueManager ()
    {
        boughtData = new ByteStorage ();
    }

    public static CueManager CreateNewCueManager ()
    {
        CueManager cueManager = new CueManager ();
        cueManager.boughtData.SetFlag (DEFAULT_CUE_ID, true);
        cueManager._currentCue = CueManager.DEFAULT_CUE_ID;
        return cueManager;
    }

    public void Reset (int cueID)
    {
        if (_startUseTime.ContainsKey (cueID))
            _startUseTime.Remove (cueID);
        // Clears ownership and the start time, then falls back to the default cue even when cueID
        // was not the current cue.
        boughtData.SetFlag (cueID, false);
        _currentCue = CueManager.DEFAULT_CUE_ID;
        if (updateEvent != null)
            updateEvent ();
    }

    public int GetUseTime (int cueID)
    {
        if (_startUseTime.ContainsKey (cueID))
            return _startUseTime [cueID];
        return -1;
    }

    public void SetUseTime (int cueID)
    {
        if (!_startUseTime.ContainsKey (cueID))
        {
            _startUseTime[cueID] = LoginService.serverTime;
        }
    }

    public void GiveCue (int cueID)
    {
        this.giveCueID = cueID;
        this.giveTime = LoginService.serverTime;
    }

    public int GetGiveCue ()
    {
        if (this.giveCueID > 0)
        {
            // CueLimit is read as days and converted to seconds. With CueLimit 3 and giveTime T,
            // the given cue stays valid while serverTime is below T + 259200.
            var timeLimit = RuntimeGameConfigs.instance.constant.GetConstantIntValue ("CueLimit") * 86400;
            return LoginService.serverTime < timeLimit + this.giveTime ? this.giveCueID : 0;
        }
        return 0;
    }

    public void CheckGiveCueTimeOut ()
    {
        // The current cue is kept only if it came from a quest, was bought, or is the given cue
        // that is still valid; in every other case the player returns to the default cue.
        if (!FrontEndUserData.questManager.HaveTakenCue (this._currentCue) && !IsCueAlreadyBought(this._currentCue) && GetGiveCue () != this._currentCue)
            this.ChangeCurrentCue (DEFAULT_CUE_ID);
        return;
    }

    public static CueManager Deserialize (byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream (data))
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter ();
                formatter.Binder = new StoredDataBinder (typeof (CueManager), typeof (ObscuredInt), typeof (ByteStorage), typeof (List<byte>), typeof (Dictionary<int, int>), typeof (KeyValuePair<int, int>), EqualityComparer<int>.Default.GetType ());
                CueManager cueManager = (CueManager)formatter.Deserialize (memoryStream);
                // BinaryFormatter restores currentCue but not the non-serialized _currentCue, so
                // the value is copied across.
                cueManager._currentCue = (int)cueManager.currentCue;
                // Both paths replace a null _startUseTime with an empty dictionary, so later
                // ContainsKey calls always have a map to use.
                if (cueManager._startUseTime == null)
                    cueManager._startUseTime = new Dictionary<int, int> ();
                return cueManager;
            }
            catch (Exception)
            {
                // Rewinds past whatever the failed BinaryFormatter attempt read, then parses the
                // same bytes as protobuf, where currentCue is not a member.
                memoryStream.Seek (0, SeekOrigin.Begin);
                var cueManager = Serializer.Deserialize<CueManager> (memoryStream);
                if (cueManager._startUseTime == null)
                    cueManager._startUseTime = new Dictionary<int, int> ();
                return cueManager;
            }
        }
    }

    public byte[] Serialize ()
    {
        using (MemoryStream memoryStream = new MemoryStream ())
        {
            Serializer.Serialize (memoryStream, this);
            return memoryStream.ToArray ();
        }
    }

    public byte[] OldSerialize ()
    {
        using (MemoryStream memoryStream = new MemoryStream ())
        {
            BinaryFormatter formatter = new BinaryFormatter ();
            // The old layout keeps the chosen cue in currentCue; _currentCue is not serialized there.
            currentCue = _currentCue;
            formatter.Serialize (memoryStream, this);
            return memoryStream.ToArray ();
        }
    }

    public bool IsCueAlreadyBought (int cueID)
    {
        return boughtData.GetFlag (cueID);
    }

    public void SetCueBought (int cueID)
    {
        // Only the first purchase of a cue records its start time, sets its bit, reports
        // achievements 23 and 24 and raises updateEvent. Buying the same cue again does nothing.
        if (!boughtData.GetFlag (cueID))
        {
            if (!_startUseTime.ContainsKey (cueID))
            {
                _startUseTime[cueID] = LoginService.serverTime;
            }
            boughtData.SetFlag (cueID, true);
            var manger = FrontEndUserData.achievementManager;
            manger.AchieveOnce (23, true);
            manger.AchieveOnce (24, true);
            if (updateEvent != null)
                updateEvent ();
        }
    }

    public void ChangeCurrentCue (int cueID)
    {
        // Does not check ownership; an unowned cue is reverted the next time usingCue is read.
        _currentCue = cueID;
        SetUseTime (_currentCue);

        if (updateEvent != null)
            updateEvent ();
    }

    public void ResetBoughtInformation ()
    {
        // Unlike Reset, this leaves _startUseTime as it is and raises no updateEvent.
        boughtData = new ByteStorage ();
        boughtData.SetFlag (DEFAULT_CUE_ID, true);
        _currentCue = DEFAULT_CUE_ID;
    }

    public void Upload ()
    {
        UserCustomDataSetter dataSetter = new UserCustomDataSetter (PVPGlobal.localAppPlayer);
        dataSetter.BeginSet ();
        dataSetter.cueManager = this;
        dataSetter.EndSet ();
    }

    /// <summary>
    /// Ranks quality grades from A+ (10) down to C (5). A quality missing from this table throws
    /// KeyNotFoundException in the comparers below.
    /// </summary>
    private static Dictionary<string, int> qualityWeight = new Dictionary<string, int> ()
    {
        { "A+", 10 },
        { "A", 9 },
        { "B+", 8 },
        { "B", 7 },
        { "C+", 6 },
        { "C", 5 },
    };

    /// <summary>
    /// 根据cueID获取球杆配置
    /// </summary>
    /// <param name="cueID">球杆的id</param>
    public static CueConfig GetCueConfig (int cueID)
    {
        return RuntimeGameConfigs.instance.cue.GetConfig (cueID);
    }

    public static bool IsCueUnlocked (int cueID)
    {
        return FrontEndUserData.level >= GetCueConfig (cueID).level;
    }

    public static int LevelAscending (int left, int right)
    {
        return LevelAscending (GetCueConfig (left), GetCueConfig (right));
    }

    public static int LevelAscending (CueConfig left, CueConfig right)
    {
        if (left.id == right.id)
            return 0;
        return left.level.CompareTo (right.level);
    }

    public static int CueQualityWeight (int cueID)
    {
        return qualityWeight [GetCueConfig (cueID).quality];
    }

    public static int QualityDescending (int left, int right)
    {
        return QualityDescending (GetCueConfig (left), GetCueConfig (right));
    }

    public static int QualityDescending (CueConfig left, CueConfig right)
    {
        if (left.id == right.id)
            return 0;
        // The arguments are swapped compared with QualityAscending, so A+ (10) sorts before C (5).
        return qualityWeight [right.quality].CompareTo (qualityWeight [left.quality]);
    }

    public static int QualityAscending (int left, int right)
    {
        return QualityAscending (GetCueConfig (left), GetCueConfig (right));
    }

    public static int QualityAscending (CueConfig left, CueConfig right)
    {
        if (left.id == right.id)
            return 0;
        return qualityWeight [left.quality].CompareTo (qualityWeight [right.quality]);
    }

    public static int GoldAscending (CueConfig left, CueConfig right)
    {
        // Returns the gold difference, so gold 300 against 500 gives -200 and the cheaper cue
        // sorts first.
        return left.gold - right.gold;
    }

    public static int GoldDescending (CueConfig left, CueConfig right)
    {
        return right.gold - left.gold;
    }
}
