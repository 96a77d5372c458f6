using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level table keyed by level number; maxLevel is only set once the dictionary is built.
/// </summary>
public class LevelExpConfigTable : ScriptableObject
{
	// Serializble Datas.
	public LevelExpConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, LevelExpConfig> _dic;
    private int maxLevel;

    private Dictionary<int, LevelExpConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<int, LevelExpConfig>();
				maxLevel = int.MinValue;
				foreach (LevelExpConfig config in configs) {
					_dic[config.id] = config;
					
					if (config.id > maxLevel)
                    {
						maxLevel = config.id;
                    }
				}
			}
			return _dic;
		}
	}
	
	/// <summary>
	/// Ids missing from the table are clamped: above the maximum to maxLevel, below 1 to 1. A gap
	/// inside the range still throws KeyNotFoundException.
	/// </summary>
	public LevelExpConfig GetConfig(int id)
    {
		if (!dic.ContainsKey(id))
        {
			// Force cap level.
            if (id > maxLevel) {
                id = maxLevel;
            } else if (id < 1) {
                id = 1;
            }
        }
		return dic[id];
	}

    public int GetExpByLevel(int level)
    {
		return GetConfig(level).exp;
    }

	public int GetGoldPrizeByLevel(int level)
    {
		return GetConfig(level).prizeGold;
    }

    /// <summary>
    /// Assumes configs sorted by ascending exp; returns the first level whose exp reaches the given
    /// value, e.g. thresholds 100, 250 with exp 180 give the second level. Beyond all thresholds it
    /// returns the highest level, the one GetConfig caps at.
    /// </summary>
    public int GetLevelByExp(int exp)
    {
		foreach (LevelExpConfig config in configs)
        {
            if (config.exp >= exp)
            {
                return config.id;
            }
        }
		return GetConfig(int.MaxValue).id;
    }	
}
