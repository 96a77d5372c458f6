/*
 * Test component that creates a FacebookAppRequest and pulls all requests, passing null.
 */
using UnityEngine;

public class TestFacebookAppRequest : MonoBehaviour {

	FacebookAppRequest requestObject;

	public void DoTest()
	{
		requestObject=new FacebookAppRequest();
		requestObject.PullAllRequests(null);

	}

	public void TestDeleteAppRequest()
	{
	}
}
