/*
 * Keeps a player's daily quest set, progress counters, claimed prizes and earned cues, and
 * persists them with protobuf into the player's custom data. Refresh adds online minutes and, once
 * a day, OnRefresh clears progress, picks a new quest set and the next cue cycle. Increment and
 * Update record progress under a packed string key. TakePrize pays a completed quest, adds
 * activity value, grants the cycle's cue once the threshold is reached, and swaps a fresh quest of
 * the same difficulty into the slot. Most state changes end with Upload, which sends the whole
 * object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PVPSdk;

using ProtoBuf;

using UnityEngine;

[System.Serializable]

[ProtoContract]
public class QuestManager {

	/// <summary>
	/// Counters are keyed by PackKey rather than quest id, so quests with the same type and keys
	/// share one counter.
	/// </summary>
	[ProtoMember(1)]
	private Dictionary<string, int> _questValue;
	
	[ProtoMember(2)]
	private int _lastRefreshTime;

	[ProtoMember(3)]
	private int _refreshCount;

	[ProtoMember(4)]
	private int _actiateVale;

	[ProtoMember(5)]
	private Dictionary<int, bool> _questPrize;

	[ProtoMember(6)]
	private int _cueId;

	[ProtoMember(7)]
	private int _questCueInfoId;

	[ProtoMember(8)]
	private List<int> _lastRefreshQuests;

	[ProtoMember(9)]
	private Dictionary<int, int> _takeCueList;

	/// <summary>
	/// Not a ProtoMember, so after deserializing it starts at zero and the first Refresh counts
	/// minutes since application start.
	/// </summary>
	private float _lastOnlineTime;

	public QuestManager()
	{
		this._questValue = new Dictionary<string, int>();
		this._questPrize = new Dictionary<int, bool>();
		this._takeCueList = new Dictionary<int, int>();
		this._lastRefreshQuests = new List<int>();
	}

	public int lastRefreshTime
	{
		get {
			return this._lastRefreshTime;
		}
	}

	public int actiateVale
	{
		get {
			return this._actiateVale;
		}
	}

	public List<QuestInfo> lastRefreshQuests
	{
		get {
			// Returns config entries in slot order, one per stored id.
			List<QuestInfo> list = new List<QuestInfo>();
			if (this._lastRefreshQuests == null)
				return null;
			for(int i = 0; i < this._lastRefreshQuests.Count; i++) {
				QuestInfo quest = RuntimeGameConfigs.instance.questConfig.GetQuestInfo(this._lastRefreshQuests[i]);
				list.Add(quest);
			}
			return list;
		}
	}

	public int cueId
	{
		get {
			return this._cueId;
		}
	}

	public bool CanTakePrize()
	{
		if (this._lastRefreshQuests == null)
			return false;
		for(int i = 0; i < this._lastRefreshQuests.Count; i++) {
			QuestInfo quest = RuntimeGameConfigs.instance.questConfig.GetQuestInfo(this._lastRefreshQuests[i]);
			if (this.IsQuestComplete(quest) == true && this._questPrize.ContainsKey(quest.id) == false)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Progress only counts when a current quest packs to the same key. For TimeLimitWin the
	/// counter is overwritten rather than summed. With key1 300 and value 250 it becomes 1, and
	/// with value 320 it becomes 0.
	/// </summary>
	public void Increment(QuestType type, int value = 1, int key1 = -1, int key2 = -1, int key3 = -1)
	{
		if (this._lastRefreshQuests == null)
			return;
		string key = QuestManager.PackKey(type, key1, key2, key3);
		if (this.HavenTakeQuest(key) == false)
			return;
		if (this._questValue.ContainsKey(key) == true) {
			if (type == QuestType.TimeLimitWin)
			{
				this._questValue[key] = value < key1 ? 1 : 0;
			}
			else
			{
				this._questValue[key] += value;
			}
		} else {
			if (type == QuestType.TimeLimitWin)
			{
				this._questValue[key] = value < key1 ? 1 : 0;
			}
			else
			{
				this._questValue[key] = value;
			}
		}
		this.Upload();
	}

	/// <summary>
	/// Sets an absolute value instead of adding, under the same key check as Increment.
	/// </summary>
	public void Update(QuestType type, int value, int key1 = -1, int key2 = -1, int key3 = -1)
	{
		if (this._lastRefreshQuests == null)
			return;
		string key = QuestManager.PackKey(type, key1, key2, key3);
		if (this.HavenTakeQuest(key) == false)
			return;
		this._questValue[key] = value;
		this.Upload();
	}

	public bool HavenTakeQuest(string key)
	{
		for(int i = 0; i < this._lastRefreshQuests.Count; i++) {
			QuestInfo quest = RuntimeGameConfigs.instance.questConfig.GetQuestInfo(this._lastRefreshQuests[i]);
			if (QuestManager.PackKey(quest.type, quest.key1, quest.key2, quest.key3).Equals(key) == true)
				return true;
		}
		return false;
	}

	public bool HavenTakeQuest(int id)
	{
		for(int i = 0; i < this._lastRefreshQuests.Count; i++) {
			if (this._lastRefreshQuests[i] == id)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Keys of zero or below are left out, so the -1 defaults and 0 give the same key. For example,
	/// TimeLimitWin with keys 300, -1 and -1 packs to "TimeLimitWin key1:300".
	/// </summary>
	public static string PackKey(QuestType type, int key1, int key2, int key3)
	{
		return type.ToString() + (key1 > 0 ? " key1:" + key1 : string.Empty) + (key2 > 0 ? " key2:" + key2 : string.Empty) + (key3 > 0 ? " key3:" + key3 : string.Empty);
	}

	public int GetQuestValue(QuestInfo quest)
	{
		string key = QuestManager.PackKey(quest.type, quest.key1, quest.key2, quest.key3);
		if (this._questValue.ContainsKey(key) == true)
			return this._questValue[key];
		return 0;
	}

	public bool IsQuestComplete(QuestInfo quest)
	{
		// A quest with no stored counter reads as 0.
		return this.GetQuestValue(quest) >= quest.number;
	}

	public void TakePrize(QuestInfo quest)
	{
		if (this.IsQuestComplete(quest) == true && this._questPrize.ContainsKey(quest.id) == false)
		{
			// Activity is only added while below the threshold, so it can overshoot once. With a
			// threshold of 100, a value of 90 and a quest worth 20, the value becomes 110 and
			// stops growing.
			if (this._actiateVale < this.questCueInfo.activeValue) {
				this._actiateVale += quest.activeValue;
			}
			GameCurrency.GetInstance().AddCurrency(quest.chips, quest.gold);
			NotifyPopper.GetCurrency(new GameMoney(quest.chips, quest.gold), null);
			this._questPrize[quest.id] = true;
			// TakeCue returns early for a cue already in _takeCueList, so the cue is granted at
			// most once until RemoveTakenQue drops it.
			if (this.questCueInfo != null && this._actiateVale >= this.questCueInfo.activeValue) {
				this.TakeCue(this.questCueInfo.cue);
			}
			// The new quest takes the same slot. If none is left, the claimed quest stays listed,
			// and its prize is not paid again.
			int index = this._lastRefreshQuests.IndexOf(quest.id);
			QuestInfo newQuest = this.GetNewQuest(quest.difficulty);
			if (newQuest != null)
				this._lastRefreshQuests[index] = newQuest.id;
			this.Upload();

			GameAnalytics.instance.CustomEvent("Quest_TakePrize");
		}
	}

	private void TakeCue(int cueId)
	{
		if (this.HaveTakenCue(cueId) == true)
			return;
		var cue = RuntimeGameConfigs.instance.cue.GetConfig(cueId);
		// Stores the server time of the grant, which GetCueTakeTime later reads back.
		this._takeCueList[cueId] = LoginService.serverTime;
		NotifyPopper.GetCue(cue);

		GameAnalytics.instance.CustomEvent("Quest_TakeCue");
	}

	/// <summary>
	/// Sets every current quest's counter to its target without calling Upload.
	/// </summary>
	public void TestTakeCue()
	{
		for(int i = 0; i < this.lastRefreshQuests.Count; i++) {
			QuestInfo quest = RuntimeGameConfigs.instance.questConfig.GetQuestInfo(this._lastRefreshQuests[i]);
			string key = QuestManager.PackKey(quest.type, quest.key1, quest.key2, quest.key3);
			this._questValue[key] = quest.number;
		}
	}

	public bool HaveTakenCue(int cueId)
	{
		return this._takeCueList.ContainsKey(cueId);
	}

	public void RemoveTakenQue(int cueId)
	{
		this._takeCueList.Remove(cueId);
	}

	/// <summary>
	/// The dictionary indexer throws for a cue not taken, so check HaveTakenCue first.
	/// </summary>
	public int GetCueTakeTime(int cueId)
	{
		return this._takeCueList[cueId];
	}

	public QuestInfo GetNewQuest(QuestDifficulty difficulty)
	{
		var allQuest = RuntimeGameConfigs.instance.questConfig.GetQuests(difficulty);
		var list = new List<QuestInfo>();
		// Skips quests already claimed this cycle and quests still listed, then chooses uniformly
		// among the rest.
		for(int i = 0; i < allQuest.Count; i++) {
			if (this._questPrize.ContainsKey(allQuest[i].id) && this._questPrize[allQuest[i].id] == true)
				continue;
			if (this.HavenTakeQuest(allQuest[i].id))
				continue;
			list.Add(allQuest[i]);
		}
		if (list.Count == 0)
			return null;
		int index = UnityEngine.Random.Range(0, list.Count);
		return list[index];
	}

	public bool Refresh()
	{
		// Minutes are rounded up, so 61 seconds counts as 2. They are added before the refresh
		// check, so they land on the old set before a reset.
		this.Increment(QuestType.OnlineTime, Mathf.CeilToInt((Time.realtimeSinceStartup - this._lastOnlineTime) / 60));
		this._lastOnlineTime = Time.realtimeSinceStartup;
		if (this.CanRefresh() == true)
		{
			this.OnRefresh();
			return true;
		}
		return false;
	}

	private bool CanRefresh()
	{
		if (this._lastRefreshTime == 0)
			return true;
		// A new set is allowed when more than 86400 seconds of server time have passed since the
		// last refresh.
		if (LoginService.serverTime - this._lastRefreshTime > 24 * 60 * 60)
			return true;
		return false;
	}

	private void OnRefresh()
	{
		this._questValue.Clear();
		this._questPrize.Clear();
		this._actiateVale = 0;
		// Cue cycles rotate through the config by refresh count, and ids are 1-based. With 3 cues
		// and a count of 4, the index is 1 and the id is 2.
		int cueIndex = (this._refreshCount) % RuntimeGameConfigs.instance.questConfig.questCueCount;
		this._questCueInfoId = cueIndex + 1;
		if (this.questCueInfo != null) {
			this._cueId = this.questCueInfo.cue;
		}
		this._refreshCount ++;
		this._lastRefreshTime = LoginService.serverTime;
		var quests = RuntimeGameConfigs.instance.questConfig.GetRandomQuests();
		this._lastRefreshQuests.Clear();
		for(int i = 0; i < quests.Count; i++) {
			this._lastRefreshQuests.Add(quests[i].id);
		}
		this.Upload();
	}

	public QuestCueInfo questCueInfo
	{
		get {
			return RuntimeGameConfigs.instance.questConfig.GetQuestCue(this._questCueInfoId);
		}
	}

	/// <summary>
	/// Restores only ProtoMember fields, so _lastOnlineTime comes back as zero.
	/// </summary>
	public static QuestManager Deserialize (byte[] data)
	{
		using (MemoryStream ms = new MemoryStream(data)) {
			return Serializer.Deserialize<QuestManager>(ms);
		}
	}

	public byte[] Serialize()
	{
		using(MemoryStream ms = new MemoryStream()) {
			ProtoBuf.Serializer.Serialize<QuestManager>(ms, this);
			return ms.ToArray();
		}
	}

	/// <summary>
	/// Writes the entire serialized manager through the setter between BeginSet and EndSet.
	/// </summary>
	public void Upload()
	{
		var setter = new UserCustomDataSetter(PVPSdk.PVPGlobal.localAppPlayer);
		setter.BeginSet();
		setter.quest = this;
		setter.EndSet();
	}
} 
