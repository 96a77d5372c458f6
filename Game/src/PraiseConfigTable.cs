/*
 * Defines praise entries, whose text is read from the shared text table, and a table that finds
 * them by id or by type group.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PraiseConfig
{
	public int id;
	public string type;
	public string name;
	public int textID;
	
	public string textContent
	{
		get {
			return RuntimeGameConfigs.instance.text.GetText(textID);
		}
	}
	
	public bool isDefault
	{
		get { return type.Equals("default"); }
	}
}

public class PraiseConfigTable : ScriptableObject
{
	// Serializble Datas.
	public PraiseConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, PraiseConfig> _dic;
	private Dictionary<int, PraiseConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<int, PraiseConfig>();
				foreach (PraiseConfig config in configs) {
					_dic[config.id] = config;
				}
			}
			return _dic;
		}
	}

	public PraiseConfig GetConfig(int id)
    {
		// No existence check: a missing id throws KeyNotFoundException from the dictionary.
		return dic[id];
	}

	public List<PraiseConfig> GetConfigGroup(string groupName)
    {
		List<PraiseConfig> group = new List<PraiseConfig>(configs);
		// Exact, case-sensitive type match in array order; the list is empty when nothing matches.
		return group.FindAll (x => x.type.Equals(groupName));
	}
}
