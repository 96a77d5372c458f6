/*
 * Drives a shop panel with six sub-pages: chip, gold, cue, gold cue, portrait and chat. Each
 * toggle handler, when switched on, activates its page and deactivates the other five. It also
 * hides the not-enough marks for the other currencies. GoToCuePage sends a recommended cue to the
 * gold cue page when its config has a gold price above zero, and to the regular cue page
 * otherwise. Opening fades the panel in after keeping it transparent for one frame. Closing, from
 * a button or the back handler set in Awake, fades it out, waits half a second, then pops it from
 * UIMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour {
	public GameObject cuePage;
	public GameObject goldCuePage;
	public GameObject portraitPage;
	public GameObject chipPage;
	public GameObject goldPage;
	public GameObject chatPage;
	public Toggle chipToggle;
	public Toggle goldToggle;
	public Toggle cueToggle;
	public Toggle goldCueToggle;
	public GameObject chipNotEnoughMarkObj;
	public GameObject goldNotEnoughMarkObj;
	public GameObject freeChipButton;

	/// <summary>
	/// Write-only; the value shows or hides the mark object.
	/// </summary>
	public bool chipNotEnoughMark {
		set { chipNotEnoughMarkObj.SetActive(value); }
	}

	public bool goldNotEnoughMark {
		set { goldNotEnoughMarkObj.SetActive(value); }
	}



	public void ClosePanel(){
		StartCoroutine(panelClose());
	}

	public void OpenFreeChipPanel(){
		GameSound.Play(GameSoundType.Tap);
		SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FreeChipPanel);
	}

	public void GoToBuyChipPage(){
		chipToggle.isOn = true;
		GameSound.Play(GameSoundType.Tap);
	}

	public void GoToBuyGoldPage(){
		goldToggle.isOn = true;
		GameSound.Play(GameSoundType.Tap);
	}

	/// <summary>
	/// The default of -1, or any value of zero or less, skips the config lookup and passes the id
	/// unchanged to the regular cue page. For example, an id of 5 whose config has gold 0 also
	/// lands on the regular cue page.
	/// </summary>
	public void GoToCuePage(int recommendCueID = -1){
		FrontEndUserData.cueManager.CheckGiveCueTimeOut();
		if(recommendCueID > 0)
		{
			CueConfig cueConfig = RuntimeGameConfigs.instance.cue.GetConfig(recommendCueID);
			if(cueConfig != null && cueConfig.gold > 0)
			{
				goldCuePage.GetComponent<ShopCuePage>().ShowRecommendCue(recommendCueID);
				goldCueToggle.isOn = true;
				GoldCuePageToggle(true);
				// Gold-priced cues are recommended on the gold cue page, not the regular one.
				return;
			}
			
		}
		cuePage.GetComponent<ShopCuePage>().ShowRecommendCue(recommendCueID);
		cueToggle.isOn = true;
	}

	public void ChipPageToggle(bool isOn){
		if(isOn){
			goldCuePage.SetActive(false);
			cuePage.SetActive(false);
			portraitPage.SetActive(false);
			chipPage.SetActive(true);
			goldPage.SetActive(false);
			chatPage.SetActive(false);
			// Only the gold mark is cleared, so a chip shortage mark stays visible on the chip
			// page.
			goldNotEnoughMark = false;
		}
	}
	public void GoldPageToggle(bool isOn){
		if(isOn){
			goldCuePage.SetActive(false);
			cuePage.SetActive(false);
			portraitPage.SetActive(false);
			chipPage.SetActive(false);
			goldPage.SetActive(true);
			chatPage.SetActive(false);
			// Only the chip mark is cleared, so a gold shortage mark stays visible on the gold
			// page.
			chipNotEnoughMark = false;
		}
	}
	public void CuePageToggle(bool isOn){
		if(isOn){
			cuePage.SetActive(true);
			goldCuePage.SetActive(false);
			portraitPage.SetActive(false);
			chipPage.SetActive(false);
			goldPage.SetActive(false);
			chatPage.SetActive(false);
			chipNotEnoughMark = false;
			goldNotEnoughMark = false;
		}
	}
	
	public void GoldCuePageToggle(bool isOn){
		if(isOn){
			goldCuePage.SetActive(true);
			cuePage.SetActive(false);
			portraitPage.SetActive(false);
			chipPage.SetActive(false);
			goldPage.SetActive(false);
			chatPage.SetActive(false);
			chipNotEnoughMark = false;
			goldNotEnoughMark = false;
		}
	}
	
	public void PortraitPageToggle(bool isOn){
		if(isOn){
			cuePage.SetActive(false);
			goldCuePage.SetActive(false);
			portraitPage.SetActive(true);
			chipPage.SetActive(false);
			goldPage.SetActive(false);
			chatPage.SetActive(false);
			chipNotEnoughMark = false;
			goldNotEnoughMark = false;
		}
	}
	public void ChatPageToggle(bool isOn){
		if(isOn){
			cuePage.SetActive(false);
			goldCuePage.SetActive(false);
			portraitPage.SetActive(false);
			chipPage.SetActive(false);
			goldPage.SetActive(false);
			chatPage.SetActive(true);
			chipNotEnoughMark = false;
			goldNotEnoughMark = false;
		}
	}

	public void DisableFreeChipButton()
	{
		freeChipButton.SetActive(false);
	}

	void Awake(){
		GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
	}

	void OnEnable(){
		GetComponent<Animator>().SetBool("FadeFlag", true);
		// The canvas is kept transparent for a frame before it is shown.
		StartCoroutine(delayDisplayOneFrame());
		freeChipButton.SetActive(true);
		// Clears any recommendation left over from an earlier opening.
		cuePage.GetComponent<ShopCuePage>().recommendCueID = -1;
		GameSound.Play(GameSoundType.Change);
	}

	IEnumerator panelClose(){
		GameSound.Play(GameSoundType.Tap, GameSoundType.Change);
		GetComponent<Animator>().SetBool("FadeFlag", false);
		// The half-second wait gives the fade-out time to run before the panel is popped.
		yield return new WaitForSeconds(0.5f);
		SingleClass<UIMgr>.GetInstance().PopPanel();
	}

	IEnumerator delayDisplayOneFrame(){
		this.GetComponent<CanvasGroup>().alpha = 0;
		// Yielding 0 resumes the coroutine on the next frame.
		yield return 0;
		this.GetComponent<CanvasGroup>().alpha = 1;
	}
}
