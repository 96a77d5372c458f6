/*
 * Feeds the quest list to an EnhancedScroller as its delegate. Init takes the quest manager's last
 * refreshed list, writes the active points as "value/threshold" and reloads the scroller at
 * position 0. The scroller then asks for the cell count and builds each row from the quest prefab
 * at a fixed height of 181.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using System;
using UnityEngine.UI;

public class QuestPage : MonoBehaviour, IEnhancedScrollerDelegate
{
	public QuestPanel questPanel;
    public EnhancedScroller scroller;
    public QuestItem questItemPrefab;

    private List<QuestInfo> _questList;

    public Text txtActivePoints;

	// Use this for initialization
	void Start ()
    {
        scroller.Delegate = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    #region IEnhancedScrollerDelegate  
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // _questList stays null until Init runs, so the scroller must not load data before Init.
        return _questList.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return 181;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        QuestItem item = scroller.GetCellView(questItemPrefab) as QuestItem;
        // Cell views are recycled, so the back-reference and the quest data are set again on every
        // fetch.
        item.questPage = this;
        item.Init(_questList[dataIndex]);
        return item;
    }
    #endregion

    public void Init(bool bRefresh)
    {
        _questList = FrontEndUserData.questManager.lastRefreshQuests;
        RefreshPoints();
        scroller.ReloadData(0);
    }

    private void RefreshPoints()
    {
        QuestManager questMgr = FrontEndUserData.questManager;
        txtActivePoints.text = questMgr.actiateVale + "/" + questMgr.questCueInfo.activeValue;
    }
}
