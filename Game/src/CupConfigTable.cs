/*
 * Maps cup ids to their serialized configs through a dictionary built on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class CupConfigTable : ScriptableObject
{
	// Serializble Datas.
	public CupConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, CupConfig> _dic;

    private Dictionary<int, CupConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<int, CupConfig>();
				foreach (CupConfig config in configs) {
					_dic[config.id] = config;
				}
			}
			return _dic;
		}
	}
	
	public CupConfig GetConfig(int cupID)
    {
        // A missing id is logged and returns null instead of throwing, so callers must check the
        // result.
        if (!dic.ContainsKey(cupID))
        {
            Debug.LogError(string.Format("Cup ID {0} is not exist.", cupID));
            return null;
        }
		return dic[cupID];
	}

    public List<int> GetAllConfigsIDs()
    {
        List<int> configsIDs = new List<int>();

        // Ids come back in array order, duplicates included.
        for (int i = 0; i < this.configs.Length; i++)
        {
            configsIDs.Add(this.configs[i].id);
        }
        return configsIDs;
    }
}
