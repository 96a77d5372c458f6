/*
 * Defines the serialized image entry and a table that resolves it by id through a dictionary built
 * on first access.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ImageConfig
{
	public int id;
	public string name;
	public string path;
}

public class ImageConfigTable : ScriptableObject
{
	// Serializble Datas.
	public ImageConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, ImageConfig> _dic;
	private Dictionary<int, ImageConfig> dic {
		get {
			if (_dic == null) {
				_dic = new Dictionary<int, ImageConfig>();
				foreach (ImageConfig config in configs) {
					_dic[config.id] = config;
				}
			}
			return _dic;
		}
	}
	
	public ImageConfig GetConfig(int id)
    {
		// A missing id throws ArgumentException rather than returning null.
		if (!dic.ContainsKey(id))
        {
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
        }
		return dic[id];
	}
}
