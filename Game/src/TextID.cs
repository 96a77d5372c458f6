namespace TableConfig
{
	/// <summary>
	/// Text table ids of the tutorial texts.
	/// </summary>
	public enum TextID
	{
		TURORIAL_RE_WELCOME = 2211,
		Game_expectation = 2212,
		TURORIAL_HEAD = 2213,
		TURORIAL_CLICK = 2214,
		TURORIAL_CUE = 2215,
		TURORIAL_HINT = 2216,
		TURORIAL_ATTACK = 2217,
	}
}
