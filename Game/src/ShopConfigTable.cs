/*
 * Finds shop configs by id, by store identifier, or by Chip or Gold type. The id dictionary is
 * built on first access; the other lookups scan the serialized array in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopConfigTable : ScriptableObject
{
	// Serializble Datas.
	public ShopConfig[] configs;
	
	// Runtime purpose.
	private Dictionary<int, ShopConfig> _dic;
	private Dictionary<int, ShopConfig> dic
    {
		get
        {
			if (this._dic == null)
			{
				this._dic = new Dictionary<int, ShopConfig>();
				foreach (ShopConfig config in this.configs)
				{
					this._dic[config.id] = config;
				}
			}
			return this._dic;
		}
	}

	public ShopConfig GetConfig(int id)
    {
		// A missing id throws ArgumentException.
		if (!this.dic.ContainsKey(id))
        {
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
        }
		return this.dic[id];
	}

	public ShopConfig GetConfigByStoreIdentifier(string targetIdentifier)
    {
		foreach (ShopConfig config in this.configs)
        {
			// The first match wins; with no match the method throws rather than returning null.
			if (config.storeIdentifier.Equals(targetIdentifier))
            {
				return config;
            }
        }
		throw new Exception("Can't find store identifier " + targetIdentifier);
	}

	public List<IShopConfig> GetChipConfigs()
	{
		List<IShopConfig> chipConfigs = new List<IShopConfig>();
		
		// The foreach casts each ShopConfig to IShopConfig; the type check is exact and
		// case-sensitive.
		foreach (IShopConfig config in configs)
		{
			if (config.type.Equals("Chip"))
				chipConfigs.Add(config);
		}
		
		return chipConfigs;
	}
	
	public List<IShopConfig> GetGoldConfigs()
	{
		List<IShopConfig> goldConfigs = new List<IShopConfig>();
		
		foreach (IShopConfig config in configs)
		{
			if (config.type.Equals("Gold"))
				goldConfigs.Add(config);
		}
		
		return goldConfigs;
	}
}
