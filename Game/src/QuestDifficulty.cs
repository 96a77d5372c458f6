/// <summary>
/// Four difficulty levels numbered 0 to 3 in declared order, so an unset value defaults to None.
/// </summary>
public enum QuestDifficulty
{
	None,
	Low,
	Middle,
	High
}
