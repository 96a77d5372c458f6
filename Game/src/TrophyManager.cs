/*
 * Tracks time-limited city trophies: each one unlocks after a configured number of achievements
 * and stays active for its configured time after the unlock. Unlock times, achievement counts and
 * the most recent trophy are serialized with protobuf-net for upload as user custom data. All
 * thresholds, durations and effects come from cup configs looked up by a fixed type-to-ID mapping.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ProtoBuf;
using PVPSdk;
using PVPSdk.PVP;

[System.Serializable]
[ProtoContract]
public class TrophyManager {
	/// <summary>
	/// The three ProtoMember fields make up the whole serialized state. fakeMode is not a member,
	/// so it is never written to the bytes.
	/// </summary>
	[ProtoMember(1)]
	private Dictionary<TrophyType, DateTime> unlockDate;
	[ProtoMember(2)]
	private Dictionary<TrophyType, int> achieveTimes;
	[ProtoMember(3)]
	private TrophyType _recentTrophy;

	/// <summary>
	/// Shared by all instances, this set collects trophies unlocked outside fake mode while the
	/// process runs.
	/// </summary>
	[NonSerialized]
	public static HashSet<TrophyType> unlockTrophyType = new HashSet<TrophyType>();

	/// <summary>
	/// When true, unlocks are recorded without the notification, the static set entry and the
	/// analytics event.
	/// </summary>
	bool fakeMode;

	public TrophyManager() : this(false) {
	}

	public TrophyManager(bool fakeMode) {
		unlockDate = new Dictionary<TrophyType, DateTime>();
		achieveTimes = new Dictionary<TrophyType, int>();
		this.fakeMode = fakeMode;
	}

	public static TrophyManager Deserialize(byte[] bytes) {
		using(var stream = new MemoryStream(bytes)) {
			return Serializer.Deserialize<TrophyManager>(stream);
		}
	}

	public byte[] Serialize() {
		using(var stream = new MemoryStream()) {
			Serializer.Serialize(stream, this);
			return stream.ToArray();
		}
	}

	/// <summary>
	/// Counts unlocked trophies across every TrophyType value. Types with no recorded unlock date
	/// return false before any config lookup happens.
	/// </summary>
	public int unlockTrophyCount {
		get {
			int i = 0;
			foreach(TrophyType t in Enum.GetValues(typeof(TrophyType))) {
				if(IsTrophyUnlocked(t)) i++;
			}
			return i;
		}
	}

	// will be TrophyType.INVALID when unlock recent trophy expired
	public TrophyType recentTrophy {
		get {
			if(IsTrophyUnlocked(_recentTrophy)) {
				return _recentTrophy;
			}
			return TrophyType.INVALID;
		}
		private set {
			_recentTrophy = value;
		}
	}

	/// <summary>
	/// Maps each cup config to a TrophyType by taking its id minus one.
	/// </summary>
	public List<CupConfig> GetAllUnlockedTrophys() {
		List<CupConfig> list = new List<CupConfig>();
		var configs = RuntimeGameConfigs.instance.cup.configs;
		if(configs != null) {
			for(int i = 0; i < configs.Length; i++) {
				if(IsTrophyUnlocked((TrophyType)(configs[i].id - 1))) {
					list.Add(configs[i]);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// A trophy stays unlocked strictly until its unlock time plus activeTime, measured in local
	/// time. For example, an unlock at 10:00 with a 2h activeTime counts as unlocked until just
	/// before 12:00.
	/// </summary>
	public bool IsTrophyUnlocked(TrophyType trophy) {
		if(!unlockDate.ContainsKey(trophy)) {
			return false;
		}
		return unlockDate[trophy] + GetConfig(trophy).activeTime > DateTime.Now;
	}

	/// <summary>
	/// Counts only while the trophy is not active. For example, with won = 3 the count goes 1, 2, 3
	/// and unlocks at 3. After the trophy expires, the stored 3 is at least won, so the next
	/// achievement restarts the count at 1.
	/// </summary>
	public void AchieveOnce(TrophyType trophy) {
		var need = GetConfig(trophy).won;
		if(IsTrophyUnlocked(trophy)) {
			return;
		} else {
			// trophy may be expired, reset achieveTime
			if(!achieveTimes.ContainsKey(trophy) || achieveTimes[trophy] >= need) {
				achieveTimes[trophy] = 1;
			} else {
				achieveTimes[trophy]++;
			}
		}

		if(achieveTimes[trophy] == need) {
			unlock(trophy);
		}
	}

	/// <summary>
	/// Sets recentTrophy, so recentTrophy reports this trophy until it expires.
	/// </summary>
	public void unlock(TrophyType trophy, bool useNotify=true) {
		unlockDate[trophy] = DateTime.Now;
		recentTrophy = trophy;
		if(!fakeMode) {
			NotifyPopper.Trophy(trophy);
			unlockTrophyType.Add(trophy);
			GameAnalytics.instance.CustomEvent("UnlockTrophy", new Dictionary<string, object> { { "Type", trophy.ToString() } });
		}
	}

	/// <summary>
	/// Returns zero for a trophy that was never unlocked. The value goes negative once the active
	/// time has passed.
	/// </summary>
	public TimeSpan GetTrophyLeftTime(TrophyType trophy) {
		if(unlockDate.ContainsKey(trophy)) {
			return (unlockDate[trophy] + GetConfig(trophy).activeTime) - DateTime.Now;
		} else {
			return new TimeSpan();
		}
	}

	public static CupConfig GetConfig(TrophyType trophy) {
		return RuntimeGameConfigs.instance.cup.GetConfig(trophyType2ID(trophy));
	}

	public TimeSpan GetTrophyTotalActiveTime(TrophyType trophy) {
		return GetConfig(trophy).activeTime;
	}

	public static string GetTrophyName(TrophyType trophy) {
		return GetConfig(trophy).displayName;
	}

	public int GetTrophyAchieveTimes(TrophyType type) {
		if(achieveTimes.ContainsKey(type)) {
			return achieveTimes[type];
		} else {
			return 0;
		}
	}

	public int GetTrophyNeedAchieveTimes(TrophyType type) {
		return GetConfig(type).won;
	}

	/// <summary>
	/// Only the first non-zero effect is described, checked in the order chip, EXP, return. For
	/// example, effectChip = 10 gives the looked-up text followed by " +10%". Returns null when all
	/// three are zero.
	/// </summary>
	public static string TrophyEffectDescript(TrophyType type) {
		CupConfig cupConfig = GetConfig(type);

		if(cupConfig.effectChip != 0) {
			return string.Format("{0} +{1}%", RuntimeGameConfigs.instance.text.GetText(1194), cupConfig.effectChip);
		} else if(cupConfig.effectEXP != 0) {
			return string.Format("{0} +{1}%", RuntimeGameConfigs.instance.text.GetText(1267), cupConfig.effectEXP);
		} else if(cupConfig.effectReturn != 0) {
			return string.Format("{0} +{1}%", RuntimeGameConfigs.instance.text.GetText(1217), cupConfig.effectReturn);
		}
		return null;
	}

	/// <summary>
	/// Same as TrophyEffectDescript, but the percentage is wrapped in a rich-text color tag.
	/// </summary>
	public static string TrophyEffectDescriptWithColor(TrophyType type) {
		CupConfig cupConfig = GetConfig(type);

		if(cupConfig.effectChip != 0) {
			return string.Format("{0} <color=#00FFD4FF>+{1}%</color>", RuntimeGameConfigs.instance.text.GetText(1194), cupConfig.effectChip);
		} else if(cupConfig.effectEXP != 0) {
			return string.Format("{0} <color=#00FFD4FF>+{1}%</color>", RuntimeGameConfigs.instance.text.GetText(1267), cupConfig.effectEXP);
		} else if(cupConfig.effectReturn != 0) {
			return string.Format("{0} <color=#00FFD4FF>+{1}%</color>", RuntimeGameConfigs.instance.text.GetText(1217), cupConfig.effectReturn);
		}

		return null;
	}

	/// <summary>
	/// Assigns this object between BeginSet and EndSet on a setter for the local player.
	/// </summary>
	public void Upload() {
		var customSetter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		customSetter.BeginSet();
		customSetter.trophy = this;
		customSetter.EndSet();
	}

	/// <summary>
	/// The mapping is not in declaration order: SHANGHAI maps to 6 and CHICAGO to 5. Any other
	/// value, including INVALID, throws, so every GetConfig caller needs a mapped type.
	/// </summary>
	static int trophyType2ID(TrophyType type) {
		switch(type) {
		case TrophyType.SINGAPORE:
			return 1;
		case TrophyType.LONDON:
			return 2;
		case TrophyType.BERLIN:
			return 3;
		case TrophyType.TOKYO:
			return 4;
		case TrophyType.SHANGHAI:
			return 6;
		case TrophyType.CHICAGO:
			return 5;
		}
		throw new Exception("Unknown trophy type: " + type);
	}

	static TrophyType trophyID2Type(int id) {
		switch(id) {
		case 1:
			return TrophyType.SINGAPORE;
		case 2:
			return TrophyType.LONDON;
		case 3:
			return TrophyType.BERLIN;
		case 4:
			return TrophyType.TOKYO;
		case 6:
			return TrophyType.SHANGHAI;
		case 5:
			return TrophyType.CHICAGO;
		}
		throw new Exception("Unknown trophy id: " + id);
	}
}
