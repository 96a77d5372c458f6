/// <summary>
/// key1 of QuestType.Buy quests: what was bought.
/// </summary>
public static class BuyType
{
	public const int Cue = 1;
}
