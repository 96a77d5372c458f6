/*
 * Shows the quick-start prompt with the entry chip cost, a random head and a random title and
 * phrase. It counts down from the QSContinue constant and then plays the out animation.
 * ClickQuickStart passes the stored battle entrance to the main panel.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class QuickStart : MonoBehaviour
{
	public Text chip;
	public Text CDText;
	public Text title;
	public Text phrase;
	public bool isShowing;
	public Image heads;
	public SpriteCollection headIcons;
	/// <summary>
	/// Seconds left before the prompt hides itself.
	/// </summary>
	public int leftTime;
	private BattleEntrance battleEntrance;
	public void Show(BattleEntrance battleEntrance)
	{
		GameSound.Play (GameSoundType.Attention);

		gameObject.GetComponent<Animator> ().Play ("Anim_QuickStart-In");
		this.battleEntrance = battleEntrance;

		leftTime = RuntimeGameConfigs.instance.constant.GetConstantIntValue ("QSContinue");
		isShowing = true;
		chip.text = Util.FormatDigit (battleEntrance.needChip.ToString ());
		RandomShowHead ();
		ShowDialogue ();
		StartCoroutine (CountDown ());
	}
	private void ShowDialogue()
	{
        var constant = RuntimeGameConfigs.instance.constant;
        var text = RuntimeGameConfigs.instance.text;

		System.Random rd = new System.Random();

		string str = constant.GetConstantValue("QSTitle");
		// The constant holds text ids separated by underscores; for "12_15_20", one of the three
		// ids is chosen at random and looked up.
		string[] strs = str.Split('_');
        title.text = text.GetText(int.Parse(strs[rd.Next(0,strs.Length)]));

		str = constant.GetConstantValue("QSPhrase");
		strs = str.Split('_');
        phrase.text = text.GetText(int.Parse(strs[rd.Next(0,strs.Length)]));
	}
	private void RandomShowHead()
	{
		System.Random rd = new System.Random ();
		int index = rd.Next (0, headIcons.sprites.Length);
		heads.sprite = headIcons.sprites [index];
	}
	IEnumerator CountDown()
	{
		while (true) 
		{
			// The text is shown before the check, so a start of 3 shows 3s, 2s, 1s and then 0s,
			// and the prompt hides about three seconds after opening.
			CDText.text = leftTime + "s";
			if (leftTime <= 0) {
				Hide ();
				break;
			}
			yield return new WaitForSeconds (1);
			leftTime--;
		}
	}
	private void Hide()
	{
		gameObject.GetComponent<Animator> ().Play ("Anim_QuickStart-Out");
		isShowing = false;
	}
	public void ClickQuickStart()
	{
		((MainPanel)(SingleClass<UIMgr>.GetInstance ().GetPanel (UIMgr.PanelType.MainPanel))).ClickQuickStartBtn (battleEntrance);
	}
	void Update()
	{
		if (Input.GetKeyDown (KeyCode.A)) 
		{
		}
	}
}
