using System;
using UnityEngine;

/// <summary>
/// Ranges a robot opponent's statistics are drawn from (rates in percent); achievement holds
/// underscore-separated achievement ids, and a cupID above 0 a TrophyType value the robot holds.
/// </summary>
[Serializable]
public class AIPropertyConfig
{
	public int id;
	public int minTotalExp;
	public int maxTotalExp;
	public int minGameWon;
	public int maxGameWon;
	public int minWinRate;
	public int maxWinRate;
	public int minBallPotted;
	public int maxBallPotted;
	public int minClearance;
	public int maxClearance;
	public int minCombo;
	public int maxCombo;
	public int minWinStreak;
	public int maxWinStreak;
	public int minEscapeRate;
	public int maxEscapeRate;
	public string achievement;
	public int cupID;
}

public class AIPropertyConfigTable : ScriptableObject
{
	// Serializble Datas.
	public AIPropertyConfig[] configs;
}
