/*
 * Leaves the current PVP room. Start waits until the network is connected, then sends a leave
 * request, or unsubscribes at once if there is no room. The response handler unsubscribes only on
 * success, so an error leaves the handler registered.
 */
using UnityEngine;
using System.Collections;
using PVPSdk;
using PVPSdk.PVP.Handler;

public class LeaveRoomService
{
	public LeaveRoomService()
	{
		PVPGlobal.handlerRegister.leaveRoomResponseHandler += leaveRoomResponse;
	}

	public bool finished
	{
		get
		{
			// The leave is complete once no room is set.
			return PVPGlobal.room == null;
		}
	}

	public void Start()
	{
		CoroutineRunner.RunCoroutine(process());
	}

	private IEnumerator process()
	{
		while (!NetworkStatus.instance.connected)
		{
			yield return 0;
		}

		if (!finished)
		{
			PVPGlobal.room.OpLeaveRoom(5f);
		}
		else
		{
			dispose();
		}
	}

	private void dispose()
	{
		PVPGlobal.handlerRegister.leaveRoomResponseHandler -= leaveRoomResponse;
	}

	private void leaveRoomResponse(int errorCode)
	{
		if (errorCode != 0)
		{
			Debug.LogWarning("Leave room callback error with error code " + errorCode);
			return;
		}
		Debug.Log("LEAVE_ROOM_SERVICE - Leave room response.");
		dispose();
	}
}
