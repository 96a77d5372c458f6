/*
 * Per-frame debug keys: P clears the bought-cue records and uploads them, and E logs the level and
 * assigns it back.
 */
using UnityEngine;

public class ResetBoughtCue : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.P))
		{
			FrontEndUserData.cueManager.ResetBoughtInformation();
			FrontEndUserData.cueManager.Upload();
		}
		if (Input.GetKeyDown(KeyCode.E))
		{
			int level = FrontEndUserData.level;

			Debug.Log(level);

			FrontEndUserData.level = level;
		}
	}
}
