/*
 * Test component that submits a friend challenge and logs the response code. It also opens a
 * TestIncomeFriendBattle popup for each incoming friend battle request.
 */
using UnityEngine;
using PVPSdk;


public class TestFriendBattle : MonoBehaviour {

	public void Initialize()
	{
		FriendSystem.instance.incomeFriendBattleRequestNotify+=incomeNewRequest;
	}

	public void DoTest()
	{
		Debug.Log("Submit Challenge");
		PVPSdk.Social.OpSubmitChallenge(1,237231);
	}

	// Use this for initialization
	void Start () {
		PVPGlobal.handlerRegister.socialSubmitChallengeResponseHandler+=submitChallengeResponse;
	}
	
	/// <summary>
	/// Removes both handlers; the FriendSystem handler is added only when Initialize was called.
	/// </summary>
	void OnDestroy () {
		PVPGlobal.handlerRegister.socialSubmitChallengeResponseHandler-=submitChallengeResponse;
		FriendSystem.instance.incomeFriendBattleRequestNotify-=incomeNewRequest;
	}
	void submitChallengeResponse(int errorCode)
	{
		Debug.Log("Submit challenge response " +errorCode);
	}
	
	void incomeNewRequest(FriendBattleRequest request)
	{
		Debug.Log("incomeNewRequest");
		TestIncomeFriendBattle.Pop(request);
	}
}
