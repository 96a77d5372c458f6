using UnityEngine;
using PVPSdk;

public class TestFriendFunction : MonoBehaviour
{
	public string friendId;
	// Use this for initialization
	void Start ()
	{
		Debug.Log("Player id: "+PVPGlobal.player.playerId);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Input.GetKeyDown(KeyCode.O))
		{
			Debug.Log("Add friend");
			// Throws if friendId is empty or not a valid unsigned number.
			PVPSdk.Social.OpAddFriend(ulong.Parse(friendId));
		}
	}
}
