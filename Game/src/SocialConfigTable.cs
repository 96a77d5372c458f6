/*
 * Defines social reward entries and a table that finds them by id through a dictionary built on
 * first access.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class SocialConfig
{
	public int id;
    public int prizeChip;
    public int prizeCue;

	public bool haveCue
    {
        get
        {
            // Any positive cue id counts as a cue prize.
            return prizeCue > 0;
        }
    }
	
    public GameMoney amount
    {
        get
        {
            // Returns a new GameMoney on each read, holding the chip prize and a zero second
            // amount.
            return new GameMoney(this.prizeChip, 0);
        }
    }
}

public class SocialConfigTable : ScriptableObject
{
	// Serializble Datas.
	public SocialConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, SocialConfig> _searchDic;
	private Dictionary<int, SocialConfig> searchDic
    {
		get
        {
			if (this._searchDic == null)
			{
				this._searchDic = new Dictionary<int, SocialConfig>();
				foreach (SocialConfig config in this.configs)
				{
					this._searchDic[config.id] = config;
				}
			}
			return this._searchDic;
		}
	}
	
	public SocialConfig GetConfigByID(int id)
	{
		// A missing id throws KeyNotFoundException.
		return this.searchDic[id];
	}
}
