/*
 * Feeds an EnhancedScroller with the portrait types that PortraitManager.IsDisplay allows, listing
 * owned or in-use-time types first. The list is built in Start before the delegate is set, and
 * rebuilt on every later enable so ownership changes show when the page reopens.
 */
using UnityEngine;
using PVPSdk;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;


public class ShopPortraitPage: MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public ShopPortraitItem itemPrefab;//prefab each cell represent

    private List<PortraitType> portraitList;
    /// <summary>
    /// Stays false until Start finishes, so the OnEnable that precedes the first Start does not
    /// rebuild or reload.
    /// </summary>
    private bool initialized = false;

    private void Start()
    {
        initializeDataList();

        scroller.Delegate = this;
        scroller.ReloadData(0);

        initialized = true;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return portraitList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 181f;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {

        var cellView = scroller.GetCellView(itemPrefab) as ShopPortraitItem;
        cellView.Initialize(portraitList[dataIndex]);
        return cellView;
    }

    private void initializeDataList()
    {
        // This is the fixed list of 13 candidate types. Its order is kept within each group
        // because no sort follows.
        List<PortraitType> appearedType = new List<PortraitType>
        {
            PortraitType.Default,
            PortraitType.Red,
            PortraitType.Blue,
            PortraitType.Orange,
            PortraitType.Green,
            PortraitType.Purple,
            PortraitType.Pink,
            PortraitType.Cheese,
            PortraitType.Wood,
            PortraitType.StarryNight,
			PortraitType.CopperMedal,
			PortraitType.SilverMedal,
			PortraitType.GoldMedal,
        };
        PortraitManager mgr = FrontEndUserData.portraitManager;
        appearedType.RemoveAll(x => ! mgr.IsDisplay(x));

        List<PortraitType> purchased = new List<PortraitType>(), notPurchased = new List<PortraitType>();

        foreach (PortraitType type in appearedType)
        {
            if (mgr.IsPurchased(type))
            {
                purchased.Add(type);
            }
            else if (mgr.InUseTime(type))
            {
                purchased.Add(type);
            }
            else
            {
                notPurchased.Add(type);
            }
        }

        // Example: candidates Default (owned), Red (not owned) and Blue (in use time) give
        // Default, Blue, Red.
        portraitList = new List<PortraitType>();
        portraitList.AddRange(purchased);
        portraitList.AddRange(notPurchased);
    }

    private void OnEnable()
    {
        if (initialized)
        {
            initializeDataList();
            scroller.ReloadData(0);
        }
    }
}
