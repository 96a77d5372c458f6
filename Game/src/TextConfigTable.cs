/*
 * Stores localized strings per id and returns the variant for the current game language. The id
 * dictionary is built on first access and shared by both lookups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TextConfig
{
	public int id;
	public string enUS;
	public string zhCN;
	public string zhTW;
	public string esES;
	public string ptPT;
	public string ptBR;
	
	public string textContent
	{
		get
		{
			switch (LanguageData.currentLanguage)
			{
			// English and any language without its own case fall back to the enUS string.
			case GameLanguage.ENGLISH:
			default:
				return enUS;
			case GameLanguage.PORTUGUESE:
				return ptPT;
			case GameLanguage.SPANISH:
				return esES;
			case GameLanguage.PORTUGUESE_BRAZIL:
				return ptBR;
			case GameLanguage.CHINESE_TRADITIONAL:
				return zhTW;
			case GameLanguage.CHINESE_SIMPLIFIED:
				return zhCN;
			}
		}
	}
}

public class TextConfigTable : ScriptableObject
{
	// Serializble Datas.
	public TextConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, TextConfig> _searchDic;

	private Dictionary<int, TextConfig> searchDic
	{
		get {
			if (_searchDic == null) {
				_searchDic = new Dictionary<int, TextConfig>();
				foreach (TextConfig config in configs) {
					_searchDic[config.id] = config;
				}
			}
			return _searchDic;
		}
	}

    public TextConfig GetConfig(int id)
    {
		// No check here: a missing id throws KeyNotFoundException, whereas GetText logs the id and
		// returns an empty string.
		return searchDic[id];
	}

	public string GetText(int id)
	{
		if (!searchDic.ContainsKey(id))
		{
			Debug.LogError("Misss " + id);
			return string.Empty;
		}
		return this.searchDic[id].textContent;
	}
}
