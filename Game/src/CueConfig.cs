/*
 * A serializable record of one cue's settings: prices, raw stats, grade labels, unlock level, shop
 * flag and a text id. Computed properties turn the grade labels into numeric levels through one
 * shared helper, scale aim and spin to fractions, and fetch the display name from the runtime text
 * table. A static comparer orders cues by unlock level.
 */
using System;

[Serializable]
public class CueConfig
{
    public int id;
    public int weight;
    public string name;
    public string quality;
    public string spriteName;
    public string qualitySpriteName;

    public int chip;
    public int gold;

    public int force;
    public int spin;
    public int aim;
    public int time;
    public int exp;
    public int prize;

    public string forceDisplay;
    public string spinDisplay;
    public string aimDisplay;
    public string timeDisplay;
    public string expDisplay;
    public string prizeDisplay;

    public int level;


    public int display;

    public int displayNameTextID;


    public float timeLimitHour;
    /// <summary>
    /// A label of "B+" gives 9 and a label of "12" gives 12.
    /// </summary>
    public int forceLevel
    {
        get
        {
            return getLevelByLevelName(forceDisplay);
        }
    }
    public int spinLevel
    {
        get
        {
            return getLevelByLevelName(spinDisplay);
        }
    }
    public int aimLevel
    {
        get
        {
            return getLevelByLevelName(aimDisplay);
        }
    }
    public int timeLevel
    {
        get
        {
            return getLevelByLevelName(timeDisplay);
        }
    }


    /// <summary>
    /// The position in this array is the level, so reordering or inserting grades shifts every
    /// derived level.
    /// </summary>
    readonly string[] levelNames = new string[] { "F", "F+", "E", "E+", "D", "D+", "C", "C+", "B", "B+", "A", "A+", "S", "SS", "SSS" };

    public string displayName
    {
        get
        {
            // Needs RuntimeGameConfigs.instance and its text table to be set before this is read.
            return RuntimeGameConfigs.instance.text.GetText(displayNameTextID);
        }
    }

    public bool isDisplayInShop
    {
        get
        {
            // Only the value 1 shows the cue, and any other value hides it.
            return display == 1;
        }
    }

    public float aimPercentage
    {
        get
        {
            // An aim of 75 gives 0.75.
            return aim * 0.01f;
        }
    }

    public float spinValue
    {
        get
        {
            return spin * 0.01f;
        }
    }

    public static int UnlockLevelAscending(CueConfig left, CueConfig right)
    {
        // Null configs sort before every non-null one. Equal levels return 0, so this comparer
        // does not fix their relative order.
        if (left == null && right == null) { return 0; }
        if (left == null) { return -1; }
        if (right == null) { return +1; }

        return left.level.CompareTo(right.level);
    }


    /// <summary>
    /// Reads the label as a whole number after trimming spaces, else as a grade from levelNames,
    /// whose index is its level ("F" 0, "B" 8); any other label gives 0. A null label throws from
    /// Trim.
    /// </summary>
    private int getLevelByLevelName(string levelDisplayName)
    {
        int value = 0;
        if(int.TryParse(levelDisplayName.Trim(), out value))
        {
            return value;
        }
        value = Array.IndexOf(levelNames, levelDisplayName.Trim());
        return value < 0 ? 0 : value;
    }

    
}
