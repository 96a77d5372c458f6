/*
 * Holds the achievement rows as a ScriptableObject and finds a row by id through a dictionary
 * built on first lookup; each row turns its raw fields into a display name, a reward and a display
 * flag.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AchievementConfig
{
	public int id;
	public int displayNameTextID;
	// Text id of the condition.
	public int textID;
	public string imageName;
	public int chip;
	public int gold;
	// How many times (wins, level, streak) unlock it.
	public int times;
	public int display;

	public string displayName
	{
		get { return RuntimeGameConfigs.instance.text.GetText(displayNameTextID); }
	}

	public GameMoney reward
	{
		get { return new GameMoney(chip, gold); }
	}

	public bool isDisplay
	{
		get { return display != 0; }
	}
}

public class AchievementConfigTable : ScriptableObject
{
	// Serializble Datas.
	public AchievementConfig[] configs;

	// Runtime purpose.
	private Dictionary<int, AchievementConfig> _searchDic;
	private Dictionary<int, AchievementConfig> searchDic
	{
		get {
			// Built once from configs; a repeated id keeps its last row, and later edits to
			// configs are not seen.
			if (_searchDic == null) {
				_searchDic = new Dictionary<int, AchievementConfig>();
				foreach (AchievementConfig config in configs) {
					_searchDic[config.id] = config;
				}
			}
			return _searchDic;
		}
	}

	public int configNumber
	{
		get { return configs.Length; }
	}

	public AchievementConfig GetConfigByID(int id)
	{
		// An id not in the table throws KeyNotFoundException.
		return searchDic[id];
	}
}
