/// <summary>
/// Five pages with explicit values 0 to 4, so an uninitialized value is None.
/// </summary>
public enum QuestLinkPage
{
	None = 0,
	Battle = 1,
	Shop = 2,
	Spin = 3,
	WatchVideo = 4
}
