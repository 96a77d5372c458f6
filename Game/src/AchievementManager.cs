using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using ProtoBuf;
using PVPSdk;

/// <summary>
/// Achievement progress of one player, kept in the custom data under "achievement". An achievement
/// unlocks once its progress reaches the config's times; its reward can then be received once.
/// </summary>
[System.Serializable]
[ProtoContract]
public class AchievementManager {
	public enum AchievementID {
		TUTORIAL = 35,
	}

	[ProtoMember(1)]
	private Dictionary<int, DateTime> unlockDate;
	[ProtoMember(2)]
	private Dictionary<int, int> achieveTimes;
	[ProtoMember(3)]
	private List<int> rewardReceived;

	bool fakeMode;

	public AchievementManager() : this(false) {
	}

	// A fake manager (a robot's) unlocks silently: no pop-up, no tip, no analytics.
	public AchievementManager(bool fakeMode) {
		unlockDate = new Dictionary<int, DateTime>();
		achieveTimes = new Dictionary<int, int>();
		rewardReceived = new List<int>();
		this.fakeMode = fakeMode;
	}

	public static AchievementManager Deserialize(byte[] bytes) {
		using(var stream = new MemoryStream(bytes)) {
			return Serializer.Deserialize<AchievementManager>(stream);
		}
	}

	public byte[] Serialize() {
		using(var stream = new MemoryStream()) {
			Serializer.Serialize(stream, this);
			return stream.ToArray();
		}
	}

	public bool IsAchievementUnlocked(int id) {
		return unlockDate.ContainsKey(id);
	}

	public bool IsAchievementRewardReceived(int id) {
		return rewardReceived.Contains(id);
	}

	public void SetAchievementRewardReceived(int id) {
		if(!rewardReceived.Contains(id)) {
			rewardReceived.Add(id);
		}
	}

	public int GetAchievementProgression(int id) {
		int times;
		return achieveTimes.TryGetValue(id, out times) ? times : 0;
	}

	public int GetUnlockedAchievementNumber() {
		return unlockDate.Count;
	}

	public bool IsAnyUnreceivedAchievementReward() {
		foreach(int id in unlockDate.Keys) {
			if(!IsAchievementRewardReceived(id)) return true;
		}
		return false;
	}

	// The n latest unlocked achievements, newest first.
	public Queue<int> GetRecentAchievements(int n) {
		var ids = new List<int>(unlockDate.Keys);
		ids.Sort((a, b) => unlockDate[b].CompareTo(unlockDate[a]));
		var recent = new Queue<int>();
		for(int i = 0; i < ids.Count && i < n; i++) {
			recent.Enqueue(ids[i]);
		}
		return recent;
	}

	// Display order: rewards waiting first, then locked ones, then received ones; by id within each.
	public int Ordering(int idA, int idB) {
		int rankA = orderRank(idA), rankB = orderRank(idB);
		return rankA != rankB ? rankA.CompareTo(rankB) : idA.CompareTo(idB);
	}

	int orderRank(int id) {
		if(!IsAchievementUnlocked(id)) return 1;
		return IsAchievementRewardReceived(id) ? 2 : 0;
	}

	/// <summary>
	/// Counts one more time towards the achievement; upload saves it at once (otherwise the caller
	/// calls Upload after its changes).
	/// </summary>
	public void AchieveOnce(int id, bool upload = false) {
		if(!IsAchievementUnlocked(id)) {
			AchieveTimes(id, GetAchievementProgression(id) + 1);
		}
		if(upload) {
			Upload();
		}
	}

	// Sets the progress to value (a level, a streak...), unlocking when it reaches the times needed.
	public void AchieveTimes(int id, int value) {
		if(IsAchievementUnlocked(id)) {
			return;
		}
		achieveTimes[id] = value;
		if(value >= GetNeedTimes(id)) {
			unlock(id);
		}
	}

	// A broken streak starts again; unlocked achievements keep their progress.
	public void ResetAchieveTimes(int id) {
		if(!IsAchievementUnlocked(id)) {
			achieveTimes[id] = 0;
		}
	}

	public void unlock(int id) {
		if(IsAchievementUnlocked(id)) {
			return;
		}
		unlockDate[id] = DateTime.Now;
		if(!fakeMode && GetConfig(id) != null) {
			NotifyPopper.Achievement(GetConfig(id));
			var tip = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.AchievementRow) as AchievementTip;
			if(tip != null) {
				tip.ShowTip(id);
			}
			GameAnalytics.instance.CustomEvent("UnlockAchievement", new Dictionary<string, object> { { "ID", id } });
		}
	}

	public void Upload() {
		var customSetter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		customSetter.BeginSet();
		customSetter.achievement = this;
		customSetter.EndSet();
	}

	// Null for an id the table does not hold.
	public static AchievementConfig GetConfig(int id) {
		foreach(var config in RuntimeGameConfigs.instance.achievement.configs) {
			if(config.id == id) return config;
		}
		return null;
	}

	// An achievement without a count needs one time.
	static int GetNeedTimes(int id) {
		var config = GetConfig(id);
		return config == null ? 1 : Mathf.Max(1, config.times);
	}
}
