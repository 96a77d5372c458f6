/*
 * Defines the serialized emotion entry and a table that finds emotions by id or by type group.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class EmotionConfig
{
	public int id;
	public string type;
	public string name;
	public string imageName;
	
	public string animName;

	public bool isDefault
	{
		// Exact, case-sensitive match on the type string; a null type throws
		// NullReferenceException.
		get { return type.Equals("default"); }
	}
}

public class EmotionConfigTable : ScriptableObject
{
	// Serializble Datas.
	public EmotionConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, EmotionConfig> _searchDic;
	private Dictionary<int, EmotionConfig> searchDic {
		get {
			if (_searchDic == null) {
				_searchDic = new Dictionary<int, EmotionConfig>();
				foreach (EmotionConfig config in configs) {
					_searchDic[config.id] = config;
				}
			}
			return _searchDic;
		}
	}

	public EmotionConfig GetConfig(int id)
    {
		if (!searchDic.ContainsKey(id))
        {
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
        }
		return searchDic[id];
	}

	public List<EmotionConfig> GetConfigGroup(string groupName)
    {
        // Copies the array into a list so FindAll can filter it; matches type exactly, keeps array
        // order, and gives an empty list when nothing matches.
        List<EmotionConfig> group = new List<EmotionConfig>(configs);
		return group.FindAll (x => x.type.Equals(groupName));
	}
}
