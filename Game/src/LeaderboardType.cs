/// <summary>
/// Chooses which leaderboard, CHIP or WON; the numeric values are fixed.
/// </summary>
public enum LeaderboardType
{
	CHIP = 0,
	WON = 1,
}
