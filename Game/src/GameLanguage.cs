/// <summary>
/// Stored as int in PlayerPrefs "LanguageSetting".
/// </summary>
public enum GameLanguage
{
	ENGLISH = 0,
	SPANISH = 1,
	PORTUGUESE = 2,
	PORTUGUESE_BRAZIL = 3,
	CHINESE_TRADITIONAL = 4,
	CHINESE_SIMPLIFIED = 5,
}
