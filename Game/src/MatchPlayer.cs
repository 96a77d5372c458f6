/*
 * Shows a player's name and avatar on the matchmaking screen, loading the avatar from its URL.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatchPlayer : MonoBehaviour {

	public Text playerName;
	public PlayerAvatarDisplay avatarDisplay;
	public Sprite defaultAvatar;

	public void ShowPlayer (string name, string avatarURL) {
		playerName.text = name;
		// A null or empty URL shows the default sprite instead of starting a fetch.
		if (string.IsNullOrEmpty(avatarURL))
		{
			avatarDisplay.GetComponent<Image>().sprite = defaultAvatar;
		}
		else
		{
			avatarDisplay.Initialize(avatarURL);
		}
	}
}
