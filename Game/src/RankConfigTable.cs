/*
 * Holds rank display entries and leaderboard prize bands. Each prize band covers an inclusive rank
 * range for one leaderboard type. A band can name a frame, which is resolved through the portrait
 * table by id.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class RankConfig
{
    public int id;
    public string level;
    public string name;
    public string path;
}

[Serializable]
public class RankPrize
{
    public int id;
    public LeaderboardType type;
    public int min;
    public int max;
	public int frameId;
    public int chips;
    public int gold;

    public string frame
    {
        get
        {
            // Id 0 means no frame; any other id missing from the portrait table also yields an
            // empty string.
            if (frameId == 0)
            {
                return string.Empty;
            }
            else
            {
                PortraitConfig frameConfig = RuntimeGameConfigs.instance.portrait.GetConfig(frameId);
                return (frameConfig != null) ? frameConfig.image2Name : string.Empty;
            }
        }
    }

	public string frameName
	{
		get
		{
			// Id 0 is looked up like any other id here, giving an empty name unless a portrait has
			// id 0.
			PortraitConfig frameConfig = RuntimeGameConfigs.instance.portrait.GetConfig(frameId);
			return (frameConfig != null) ? frameConfig.displayName : string.Empty;
		}
	}
}

public class RankConfigTable : ScriptableObject
{
    // Serializble Datas.
    public RankConfig[] configs;
	public RankPrize[] prizes;

	// Runtime purpose.
	private Dictionary<int, RankConfig> _dic;
    private Dictionary<int, RankConfig> dic
	{
		get	{
			if (this._dic == null)
			{
				this._dic = new Dictionary<int, RankConfig>();
				foreach (RankConfig config in this.configs)
				{					
					this._dic[config.id] = config;
				}
			}
            return this._dic;
		}
	}

    public int maxRank
    {
        get
        {            
			// Takes the max of the last prize entry, so the array must end with the band reaching
			// the deepest rank; an empty array throws IndexOutOfRangeException.
			return this.prizes[this.prizes.Length - 1].max;
        }
    }

	public RankConfig GetConfig(int id)
    {
		if (!this.dic.ContainsKey(id))
        {
			throw new ArgumentException(string.Format("ID {0} is not exist in config data.", id));
        }
		return this.dic[id];
	}

	public RankPrize GetPrize(int rank, LeaderboardType rankType)
    {
		for (int i = 0; i < this.prizes.Length; i++)
        {
			// Both bounds are inclusive: min 4 and max 10 match ranks 4 through 10. The first
			// match in array order wins, and null means no band fits.
			if (this.prizes[i].type == rankType && this.prizes[i].min <= rank && this.prizes[i].max >= rank)
			{
				return this.prizes[i];
			}
		}
        return null;
    }

	public List<RankPrize> GetPrizeList(LeaderboardType rankType)
    {
        List<RankPrize> list = new List<RankPrize>();
		for (int i = 0; i < this.prizes.Length; i++)
        {
			if (this.prizes[i].type == rankType)
            {
				list.Add(this.prizes[i]);
            }
        }
		return list;
    }
}
