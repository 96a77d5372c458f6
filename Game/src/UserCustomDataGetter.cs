/*
 * Gives a read-only typed view over a player's custom data, a dictionary of byte arrays keyed by
 * string. Each property checks whether its key exists and decodes the bytes with BitConverter or
 * the target type's Deserialize method, or else returns a default. Nothing is cached, and every
 * read goes back to the underlying dictionary, so values follow later changes to it. Most
 * object-valued properties catch SerializationException, log a warning and return a fresh default
 * object. Integer fields that may be masked go through GetKeyDataInt.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PVPSdk;
using UnityEngine;
using System;

public class UserCustomDataGetter {
  public const int chipTutorialValue = 1000;
  public const int chipNoTutorialValue = 500;
  private const int goldDefaultValue = 0;
  private const int levelDefaultValue = 1;

  /// <summary>
  /// Every property reads through this; both constructors set it, and neither accepts null.
  /// </summary>
  private IAppPlayerInfo userInfo;

  public UserCustomDataGetter(AppPlayerInfo userInfo) {
    if (userInfo == null) {
      throw new ArgumentException("Parameter \"userInfo\" is null, check it.");
    }
    // A concrete AppPlayerInfo is wrapped in an adapter so that the rest of the class only depends
    // on IAppPlayerInfo.
    this.userInfo = new AppPlayerInfoAdapter(userInfo);
  }

  public UserCustomDataGetter(IAppPlayerInfo userInfo) {
    if (userInfo == null) {
      throw new ArgumentException("Parameter \"userInfo\" is null, check it.");
    }
    this.userInfo = userInfo;
  }
  
  public int chip {
    // A missing chip entry reads as goldDefaultValue, which is 0, not either chip constant.
    get { return customData.ContainsKey("chip") ? GetKeyDataInt("chip") : goldDefaultValue; }
  }
  
  public int gold {
    get { return customData.ContainsKey("gold") ? GetKeyDataInt("gold") : goldDefaultValue; }
  }

  public int exp {
    get { return customData.ContainsKey("exp") ? GetKeyDataInt("exp") : 0; }
  }

  public CueManager cueManager {
    get {
      if (customData.ContainsKey("cue")) {
        try {
          return CueManager.Deserialize(customData["cue"]);
        } catch (SerializationException) {
          Debug.LogWarning("CueManager deserialize failed.");
          return CueManager.CreateNewCueManager();
        }
      } else
        return CueManager.CreateNewCueManager();
    }
  }

  public int level {
    // The level is clamped to at least 1, so a reported level of 0 or less reads as 1.
    get { return Mathf.Max(levelDefaultValue, userInfo.level); }
  }

  public int lastTakeChipsRankPrize {
    // Reads the first four bytes as an Int32 in platform byte order, with no XOR mask; an array
    // shorter than four bytes makes BitConverter throw.
    get { return customData.ContainsKey("lastWeekRank") ? BitConverter.ToInt32(customData["lastWeekRank"], 0) : 0; }
  }

  public int lastTakeWinsRankPrize {
    get { return customData.ContainsKey("lastWeekWinsRank") ? BitConverter.ToInt32(customData["lastWeekWinsRank"], 0) : 0; }
  }

  public int lastRefreshRank {
    get { return customData.ContainsKey("lastRefreshRank") ? BitConverter.ToInt32(customData["lastRefreshRank"], 0) : 0; }
  }

  public bool guide {
    // ToBoolean looks only at the first byte, and any nonzero byte reads as true.
    get { return customData.ContainsKey("guide") ? BitConverter.ToBoolean(customData["guide"], 0) : false; }
  }

  public bool pvpGuide {
    get { return customData.ContainsKey("pvpGuide") ? BitConverter.ToBoolean(customData["pvpGuide"], 0) : false; }
  }

  public long lastFreeSpinTime {
    get { return customData.ContainsKey("lastFreeSpinTime") ? BitConverter.ToInt64(customData["lastFreeSpinTime"], 0) : 0L; }
  }

  public bool hasBuyFreeChipAdvertise {
    get { return customData.ContainsKey("hasBuyFreeChipAdvertise") ? BitConverter.ToBoolean(customData["hasBuyFreeChipAdvertise"], 0) : false; }
  }
  
  public int piggybankTime {
    get { return customData.ContainsKey("piggybankTime") ? GetKeyDataInt("piggybankTime") : 0; }
  }

  public PortraitManager portrait {
    get {
      if (customData.ContainsKey("portraitManager")) {
        try {
          return PortraitManager.Deserialize(customData["portraitManager"]);
        } catch (SerializationException) {
          Debug.LogWarning("PortraitManager deserialize failed.");
          return PortraitManager.CreateNewPortraitManager();
        }
      } else
        return PortraitManager.CreateNewPortraitManager();
    }
  }
  
  public AchievementManager achievement {
    get {
      if (customData.ContainsKey("achievement")) {
        try {
          return AchievementManager.Deserialize(customData["achievement"]);
        } catch (SerializationException) {
          Debug.LogWarning("AchievementManager deserialize failed.");
          return new AchievementManager(false);
        }
      } else
        return new AchievementManager(false);
    }
  }

  public TrophyManager trophy {
    get {
      if (customData.ContainsKey("trophy")) {
        try {
          return TrophyManager.Deserialize(customData["trophy"]);
        } catch (SerializationException) {
          Debug.LogWarning("TrophyManager deserialize failed.");
          return new TrophyManager(false);
        }
      } else
        return new TrophyManager(false);
    }
  }

  public FreeChip freeChip {
    get {
      if (customData.ContainsKey("freeChip")) {
        try {
          return FreeChip.Deserialize(customData["freeChip"]);
        } catch (SerializationException) {
          Debug.LogWarning("FreeChip deserialize failed.");
          return new FreeChip();
        }
      } else
        return new FreeChip();
    }
  }

  public ChatDataManager chatData {
    get {
      if (customData.ContainsKey("chatData")) {
        try {
          return ChatDataManager.Deserialize(customData["chatData"]);
        } catch (SerializationException) {
          Debug.LogWarning("ChatDataManager deserialize failed.");
          return new ChatDataManager();
        }
      }
      else
        return new ChatDataManager();
    }
  }

  public bool chargedPlayer {
    get { return customData.ContainsKey("chargedPlayer_M2") ? BitConverter.ToBoolean(customData["chargedPlayer_M2"], 0) : false; }
  }

  public DateTime lastLoginTime {
    get {
      // The stored Int64 is treated as DateTime ticks; a missing key gives tick 0, which is
      // DateTime.MinValue.
      return customData.ContainsKey("lastLoginTime") ? new DateTime(BitConverter.ToInt64(customData["lastLoginTime"], 0)) : new DateTime(0);
    }
  }

  public bool isFirstLogin {
    // This depends only on whether the key is present, not on its value; once any lastLoginTime is
    // stored, this reads false.
    get { return !customData.ContainsKey("lastLoginTime"); }
  }

  public GameStatistic statistic {
    get {
      if (customData.ContainsKey("Statistic")) {
        try {
          return GameStatistic.Deserialize(customData["Statistic"]);
        } catch (SerializationException) {
          Debug.LogWarning("GameSattistic deserialize failed.");
          return new GameStatistic();
        }
      } else
        return new GameStatistic();
    }
  }

  public ShareReward shareReward {
    get {
      if (customData.ContainsKey("shareReward")) {
        try {
          return ShareReward.Deserialize(customData["shareReward"]);
        } catch (SerializationException) {
          Debug.LogWarning("ShareReward deserialize failed.");
          return new ShareReward();
        }
      } else
        return new ShareReward();
    }
  }

  public bool ownFacebookReward {
    get { return customData.ContainsKey("facebook") ? BitConverter.ToBoolean(customData["facebook"], 0) : false; }
  }

  public DateTime lastFacebookRewardTime {
    get {
      return customData.ContainsKey("lastFacebookRewardTime") ? new DateTime(BitConverter.ToInt64(customData["lastFacebookRewardTime"], 0)) : new DateTime(0);
    }
  }

  public LoginVersionLog loginVersionLog {
    get {
      string key = "versionLog";
      if (customData.ContainsKey(key)) {
        try {
          return LoginVersionLog.Deserialize(customData[key]);
        } catch (SerializationException) {
          Debug.LogWarning("LoginVersionLog deserialize failed.");
          return new LoginVersionLog();
        }
      } else {
        return new LoginVersionLog();
      }
    }
  }

   public SocialData socialData {
    get {
      string key = "socialData";
      if (customData.ContainsKey(key)) {
        try {
          return SocialData.Deserialize(customData[key]);
        } catch (SerializationException) {
          Debug.LogWarning("SocialData deserialize failed.");
          return new SocialData();
        }
      } else {
        return new SocialData();
      }
    }
  }

  public RateMeData rateMeData {
    get {
      string key = "rateMeData";
      if (customData.ContainsKey(key)) {
        try {
          return RateMeData.Deserialize(customData[key]);
        } catch (SerializationException) {
          Debug.LogWarning("Rate me data deserialize failed.");
          return new RateMeData();
        }
      } else {
        return new RateMeData();
      }
    }
  }

  public PlayerStatusData statusData {
    get {
      string key = "statusData";
      if (customData.ContainsKey(key)) {
        // Unlike most object properties here, this one has no catch, so a deserialize failure
        // reaches the caller.
        return PlayerStatusData.Deserialize(customData[key]);
      } else {
        return new PlayerStatusData();
      }
    }
  }

  public QuestManager questData {
    get {
      string key = "questData";
      if (customData.ContainsKey(key)) {
        // This also has no catch, so any exception from Deserialize propagates.
        return QuestManager.Deserialize(customData[key]);
      } else {
        return new QuestManager();
      }
    }
  }

  /// <summary>
  /// Reads any key as a plain Int32 and skips the random-mask handling of GetKeyDataInt; an absent
  /// key gives 0.
  /// </summary>
  public int GetActivityCount(string key) {
    return customData.ContainsKey(key) ? BitConverter.ToInt32(customData[key], 0) : 0;
  }

  /// <summary>
  /// Callers check that key exists first, because customData[key] is read unconditionally. If a
  /// companion "random" + key entry exists, the stored value is XORed with it: stored 6 and mask 3
  /// give 6 ^ 3 = 5. Without the companion, the raw Int32 is returned.
  /// </summary>
  private int GetKeyDataInt(string key) {
    string randomKey = "random" + key;
    return customData.ContainsKey(randomKey) ?
        (BitConverter.ToInt32(customData[key], 0) ^ BitConverter.ToInt32(customData[randomKey], 0))
        : BitConverter.ToInt32(customData[key], 0);
  }

  private Dictionary<string, byte[]> customData {
    // Fetched from userInfo on every access rather than copied, so each property sees the
    // dictionary as it is at the moment of the call.
    get { return userInfo.customData; }
  }

  static public UserCustomDataGetter LocalUser() {
    // The local player object is only used after a game-server connection; without one this throws
    // instead of building a getter.
    if (!PVPGlobal.connectedToGameServer) {
      throw new Exception("Not connect to game server, can't initialize local user data object.");
    }
    return new UserCustomDataGetter(PVPGlobal.localAppPlayer);
  }
}
