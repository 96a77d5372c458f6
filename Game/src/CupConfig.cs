/*
 * Serializable cup settings whose duration and display name are computed on each read: hours
 * become a TimeSpan, and the text id is resolved through the shared runtime text table.
 */
using System;

[System.Serializable]
public class CupConfig
{
    public int id;
    public string name;
    public string image;
    public int won;
    public int effectChip;
    public int effectEXP;
    public int effectReturn;
    public int displayNameTextID;
    public int activeHours;

    public TimeSpan activeTime
    {
        get
        {
            return TimeSpan.FromHours(activeHours);
        }
    }

    public string displayName
    {
        get
        { return RuntimeGameConfigs.instance.text.GetText(displayNameTextID); }
    }
}
