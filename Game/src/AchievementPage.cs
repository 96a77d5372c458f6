/*
 * Builds the scrolling achievement list. On Start it collects the IDs of configs with isDisplay
 * set, sorts them with the manager's Ordering comparison, and registers itself as the scroller's
 * delegate. The scroller then asks it for a cell count, a row height and a filled cell per index.
 * While enabled, it reloads the list whenever a player custom-data update carries an "achievement"
 * key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PVPSdk;
using PVPSdk.PVP;
using EnhancedUI.EnhancedScroller;

public class AchievementPage : MonoBehaviour, IEnhancedScrollerDelegate
{
    public AchievementPageItem itemPrefab;

    public EnhancedScroller scroller;

    /// <summary>
    /// Display-filtered achievement IDs in sorted order; the scroller's dataIndex indexes straight
    /// into it.
    /// </summary>
    private List<int> achievementList;

    private AchievementManager mgr;

    public int GetNumberOfCells(EnhancedScroller scroller) {
        return achievementList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
        // Every row has the same fixed height.
        return 154f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
        var cell = scroller.GetCellView(itemPrefab) as AchievementPageItem;
        cell.Initialize(RuntimeGameConfigs.instance.achievement.GetConfigByID(achievementList[dataIndex]), mgr);
        return cell;
    }

    void Start() {
        mgr = FrontEndUserData.achievementManager;
        achievementList = new List<int>();
        foreach(var achievement in RuntimeGameConfigs.instance.achievement.configs)
        {
            if (!achievement.isDisplay)
            {
                continue;
            }

            achievementList.Add(achievement.id);
        }
        // Sorting happens only here, so reloads after data changes keep the Start order.
        achievementList.Sort(mgr.Ordering);

        scroller.Delegate = this;
        scroller.ReloadData();
    }

    void OnEnable()
    {
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += userCustomDataChanged;
    }

    void OnDisable()
    {
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler -= userCustomDataChanged;
    }

    private void userCustomDataChanged(int errorCode, NewCustomData data)
    {
        if (data.newData.ContainsKey("achievement"))
        {
            // Re-read so that cells rebuilt by the reload use the manager FrontEndUserData holds
            // now.
            mgr = FrontEndUserData.achievementManager;
            scroller.ReloadData();
        }
    }
}
