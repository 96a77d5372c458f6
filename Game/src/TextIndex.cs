/// <summary>
/// Text table ids of the ranking texts.
/// </summary>
public static class TextIndex
{
	public const int vocabulary_174 = 2202;
	public const int vocabulary_175 = 2201;
	public const int ranking_400 = 2203;
	public const int ranking_410 = 2206;
	public const int ranking_411 = 2205;
	public const int ranking_420 = 2204;
	public const int chips_rank = 2207;
	public const int wins_rank = 2208;
}
