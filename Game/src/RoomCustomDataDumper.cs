/*
 * Logs the keys, not the values, of the current PVP room's custom data, leaving out keys
 * containing "Other". It runs when the component is enabled, on Dump, or through the static
 * method.
 */
using UnityEngine;
using PVPSdk;

public class RoomCustomDataDumper : MonoBehaviour
{
	public static void DumpMessage()
	{
		if (PVPSdk.PVPGlobal.room == null)
		{
			Debug.Log("ROOM_CUSTOMDATA_DUMP - Room is null.");
			return;
		}

		var roomAttributes = PVPSdk.PVPGlobal.room.customData;
		string out_string = string.Empty;
		foreach (var pair in roomAttributes)
		{
			if (pair.Key.Contains("Other"))
				continue;

			out_string += "\n" + pair.Key;
		}
		Debug.Log("ROOM_CUSTOMDATA_DUMP - Dump data:" + out_string);
	}

	public void Dump()
	{
		DumpMessage();
	}

	void OnEnable()
	{
		DumpMessage();
	}
}
