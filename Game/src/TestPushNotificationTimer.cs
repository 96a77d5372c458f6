/*
 * On start, adds 11:00, 12:00, 13:00 and 23:00 of the current local day to a new
 * PushNotificationTimer.
 */
using UnityEngine;

public class TestPushNotificationTimer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PushNotificationTimer timer=new PushNotificationTimer();
		timer.AddTime(System.DateTime.Now.Date.AddHours(11));
		timer.AddTime(System.DateTime.Now.Date.AddHours(12));
		timer.AddTime(System.DateTime.Now.Date.AddHours(13));
		timer.AddTime(System.DateTime.Now.Date.AddHours(23));
	}
}
