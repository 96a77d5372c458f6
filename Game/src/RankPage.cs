/*
 * Builds one prize item per WON prize entry when it starts, then lets Refresh rewrite those same
 * items with either board's prizes.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankPage : MonoBehaviour
{
    public RankPrizeItem rankPrizeItemPrefab;
    private List<RankPrizeItem> _rankPrizeItems = new List<RankPrizeItem>();
    private List<RankPrize> _rankPrizeList;
	void Start () 
    {
        _rankPrizeList = RuntimeGameConfigs.instance.rank.GetPrizeList(LeaderboardType.WON);
        for (int i = 0; i < _rankPrizeList.Count; ++i)
        {
            RankPrizeItem prizeItem = GameObject.Instantiate(rankPrizeItemPrefab);
            // Assigning parent keeps the world transform, so the scale is reset to one afterwards.
            prizeItem.transform.parent = transform;
            prizeItem.GetComponent<RectTransform>().localScale = Vector3.one;
            prizeItem.Init(_rankPrizeList[i]);
            _rankPrizeItems.Add(prizeItem);
        }
	}
    public void Refresh(LeaderboardType type)
    {
        var list = RuntimeGameConfigs.instance.rank.GetPrizeList(type);
        // Only the shorter count is rewritten; items past it keep their earlier content, and no
        // items are added.
        int minLen = Mathf.Min(_rankPrizeItems.Count, list.Count);
        for (int i = 0; i < minLen; ++i )
        {
            var rankPrizeItem = _rankPrizeItems[i];
            rankPrizeItem.Init(list[i]);
        }
    }
}
