/*
 * Shows a celebration popup for a purchased or received cue, portrait, chips or gold, or for a
 * trophy, through static entry points. Each entry point calls initializePanel, which pushes a
 * CelebratePanel through UIMgr, hides the optional widgets and adds an inactive share panel. The
 * entry point then fills in sprites, text and sound for its case. When FB.IsLoggedIn is true, the
 * purchase and trophy cases also initialize the share panel with formatted text, an event trigger
 * tagged with the item type, and an image link. Closing fires the Animator's FadeOut trigger, and
 * FadeOutAnimationEnd pops the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Facebook.Unity;
public class CelebratePanel : MonoBehaviour {

	public Image purchasedItem;
	public Image secondaryItem;
	public ImageNumberFlexible itemAmount;
	public Text itemName;

	public Text panelTitle;
	public Text panelDescription;

	public Sprite chipSprite, goldSprite;
	public Sprite achievementIconBack;
	public AudioSource getChipSound;
	public AudioSource getGoldSound;
	public AudioSource getTrophySound;

	public SpriteCollection trophySprites;
	public SpriteCollection portraitSprites;
	public SpriteCollection cueSprites;

	public GameObject sharePrefab;
	public GameObject chipExplodeEffect;

	private Image achievementIcon;
	/// <summary>
	/// A new share panel is created for each popup in initializePanel.
	/// </summary>
	private FacebookSharePanel sharePanel;

	#region Initialize
	/// <summary>
	/// Sets no title or description, unlike GetCue, and offers sharing only when logged in.
	/// </summary>
	public static void PurchaseCue(CueConfig config)
	{
		var panel = initializePanel();
		panel.purchasedItem.sprite = panel.cueSprites.GetSpriteByName (config.spriteName);
		// Resizes the image to the sprite's own pixel size, because cue sprites differ in size.
		panel.purchasedItem.SetNativeSize ();
		panel.itemName.text = config.displayName;
		panel.itemName.enabled = true;
		panel.getChipSound.Play ();

		if (FB.IsLoggedIn)
		{
			// Text 1879 is used as a format string, with the cue's display name as its argument.
			panel.sharePanel.Initialize(string.Format(RuntimeGameConfigs.instance.text.GetText(1879), config.displayName), new CustomEventTrigger("FacebookShare", new Dictionary<string, object> {{"Type", "Cue"}}), "http://images.example/share/celebrate.jpg");
		}
	}

	public static void GetCue(CueConfig config)
	{
		// Same image and name as PurchaseCue, but it sets the title and description texts and
		// never sets up sharing.
		CelebratePanel panel = initializePanel ();
		panel.purchasedItem.sprite = panel.cueSprites.GetSpriteByName (config.spriteName);
		panel.purchasedItem.SetNativeSize ();
		panel.itemName.text = config.displayName;
		panel.itemName.enabled = true;
		panel.panelTitle.text = RuntimeGameConfigs.instance.text.GetText (1201);
		panel.panelDescription.text = RuntimeGameConfigs.instance.text.GetText (1182);
		panel.getChipSound.Play ();
	}

	public static void PurchasePortrait(PortraitType portraitType)
	{
		var panel = initializePanel ();
		var portraitConfig = RuntimeGameConfigs.instance.portrait.GetConfig (portraitType);

		panel.purchasedItem.sprite = panel.portraitSprites.GetSpriteByName(portraitConfig.image2Name);
		// Portraits use two sliced images at fixed sizes instead of native size. initializePanel
		// resets the main image to Simple and hides the secondary image, so later popups do not
		// inherit this layout.
		Vector2 smallSize = new Vector2(184, 154);
		Vector2 bigSize = new Vector2(170, 170);
		panel.purchasedItem.type = Image.Type.Sliced;
		panel.purchasedItem.GetComponent<RectTransform>().sizeDelta = bigSize;
		panel.secondaryItem.enabled = true;
		panel.secondaryItem.sprite = panel.portraitSprites.GetSpriteByName(portraitConfig.image1Name);
		panel.secondaryItem.type = Image.Type.Sliced;
		panel.secondaryItem.GetComponent<RectTransform>().sizeDelta = smallSize;
		panel.itemName.enabled = true;
		panel.itemName.text = portraitConfig.displayName;

		if (FB.IsLoggedIn)
		{
			panel.sharePanel.Initialize(string.Format(RuntimeGameConfigs.instance.text.GetText(1879), portraitConfig.displayName), new CustomEventTrigger("FacebookShare", new Dictionary<string, object> {{"Type", "Portrait"}}), "http://images.example/share/celebrate.jpg");
		}
	}

	public static void PurchaseChip(int amount)
	{
		var panel = initializePanel ();
		panel.itemAmount.gameObject.SetActive (true);
		// The amount is formatted with Util.FormatDigit before being handed to the image-number
		// widget.
		panel.itemAmount.ChangeNumber (Util.FormatDigit (amount.ToString()));
		panel.purchasedItem.sprite = panel.chipSprite;
		panel.purchasedItem.SetNativeSize ();
		panel.getChipSound.Play ();

		GameObject chipEffect = GameObject.Instantiate (panel.chipExplodeEffect) as GameObject;
		// worldPositionStays is false so the effect keeps its prefab-local placement under the
		// panel.
		chipEffect.transform.SetParent(panel.transform, false);

		GameSound.Play (GameSoundType.ChipBomb);

		if (FB.IsLoggedIn)
		{
			panel.sharePanel.Initialize(string.Format(RuntimeGameConfigs.instance.text.GetText(1875), amount), new CustomEventTrigger("FacebookShare", new Dictionary<string, object> {{"Type", "Chip"}}), "http://images.example/share/celebrate.jpg");
		}
	}

	/// <summary>
	/// A null descriptionText falls back to text 1182, while an empty string is shown as given. For
	/// example, GetChip(200) shows 200 chips under title 1201 and description 1182.
	/// </summary>
	public static void GetChip(int amount, string descriptionText = null)
	{
		var panel = initializePanel ();
		panel.itemAmount.gameObject.SetActive (true);
		panel.itemAmount.ChangeNumber (Util.FormatDigit (amount.ToString()));
		panel.purchasedItem.sprite = panel.chipSprite;
		panel.purchasedItem.SetNativeSize ();
		panel.getChipSound.Play ();

		panel.panelTitle.text = RuntimeGameConfigs.instance.text.GetText (1201);
		if (descriptionText == null)
		{
			descriptionText = RuntimeGameConfigs.instance.text.GetText (1182);
		}
		panel.panelDescription.text = descriptionText;

		GameObject chipEffect = GameObject.Instantiate (panel.chipExplodeEffect) as GameObject;
		chipEffect.transform.SetParent(panel.transform, false);

		GameSound.Play (GameSoundType.ChipBomb);
	}

	/// <summary>
	/// Like PurchaseChip but with the gold sprite and sound, and no explosion effect.
	/// </summary>
	public static void PurchaseGold(int amount)
	{
		var panel = initializePanel ();
		panel.itemAmount.gameObject.SetActive (true);
		panel.itemAmount.ChangeNumber (Util.FormatDigit (amount.ToString()));
		panel.purchasedItem.sprite = panel.goldSprite;
		panel.purchasedItem.SetNativeSize ();
		panel.getGoldSound.Play ();

		if (FB.IsLoggedIn)
		{
			panel.sharePanel.Initialize(string.Format(RuntimeGameConfigs.instance.text.GetText(1875), amount), new CustomEventTrigger("FacebookShare", new Dictionary<string, object> {{"Type", "Gold"}}), "http://images.example/share/celebrate.jpg");
		}
	}

	/// <summary>
	/// Like GetChip but without the explosion effect or the ChipBomb sound.
	/// </summary>
	public static void GetGold(int amount, string descriptionText = null)
	{
		var panel = initializePanel ();
		panel.itemAmount.gameObject.SetActive (true);
		panel.itemAmount.ChangeNumber (Util.FormatDigit (amount.ToString()));
		panel.purchasedItem.sprite = panel.goldSprite;
		panel.purchasedItem.SetNativeSize ();
		panel.getGoldSound.Play ();

		panel.panelTitle.text = RuntimeGameConfigs.instance.text.GetText (1201);
		if (descriptionText == null)
		{
			descriptionText = RuntimeGameConfigs.instance.text.GetText (1182);
		}
		panel.panelDescription.text = descriptionText;
	}

	public static void GetTrophy(TrophyType trophyType)
	{
		CupConfig config = TrophyManager.GetConfig (trophyType);
		var panel = initializePanel ();
		panel.purchasedItem.sprite = panel.trophySprites.GetSpriteByName (config.image);
		panel.purchasedItem.SetNativeSize ();
		panel.panelDescription.text = config.displayName + " " + RuntimeGameConfigs.instance.text.GetText (1203);
		panel.panelTitle.text = RuntimeGameConfigs.instance.text.GetText (1174);
		panel.itemName.color = Color.white;
		panel.itemName.text = TrophyManager.TrophyEffectDescriptWithColor (trophyType);
		RectTransform itemNameRectTransform = panel.itemName.GetComponent<RectTransform> ();
		// Moves the name label to a fixed y of -301, keeping its x.
		itemNameRectTransform.anchoredPosition = new Vector2 (itemNameRectTransform.anchoredPosition.x, -301f);
		panel.itemName.enabled = true;
		panel.getTrophySound.Play ();

		if (FB.IsLoggedIn)
		{
			var imageUrl = "";
			// SINGAPORE and any type not listed here share the first image.
			switch (trophyType)
			{
			case TrophyType.SINGAPORE:
			default:
				imageUrl = "http://images.example/share/trophy1.jpg";
				break;

			case TrophyType.LONDON:
				imageUrl = "http://images.example/share/trophy2.jpg";
				break;

			case TrophyType.BERLIN:
				imageUrl = "http://images.example/share/trophy3.jpg";
				break;

			case TrophyType.TOKYO:
				imageUrl = "http://images.example/share/trophy4.jpg";
				break;

			case TrophyType.SHANGHAI:
				imageUrl = "http://images.example/share/trophy5.jpg";
				break;

			case TrophyType.CHICAGO:
				imageUrl = "http://images.example/share/trophy6.jpg";
				break;
			}

			string comment;
			// Random.Range with int bounds excludes the upper bound, so it returns 0 or 1 and each
			// comment is picked with equal odds.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				comment = string.Format(RuntimeGameConfigs.instance.text.GetText(1877), config.displayName);
			}
			else
			{
				comment = RuntimeGameConfigs.instance.text.GetText(1878);
			}

			// The link is shared straight away when the popup opens. The share panel is also
			// prepared with the same comment and image.
			ShareSystem.instance.shareObject.ShareLink("https://play.google.com/store/apps/details?id=com.example.poolgame", imageUrl, "Pool Ball Master", comment);
			panel.sharePanel.Initialize(comment, new CustomEventTrigger("FacebookShare", new Dictionary<string, object> { { "Type", "Trophy" } }), imageUrl);
		}
	}
	#endregion

	/// <summary>
	/// Waits three seconds and then starts the fade-out. It is started only from OnEnable during a
	/// running tutorial match.
	/// </summary>
	private IEnumerator DelayEnd ()
	{
		yield return new WaitForSeconds (3);
		if(this.gameObject != null)
		{
			ClosePanel ();
		}
	}

	public void ClosePanel ()
	{
		GetComponent<Animator> ().SetTrigger ("FadeOut");
	}

	/// <summary>
	/// ClosePanel only starts the animation, so the panel stays on the UIMgr stack until this pop
	/// runs.
	/// </summary>
	public void FadeOutAnimationEnd()
	{
		UIMgr.GetInstance ().PopPanel ();
	}

	private static CelebratePanel initializePanel()
	{
		BasePanel newPanel = UIMgr.GetInstance ().PushPanel (UIMgr.PanelType.CelebratePanel, null);
		// PushPanel returns a BasePanel wrapper, and the component lives on its panel object.
		CelebratePanel result = newPanel.panel.GetComponent<CelebratePanel> ();
		// These widgets are shared by every case, so they are reset to the hidden base state that
		// each entry point builds on.
		result.purchasedItem.type = Image.Type.Simple;
		result.secondaryItem.enabled = false;
		result.itemAmount.gameObject.SetActive(false);
		result.itemName.enabled = false;

		var shareObject = GameObject.Instantiate (result.sharePrefab) as GameObject;
		result.sharePanel = shareObject.GetComponent<FacebookSharePanel>();
		shareObject.transform.SetParent (result.transform, false);
		// Stays inactive unless the caller's sharePanel.Initialize call changes that.
		shareObject.SetActive (false);

		return result;
	}

	void Awake ()
	{
		// The back button closes through the same fade as ClosePanel.
		GetComponent<BackButtonHandler> ().SetHandler (ClosePanel);
	}

	void OnEnable()
	{
		// In a started tutorial match, the popup closes itself after three seconds.
		if (BallOneMatch.GetInstance ().gameStart && FightMgr.GetInstance ().matchInformation.isTutorial) {
			StartCoroutine (DelayEnd ());
		}
	}
}
