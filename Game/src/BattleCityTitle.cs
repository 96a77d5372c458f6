/*
 * Picks the title sprite for a battle from the battle's name and shows it on the Image this
 * component requires.
 */
using UnityEngine;
using UnityEngine.UI;

//用于匹配界面的匹配桌子标题动态读取
[RequireComponent(typeof(Image))]
public class BattleCityTitle : MonoBehaviour {

	public SpriteCollection cityTitles;

	public void ChangeTitle(string battleName)
	{
		// The checks run in this order and the first name found wins, so a name containing both
		// "London" and "Friends" shows the London title. A name that matches none of them leaves
		// the current sprite as it is. A null name throws.
		if (battleName.Contains ("Singapore")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_Singapore");
		}
		else if (battleName.Contains ("London")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_London");
		}
		else if (battleName.Contains ("Berlin")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_Berlin");
		} 
		else if (battleName.Contains ("Tokyo")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_Tokyo");
		} 
		else if (battleName.Contains ("Chicago")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_Chicago");
		} 
		else if (battleName.Contains ("Shanghai")) 
		{
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_Shanghai");
		}
		else if (battleName.Contains ("Friends")) {
			GetComponent<Image> ().sprite = cityTitles.GetSpriteByName ("Title_FriendsBattle");
		}
	}
}
