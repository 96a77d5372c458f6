/// <summary>
/// A trophy's value is its cup config id minus one (TrophyManager.GetAllUnlockedTrophys).
/// INVALID means no trophy.
/// </summary>
public enum TrophyType
{
	INVALID = -1,
	SINGAPORE = 0,
	LONDON = 1,
	BERLIN = 2,
	TOKYO = 3,
	CHICAGO = 4,
	SHANGHAI = 5,
}
