/*
 * Checks whether a server time falls inside a sale's window. Both time strings are parsed again
 * with the invariant culture on every call and compared as ticks against the server ticks passed
 * in, so each call pays for two parses and the table itself keeps no state.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// A sale with two commodities, open from beginTime to endTime ("yyyy-MM-dd HH:mm:ss", server clock).
/// </summary>
[Serializable]
public class ActivityModelConfig
{
	public int id;
	public string beginTime;
	public string endTime;
	public string imageBG;
	public string imageCommodity1;
	public string commodityMultiple1;
	public int commodityOffer1;
	public int commodityButton1;
	public int shopID1;
	public int countLimit1;
	public string imageCommodity2;
	public string commodityMultiple2;
	public int commodityOffer2;
	public int commodityButton2;
	public int shopID2;
	public int countLimit2;

	static long ticksOf(string time)
	{
		return DateTime.Parse(time, CultureInfo.InvariantCulture).Ticks;
	}

	/// <summary>
	/// The window is half-open: a serverTicks equal to the end tick already counts as outside.
	/// </summary>
	public bool InActivityTime(long serverTicks)
	{
		return ticksOf(beginTime) <= serverTicks && serverTicks < ticksOf(endTime);
	}

	public TimeSpan TimeToEnd(long serverTicks)
	{
		// The span is negative once the end has passed; callers that show a countdown get a
		// negative value after the sale is over.
		return new TimeSpan(ticksOf(endTime) - serverTicks);
	}
}

public class ActivityModelConfigTable : ScriptableObject
{
	// Serializble Datas.
	public ActivityModelConfig[] configs;
}
