/*
 * Defines portrait entries and a table that finds them by portrait type name or by numeric id. The
 * name dictionary is built lazily, normalizing each name and adding a synthesized default entry.
 * The id lookup scans the serialized array directly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PortraitConfig
{
	public int id;
	public string name;
	public GameMoney cost;
	public string image1Name;
	public string image2Name;
	public bool display;
	public int displayNameTextID;
	
	public string displayName
	{
		get {
			// Resolved through the shared text table on every read, so it follows the current
			// language.
			return RuntimeGameConfigs.instance.text.GetText(displayNameTextID);
		}
	}
}

public class PortraitConfigTable : ScriptableObject
{
	// Serializble Datas.
	public string defaultPortraitAName;
	public string defaultPortraitBName;
	public PortraitConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<string, PortraitConfig> _dic;

    private PortraitConfig defaultConfig
    {
        get
        {
            // Builds a new object on every read from the two serialized default image names, with
            // zero cost.
            return new PortraitConfig()
            {
                id = -1,
                name = "default",
                cost = new GameMoney(0,0),
                image1Name = defaultPortraitAName,
                image2Name = defaultPortraitBName,
                display = true,
                displayNameTextID = 1271,
            };
        }
    }

	private Dictionary<string, PortraitConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<string, PortraitConfig>();
				foreach (PortraitConfig config in configs) {
					// Keys are lowercased with spaces removed, so "Blue Frame" is stored as
					// "blueframe". The default entry is added afterwards and replaces any config
					// whose key is "default".
					_dic[config.name.ToLower().Replace(" ", string.Empty)] = config;
				}
				_dic["default"] = defaultConfig;
			}
			return _dic;
		}
	}

    public PortraitConfig GetConfig(PortraitType type)
    {
		string portraitName = type.ToString().ToLower();
		if (!dic.ContainsKey(portraitName))
        {
			throw new ArgumentException(string.Format("Name {0} is not exist in portrait config.", portraitName));
        }
		return dic[portraitName];
	}

	public PortraitConfig GetConfig(int id)
    {
        // Searches only the serialized array, so the synthesized default (id -1) is never
        // returned; a missing id gives null.
        for (int i=0; i<configs.Length; i++)
        {
            if (configs[i].id == id)
            {               
                return configs[i];
            }
        }
        return null;
	}
}
