/*
 * Looks up string constants by key through a dictionary that is built from configs on first use
 * and kept afterwards. GetConstantIntValue parses the looked-up string as an int.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ConstantConfig
{
	public string key;
	public string value;
}

/// <summary>
/// Named game constants; an unknown key throws KeyNotFoundException.
/// </summary>
public class ConstantConfigTable : ScriptableObject
{
	// Serializble Datas.
	public ConstantConfig[] configs;

	// Runtime purpose.
	private Dictionary<string, ConstantConfig> _searchDic;
	/// <summary>
	/// The dictionary is built once, so later edits to configs are not seen.
	/// </summary>
	private Dictionary<string, ConstantConfig> searchDic
	{
		get {
			if (_searchDic == null) {
				_searchDic = new Dictionary<string, ConstantConfig>();
				foreach (ConstantConfig config in configs) {
					// Indexer assignment lets a later duplicate key replace an earlier one instead
					// of throwing.
					_searchDic[config.key] = config;
				}
			}
			return _searchDic;
		}
	}

	public string GetConstantValue(string key)
	{
		return searchDic[key].value;
	}

	public int GetConstantIntValue(string key)
	{
		// A value that is not an integer makes int.Parse throw FormatException.
		return int.Parse(GetConstantValue(key));
	}
}
