/*
 * Picks notification times so that each lands in a different one of three daytime windows: 10-14,
 * 14-18 and 18-22. AddTime keeps moving a requested time to the end of its window until it reaches
 * a daytime window that holds no earlier pick. GetTime returns the picks in the order they were
 * added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PushNotificationTimer
{
	private class Period
	{
		public DateTime begin;
		public DateTime end;
		public Period(DateTime begin, DateTime end)
		{
			this.begin = begin;
			this.end = end;
		}
	}

	private const int PERIOD_A_HOUR = 10;
	private const int PERIOD_B_HOUR = 14;
	private const int PERIOD_C_HOUR = 18;
	private const int PERIOD_D_HOUR = 22;

	private List<DateTime> times;

	public PushNotificationTimer()
	{
		times = new List<DateTime>();
	}

	public void AddTime(DateTime time)
	{
		Debug.Log("Begin add notification time " + time.ToString("MM.dd hh:mm"));
		while (true)
		{
			Period timePeriod = getTimePeriod(time);
			if (isPeriodOK(timePeriod))
			{
				Debug.Log("Finial add time as " + time.ToString("MM.dd hh:mm"));
				times.Add(time);
				break;
			}
			// Example: 23:30 falls in the 22:00-10:00 night window, so it becomes 10:00 the next
			// day. If a pick already sits in 10-14, it then becomes 14:00.
			time = timePeriod.end;
		}
	}

	public DateTime GetTime(int index)
	{
		return times[index];
	}

	private Period getTimePeriod(DateTime time)
	{
		if (time.Hour >= PERIOD_A_HOUR && time.Hour < PERIOD_B_HOUR)
		{
			return new Period(time.Date.AddHours(PERIOD_A_HOUR), time.Date.AddHours(PERIOD_B_HOUR));
		}
		else if (time.Hour >= PERIOD_B_HOUR && time.Hour < PERIOD_C_HOUR)
		{
			return new Period(time.Date.AddHours(PERIOD_B_HOUR), time.Date.AddHours(PERIOD_C_HOUR));
		}
		else if (time.Hour >= PERIOD_C_HOUR && time.Hour < PERIOD_D_HOUR)
		{
			return new Period(time.Date.AddHours(PERIOD_C_HOUR), time.Date.AddHours(PERIOD_D_HOUR));
		}
		else if (time.Hour >= PERIOD_D_HOUR)
		{
			return new Period(time.Date.AddHours(PERIOD_D_HOUR), time.Date.AddHours(PERIOD_A_HOUR + 24));
		}

		// Hours before 10 map to a window running from 22:00 of the previous day to 10:00.
		// isPeriodOK always rejects it, so early times move to 10:00.
		return new Period(time.Date.AddHours(-2), time.Date.AddHours(PERIOD_A_HOUR));
	}

	private bool isPeriodOK(Period period)
	{
		if (period.begin.Hour >= PERIOD_D_HOUR || period.begin.Hour < PERIOD_A_HOUR)
		{
			return false;
		}
		foreach (DateTime t in times)
		{
			if (t >= period.begin && t < period.end)
			{
				return false;
			}
		}
		return true;
	}
}
