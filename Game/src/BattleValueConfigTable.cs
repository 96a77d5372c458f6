using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One match table: ids 1.. are the city battles (id 1 the beginner table), ids 11.. the tournaments.
/// </summary>
[Serializable]
public class BattleValueConfig
{
	public int id;
	public string name;
	public int fee;
	public int prize;
	public int baseExp;
	public int roundTime;
	public int guideLine;
	public int display;
	// Underscore-separated text ids of the rules, e.g. "12_13".
	public string ruleTextID;

	public bool isDisplay
	{
		get { return display != 0; }
	}

	public bool IsBeginnerTable()
	{
		return id == 1;
	}

	/// <summary>
	/// The winner's prize, raised by rate (0.1 adds 10%).
	/// </summary>
	public int GetProfit(float rate = 0f)
	{
		return (int)(prize * (1f + rate));
	}
}

public class BattleValueConfigTable : ScriptableObject
{
	// Serializble Datas.
	public BattleValueConfig[] configs;

	// Runtime purpose.
	private Dictionary<int, BattleValueConfig> _searchDic;
	private Dictionary<int, BattleValueConfig> searchDic
	{
		get {
			if (_searchDic == null) {
				_searchDic = new Dictionary<int, BattleValueConfig>();
				foreach (BattleValueConfig config in configs) {
					_searchDic[config.id] = config;
				}
			}
			return _searchDic;
		}
	}

	public BattleValueConfig GetFirstBattleValue()
	{
		return GetConfig(1);
	}

	public bool HaveConfigWithID(int id)
	{
		return searchDic.ContainsKey(id);
	}

	public BattleValueConfig GetConfig(int id)
	{
		if (!searchDic.ContainsKey(id))
		{
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
		}
		return searchDic[id];
	}
}
