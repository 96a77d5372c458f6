/*
 * Debug button that plays a reward video when SDKIntergration reports one ready, and otherwise
 * logs that none is available.
 */
using UnityEngine;

[RequireComponent(typeof(SDKIntergration))]
public class SDKIntergrationTest : MonoBehaviour
{
	private void OnGUI()
	{
		if (GUI.Button(new Rect(0, 0, 200f, 200f), "Test Video"))
		{
			if (SDKIntergration.haveVideo)
			{
				Debug.Log("Play video.");
				SDKIntergration.PlayVideo();
			}
			else
			{
				Debug.Log("No video.");
			}
		}
		
	}
}
