/*
 * Puts a fixed name string into the required Text on Awake.
 */
using PVPSdk;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalUserNameText : MonoBehaviour 
{
	void Awake () 
	{
		GetComponent<Text>().text = "SamplePlayer01";
	}
}
