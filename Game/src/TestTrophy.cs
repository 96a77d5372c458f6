/*
 * Test component that, when K is pressed, calls AchieveOnce for the SINGAPORE trophy five times in
 * one frame through FrontEndUserData.trophyManager.
 */
using UnityEngine;

public class TestTrophy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown is true only on the frame the key goes down.
		if(Input.GetKeyDown(KeyCode.K))
		{
			FrontEndUserData.trophyManager.AchieveOnce(TrophyType.SINGAPORE);
			FrontEndUserData.trophyManager.AchieveOnce(TrophyType.SINGAPORE);
			FrontEndUserData.trophyManager.AchieveOnce(TrophyType.SINGAPORE);
			FrontEndUserData.trophyManager.AchieveOnce(TrophyType.SINGAPORE);
			FrontEndUserData.trophyManager.AchieveOnce(TrophyType.SINGAPORE);
		}
	}
}
