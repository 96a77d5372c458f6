/*
 * Asset holding quest and cue rows. Each lookup scans its array in order and returns the first
 * match, or null when there is none, so a duplicate id resolves to the earliest entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuestConfigTable : ScriptableObject
{
    public QuestInfo[] questConfigs;
    public QuestCueInfo[] questCues;

    /// <summary>
    /// Builds a new list on each call and keeps the array order.
    /// </summary>
    public List<QuestInfo> GetQuests(QuestDifficulty difficulty)
    {
        var result = new List<QuestInfo>();

        for (int i = 0; i < questConfigs.Length; i++)
        {
            if (questConfigs[i].difficulty == difficulty)
            {
                result.Add(questConfigs[i]);
            }
        }
        return result;
    }

    /// <summary>
    /// The three difficulty pools are rebuilt from questConfigs on every call.
    /// </summary>
    public List<QuestInfo> GetRandomQuests()
    {
        var result = new List<QuestInfo>();
        // Draws two low, two middle and one high difficulty quest, and appends them in that order.
        result.AddRange(Util.GetRandomElements(GetQuests(QuestDifficulty.Low), 2));
        result.AddRange(Util.GetRandomElements(GetQuests(QuestDifficulty.Middle), 2));
        result.AddRange(Util.GetRandomElements(GetQuests(QuestDifficulty.High), 1));

        return result;
    }

    public QuestCueInfo GetQuestCue(int id)
    {
        for (int i = 0; i < questCues.Length; i++)
        {
            if (questCues[i].id == id)
            {
                return questCues[i];
            }
        }

        return null;
    }

    public QuestInfo GetQuestInfo(int id)
    {
        for (int i = 0; i < questConfigs.Length; i++)
        {
            if (questConfigs[i].id == id)
            {
                return questConfigs[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches on the cue field rather than on id, unlike GetQuestCue.
    /// </summary>
    public QuestCueInfo GetQuestCueFromCueId(int cueId)
    {
        for (int i = 0; i < questCues.Length; i++)
        {
            if (questCues[i].cue == cueId)
            {
                return questCues[i];
            }
        }
        return null;
    }

    public int questCueCount { get { return questCues.Length; } }
}
