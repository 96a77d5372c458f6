/*
 * Popup test component that holds one FriendBattleRequest, forwards Accept, Refuse and Cancel to
 * it, and logs its cancel and refuse notifications.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestIncomeFriendBattle : MonoBehaviour {

	FriendBattleRequest request;

	static public  void Pop(FriendBattleRequest request)
	{
		// Pop sets request right after Instantiate, before Start subscribes to that request.
		GameObject popup=Instantiate(Resources.Load("TestIncomFriendBattle")) as GameObject;
		popup.GetComponent<TestIncomeFriendBattle>().request=request;
	}

	public void Accept()
	{
		request.Accept();
	}

	public void Refuse()
	{
		request.Refuse();
	}

	public void Cancel()
	{
		request.Cancel();
	}

	// Use this for initialization
	void Start () {
		request.cancelNotify+=canceled;
		request.refuseNotify+=refused;
	}

	void canceled()
	{
		Debug.Log("canceled");
	}

	void refused()
	{
		Debug.Log("refused");
	}
}
