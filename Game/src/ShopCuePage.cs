/*
 * Builds the list of cue configs an EnhancedScroller shows, and serves its cells as the scroller's
 * delegate. Start, OnEnable, ShowRecommendCue and Refresh each rebuild cueList through
 * initializeCueList before ReloadData asks for the count, sizes and cells. A subclass page can
 * override the virtual CanAdd and Sort to keep a different subset of cues and order it
 * differently.
 */
using UnityEngine;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;

public class ShopCuePage : MonoBehaviour, IEnhancedScrollerDelegate {
	public EnhancedScroller scroller;
	public ShopCueItem itemPrefab; //prefab each cell represent
	List<CueConfig> cueList;
	/// <summary>
	/// Stays false until Start finishes. Unity calls OnEnable before the first Start, so this flag
	/// stops that call from rebuilding and reloading before the delegate is set.
	/// </summary>
	bool initialized = false;
	// Use this for initialization
	protected virtual void Start () {
		initializeCueList ();
		
		scroller.Delegate = this;
		scroller.ReloadData (0);
		initialized = true;
	}

	void OnEnable(){
		if (initialized) {
			initializeCueList ();
			scroller.ReloadData (0);
		}
	}

	/// <summary>
	/// A value of -1 means no cue is recommended. Any other value is kept and reused by every later
	/// rebuild, including Refresh and OnEnable.
	/// </summary>
	public int recommendCueID = -1;
	public void ShowRecommendCue(int recommendCueID){
		this.recommendCueID = recommendCueID;
		initializeCueList ();
		scroller.ReloadData (0);
	}
	public int GetNumberOfCells(EnhancedScroller scroller) {
		return cueList.Count;
	}
	
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex) {
		return 181f;
	}
	
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex) {
		var cellView = scroller.GetCellView (itemPrefab) as ShopCueItem;
		
		cellView.Initialize (cueList[dataIndex], recommendCueID == cueList[dataIndex].id);
		return cellView;
	}
	
	public void ClickCueInfo(Animator animator){
		animator.Play ("Anim_Window-In");
	}

	/// <summary>
	/// The base page accepts only cues whose gold is 0. Every source in initializeCueList is
	/// filtered through this check.
	/// </summary>
	protected virtual bool CanAdd(CueConfig cueConfig){
		if (cueConfig.gold == 0)
			return true;
		return false;
	}

	public void Refresh(){
		initializeCueList ();
		scroller.ReloadData (0);
	}

	/// <summary>
	/// The result lists the recommended cue first, then the purchased cues sorted, then the
	/// unpurchased cues sorted. Example: the display list has A (bought), B (not bought) and C (the
	/// give-cue id, not bought), and recommendCueID is D. The result is D, then sorted [A, C], then
	/// [B]. C is skipped in the first loop and is added by the tip step instead.
	/// </summary>
	private void initializeCueList()
	{
		List<CueConfig> purchased = new List<CueConfig>();
		List<CueConfig> notPurchased = new List<CueConfig> ();
		
		int tipId = FrontEndUserData.cueManager.GetGiveCue();
		
		foreach (CueConfig shopCue in RuntimeGameConfigs.instance.cue.GetShopDisplayList())
		{
			if (recommendCueID != -1 && shopCue.id == recommendCueID)
				continue;
			if (FrontEndUserData.cueManager.IsCueAlreadyBought(shopCue.id))
			{
				if(CanAdd(shopCue))
					purchased.Add(shopCue);
			}
			else if (shopCue.id != tipId)
			{
				if(CanAdd(shopCue))
					notPurchased.Add(shopCue);
			}
		}
		
		//无法使用的特殊杆子，只要已购买就显示在列表。
		foreach (CueConfig shopCue in RuntimeGameConfigs.instance.cue.GetShopNotDisplayList()){
			if (recommendCueID != -1 && shopCue.id == recommendCueID)
				continue;
			if(FrontEndUserData.cueManager.IsCueAlreadyBought(shopCue.id) && CanAdd(shopCue)){
				purchased.Add(shopCue);
				// This applies only to owned hidden cues priced in gold that have no use time yet.
				// It sets timeLimitHour on the returned config object to 168 and records a use
				// time.
				if(shopCue.gold > 0 && FrontEndUserData.cueManager.GetUseTime(shopCue.id) <= 0){
					shopCue.timeLimitHour = 168;
					FrontEndUserData.cueManager.SetUseTime(shopCue.id);
				}
			}
		}
		
		//引导获得的杆子
		QuestCueInfo[] cues = RuntimeGameConfigs.instance.questConfig.questCues;
		foreach (QuestCueInfo cueInfo in cues)
		{
			if (recommendCueID != -1 && cueInfo.cue == recommendCueID)
				continue;
			if (FrontEndUserData.questManager.HaveTakenCue(cueInfo.cue))
			{
				CueConfig cueConfig = RuntimeGameConfigs.instance.cue.GetConfig(cueInfo.cue);
				if(cueConfig != null && CanAdd(cueConfig) ) //for debug开关对应的 杆子
					purchased.Add(cueConfig);
			}
		}
		
		//小贴士显示给我的杆子
		if (tipId > 0 && tipId != recommendCueID && ! FrontEndUserData.cueManager.IsCueAlreadyBought(tipId))
		{
			CueConfig tipCueConfig = RuntimeGameConfigs.instance.cue.GetConfig(tipId);
			if(CanAdd(tipCueConfig))
				purchased.Add(tipCueConfig);
		}
		
		Sort (purchased, notPurchased);
		
		cueList = new List<CueConfig>();

		// The recommended cue is added only here and is still subject to CanAdd. When present, it
		// sits at index 0.
		if (recommendCueID != -1) {
			CueConfig cueConfig = RuntimeGameConfigs.instance.cue.GetConfig(recommendCueID);
			if(CanAdd(cueConfig))
				cueList.Add (cueConfig);
		}
		cueList.AddRange(purchased);
		cueList.AddRange(notPurchased);
	}


	protected virtual void Sort(List<CueConfig> purchased,List<CueConfig> notPurchased){
		purchased.Sort (new System.Comparison<CueConfig> (CueManager.QualityDescending));
		notPurchased.Sort (new System.Comparison<CueConfig> (CueManager.LevelAscending));
	}
}
