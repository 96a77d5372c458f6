/// <summary>
/// Serializable quest data rows. QuestInfo stores text ids and resolves its name and content
/// through the runtime text table on each read, while QuestCueInfo holds only plain numbers.
/// </summary>
[System.Serializable]
public class QuestInfo
{
    public int id;
    public QuestDifficulty difficulty;
    public int contentTextId;
    public QuestType type;
    public int key1;
    public int key2;
    public int key3;
    public int number;
    public int activeValue;
    public int chips;
    public int gold;
    public QuestLinkPage linkPage;
    public int nameTextId;

    /// <summary>
    /// RuntimeGameConfigs.instance must already be set before this property is read.
    /// </summary>
    public string content
    {
        get
        {
            return RuntimeGameConfigs.instance.text.GetText(contentTextId);
        }
    }

    public string name
    {
        get
        {
            return RuntimeGameConfigs.instance.text.GetText(nameTextId);
        }
    }
}

[System.Serializable]
public class QuestCueInfo
{
    public int id;
    public int cue;
    public int activeValue;
    public int timeLimitHour;
}
