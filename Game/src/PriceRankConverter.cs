/*
 * Converts between seven store price points and ranks 1 to 7, with maxRank as the top rank. A
 * price matching none of them logs and gives rank 0, while RankToPrice maps 0 to zero and throws
 * outside 0..7.
 */
using System;
using UnityEngine.Purchasing;
using UnityEngine;
using ValtaLin;

public static class PriceRankConverter
{
	public static int maxRank = 7;
	public static int PriceToRank(float price)
	{
		// The comparison is approximate because these float prices are not exact in binary.
		if(Mathf.Approximately(price, 0.99f))
		{
			return 1;
		}
		if(Mathf.Approximately(price, 1.99f))
		{
			return 2;
		}
		if(Mathf.Approximately(price, 4.99f))
		{
			return 3;
		}
		if(Mathf.Approximately(price, 9.99f))
		{
			return 4;
		}
		if(Mathf.Approximately(price, 19.99f))
		{
			return 5;
		}
		if(Mathf.Approximately(price, 49.99f))
		{
			return 6;
		}
		if(Mathf.Approximately(price, 99.99f))
		{
			return 7;
		}
		Debug.Log("Unknown price " + price);
		return 0;
	}

	public static float RankToPrice(int rank)
	{
		switch(rank)
		{
		case 0:
			return 0.00f;
		case 1:
			return 0.99f;
		case 2:
			return 1.99f;
		case 3:
			return 4.99f;
		case 4:
			return 9.99f;
		case 5:
			return 19.99f;
		case 6:
			return 49.99f;
		case 7:
			return 99.99f;
		default:
			throw new Exception("Unknown price rank " + rank);
		}
	}
}
