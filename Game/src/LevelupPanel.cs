using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;


/// <summary>
/// Xử lý sự kiện lên cấp
/// </summary>
public class LevelupPanel : MonoBehaviour
{
	/// <summary>
	/// Panel shown when a level-up happens. Fills in the new level, the best cue unlocked by it and
	/// the gold prize, and plays the level sounds on each enable.
	/// </summary>
	public ImageNumberFlexible number;
	public GameObject cueObject;
	public Image cueImage;
	public Text cueName;
	public Text txtPrizeGold;
	public GameObject prizeEffect;

	public AudioSource[] levelSounds;

	public SpriteCollection cueSprites;

	void Awake()
	{
		GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
	}

	void OnEnable()
	{
		playLevelSound();
	}

	private void playLevelSound()
	{
		foreach (AudioSource sound in levelSounds)
			sound.Play();
	}

	/// <summary>
	/// Close panel.
	/// </summary>
	public void ClosePanel()
	{
		GetComponent<Animator>().SetTrigger("FadeOut");
	}

	/// <summary>
	/// Callback At end of the fade out animation
	/// </summary>
	public void FadeOutAnimationEnd()
	{
		// Runs from the end of the "FadeOut" animation, so the panel stays on the stack until the
		// animation finishes.
		UIMgr.GetInstance().PopPanel();
	}

	/// <summary>
	/// Hiển thị hiệu ứng lên cấp
	/// </summary>
	/// <param name="from">Cấp trước khi lên cấp</param>
	/// <param name="to">Cấp sau khi lên cấp</param>
	public void Levelup(int from, int to)
	{
		number.ChangeNumber(to);

		CueConfig cueConfig = getUnlockedCue(from, to);
		if (cueConfig == null)
		{
			cueObject.SetActive(false);
		}
		else
		{
			cueImage.sprite = cueSprites.GetSpriteByName(cueConfig.spriteName);
			cueName.text = cueConfig.displayName;
		}

		LevelExpConfigTable levelExpConfigs = RuntimeGameConfigs.instance.levelExp;
		txtPrizeGold.text = levelExpConfigs.GetGoldPrizeByLevel(to) + string.Empty;

		// A zero prize still shows "0", but the prize effect appears only when the prize is
		// positive.
		if (levelExpConfigs.GetGoldPrizeByLevel(to) > 0)
		{
			prizeEffect.SetActive(true);
		}
	}

	private CueConfig getUnlockedCue(int startLevel, int endLevel)
	{
		List<CueConfig> lvCuesConfigs = new List<CueConfig>(RuntimeGameConfigs.instance.cue.configs);

		lvCuesConfigs.Sort(CueConfig.UnlockLevelAscending);

		// Keeps shop-visible cues unlocked in the range (startLevel, endLevel]. For example, going
		// from 4 to 6 keeps cue levels 5 and 6 but not 4.
		lvCuesConfigs.RemoveAll(x => x.level <= startLevel || x.level > endLevel || x.isDisplayInShop == false);

		if (lvCuesConfigs.Count > 0)
		{
			// When several cues unlock at once, only the highest-quality one is shown.
			lvCuesConfigs.Sort(qualityDescending);
			return lvCuesConfigs[0];
		}

		return null;
	}

	private static int qualityDescending(CueConfig left, CueConfig right)
	{
		return CueManager.QualityDescending(left.id, right.id);
	}
}
