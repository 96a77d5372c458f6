/*
 * Static helpers: reverse a mesh's triangle winding, format integer strings with thousands
 * separators and B or M suffixes, pick random list elements, and test whether two dates fall in
 * the same Monday-to-Sunday week.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Util 
{
	public static void ReversalNormal(MeshFilter mf)
	{
		int[] triangles = mf.mesh.triangles;
		int tmpIndex = 0;
		// Swapping the second and third index of each triangle reverses its winding and so the
		// side it faces; the array is written back to apply the change.
		for (int i = 0; i < triangles.Length; i++)
		{
			if (i % 3 != 0)
				continue;
			tmpIndex = triangles[i + 1];
			triangles[i + 1] = triangles[i + 2];
			triangles[i + 2] = tmpIndex;
		}
		mf.mesh.triangles = triangles;
	}

	public static string FormatDigit(string digitStr)
	{
		string unitStr = string.Empty;
		if (!string.IsNullOrEmpty(digitStr))
		{
			string[] tempArray = digitStr.Split('.');

			int million = 1000000;
			int billion = 1000000000;
			long value = long.Parse(tempArray[0]);
			// Only a whole positive number that is an exact multiple of a billion or a million is
			// shortened: "3000000" becomes "3M" and "2000000000" becomes "2B", while "3500000"
			// stays as it is.
			if (tempArray.Length == 1 && value > 0)
			{
				if (value % billion == 0)
				{
					value /= billion;
					unitStr = unitStr + "B";
				}
				else if (value % million == 0)
				{
					value /= million;
					unitStr = unitStr + "M";
				}
			}

			string mStr = value.ToString();
			// Commas go in from the right every three digits, and j counts those already inserted
			// so they don't shift the count: "1234567" becomes "1,234,567". For negatives the
			// bound stops before the minus sign, giving "-1,234".
			for (int i = mStr.Length - 1, j = 0; i > (value < 0 ? 1 : 0); i--)
			{
				if ((mStr.Length - i - j) % 3 == 0)
				{
					mStr = mStr.Insert(i, ",");
					j++;
				}
			}
			unitStr = mStr + unitStr;
			// A decimal part is appended unchanged, and such input never gets a suffix.
			if (tempArray.Length > 1)
			{
				unitStr = unitStr + "." + tempArray[1];
			}
		}
		return unitStr;
	}

	public static List<T> GetRandomElements<T>(List<T> list, int count)
	{
		System.Random rm = new System.Random(DateTime.Now.Millisecond);
		List<T> result = new List<T>();
		for (int i = 0; i < count; i++)
		{
			// Each pick comes from the unchosen front of the list, and the picked slot is refilled
			// with the last unchosen element, so nothing is picked twice; the passed list is
			// reordered in place, and count must not exceed its length.
			int index = rm.Next(0, list.Count - result.Count);
			result.Add(list[index]);
			list[index] = list[list.Count - result.Count];
		}
		return result;
	}

	/// <summary>
	/// Weeks run Monday to Sunday. Same week when the gap is less than the time since dtmE's
	/// Monday 00:00, with Sunday counted as day 7.
	/// </summary>
	public static bool IsInSameWeek(DateTime dtmS, DateTime dtmE)
	{
		TimeSpan ts = dtmE - dtmS;
		double days = ts.TotalDays;
		int weekVal = Convert.ToInt32(dtmE.DayOfWeek);
		if (weekVal == 0)
		{
			weekVal = 7;
		}
		// If dtmE is Wednesday at 06:00, the limit is 2.25 days, so any dtmS from Monday 00:00
		// onward counts as the same week.
		if (days < 7 && days < weekVal - 1 + dtmE.TimeOfDay.TotalDays)
		{
			return true;
		}
		return false;
	}

}
