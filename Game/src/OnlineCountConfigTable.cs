/*
 * Supplies online-count settings: a per-battle percentage and the refresh settings for the current
 * time of day. Times are compared as minutes since midnight, parsed from the configured strings.
 */
using System;
using UnityEngine;

[Serializable]
public class OnlineCountBattleConfig
{
	public int battleId;
	public float onlineCountPercent;
}

[Serializable]
public class OnlineCountRefreshConfig
{
	public string startTime;
	public string endTime;
	public int minCount;
    public int maxCount;
    public int refreshInterval;
}

public class OnlineCountConfigTable : ScriptableObject
{
	// Serializble Datas.
	public OnlineCountBattleConfig[] battleConfigs;
	public OnlineCountRefreshConfig[] refreshConfigs;
	
	public float GetBattleOnlineCountPercent(int battleId)
	{
		// The first matching battle id wins; an unknown id gives 0.
		for (int i=0; i<battleConfigs.Length; ++i)
        {
			if (battleConfigs[i].battleId == battleId)
            {
				return battleConfigs[i].onlineCountPercent;
            }
        }
		return 0;
	}

	public OnlineCountRefreshConfig GetOnlineCountRefreshConfig()
    {
        DateTime now = DateTime.Now;
        int nowHour = now.Hour;
        int nowMinute = now.Minute;
        int nowTotalMinutes = nowHour * 60 + nowMinute;

		// Keeps the last entry whose start time has passed, so entries are expected in ascending
		// start order. For example, starts 00:00, 08:00 and 20:00 at 09:30 (570 minutes) pick
		// index 1. Before every start, index 0 is used; an empty array throws
		// IndexOutOfRangeException.
		int refreshIndex = 0;
		for (int i=0; i<refreshConfigs.Length; ++i)
        {
			OnlineCountRefreshConfig config = refreshConfigs[i];
			
            int startTotalMinutes = GetTotalMinutes(config.startTime);
            int endTotalMinutes = GetTotalMinutes(config.endTime);

            if (nowTotalMinutes >= startTotalMinutes)
            {
				refreshIndex = i;
            }
        }
		return refreshConfigs[refreshIndex];
	}

    private int GetTotalMinutes(string time)
    {
		// A time-only string such as "08:30" parses and gives 510; an unparsable string throws
		// FormatException.
		DateTime formateDateTime = DateTime.Parse(time);
        int hour = formateDateTime.Hour;
        int minute = formateDateTime.Minute;
        return hour * 60 + minute;
    }
}
