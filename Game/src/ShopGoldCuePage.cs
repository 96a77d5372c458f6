/*
 * Cue page for cues priced in gold. CanAdd keeps only cues whose gold is above 0, where the base
 * page keeps only gold of 0. Owned cues are sorted by gold from highest to lowest, and unowned
 * cues from lowest to highest.
 */
using UnityEngine;
using System.Collections.Generic;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class ShopGoldCuePage : ShopCuePage {
	protected override void Start(){
		base.Start ();
	}
	protected override bool CanAdd(CueConfig cueConfig){
		if (cueConfig.gold > 0)
			return true;
		return false;
	}

	protected override void Sort(List<CueConfig> purchased,List<CueConfig> notPurchased){
		purchased.Sort (new System.Comparison<CueConfig> (CueManager.GoldDescending));
		notPurchased.Sort (new System.Comparison<CueConfig> (CueManager.GoldAscending));
	}
}
