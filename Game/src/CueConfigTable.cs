/*
 * Looks up cue configs by id and groups displayable cue ids by level. The id dictionary is built
 * lazily from the serialized array. levelDic is filled by StoreByLevel, which GetPermissionByLevel
 * calls while that map is still empty. The shop list methods read the cue table held by
 * RuntimeGameConfigs.instance rather than this instance's own array.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CueConfigTable : ScriptableObject
{
	// Serializble Datas.
	public CueConfig[] configs;

	// Runtime purpose.
	private Dictionary<int, CueConfig> _dic;
	private Dictionary<int, List<int>> levelDic = new Dictionary<int, List<int>>();
	
    /// <summary>
    /// Built once on first use; if two configs share an id, the later one in the array wins.
    /// </summary>
    private Dictionary<int, CueConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<int, CueConfig>();
				foreach (CueConfig config in configs) {
					_dic[config.id] = config;
				}
			}
			return _dic;
		}
	}
	
	public CueConfig GetConfig(int id)
    {
		if (!dic.ContainsKey(id))
        {
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
        }

		return dic[id];
	}

	public void StoreByLevel()
    {
		for (int i=0; i<configs.Length; i++) 
        {
			// Every level present gets a list, even when none of its cues pass the display check
			// below.
			if (!levelDic.ContainsKey(configs[i].level))
            {
				levelDic[configs[i].level] = new List<int>();
            }
			
            if (configs[i].display > 0)
            {
				levelDic[configs[i].level].Add(configs[i].id);
            }
		}
	}

	public List<int> GetPermissionByLevel(int level)
    {
		if (levelDic.Count == 0)
        {
			StoreByLevel();
        }

        List<int> result = new List<int>();
		// Cumulative: for level 3 the ids stored under levels 1, 2 and 3 are joined in that order;
		// a level of 0 or less yields an empty list.
		for (int i=1; i<=level; i++)
        {
			if (levelDic.ContainsKey(i))
            {
				result.AddRange(levelDic[i]);
            }
        }

		return result;
	}

	public List<CueConfig> GetShopDisplayList()
    {
		List<CueConfig> displays = new List<CueConfig>();
		RuntimeGameConfigs data = RuntimeGameConfigs.instance;
		for (int i = 0; i < data.cue.configs.Length; ++i)
        {
			if (data.cue.configs[i].isDisplayInShop)
			{
				displays.Add(data.cue.configs[i]);
			}
		}
		return displays;
	}

	public List<CueConfig> GetShopNotDisplayList()
	{
		List<CueConfig> notDisplays = new List<CueConfig>();
		RuntimeGameConfigs data = RuntimeGameConfigs.instance;
		for (int i = 0; i < data.cue.configs.Length; ++i)
		{
			if (!data.cue.configs[i].isDisplayInShop)
			{
				notDisplays.Add(data.cue.configs[i]);
			}
		}
		return notDisplays;
	}
}
