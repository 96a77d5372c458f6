/*
 * Links the game to its Android side. A persistent MonoBehaviour wraps a Java reward-video object,
 * reads option flags from a Java options string, and schedules local notifications. Start must run
 * first, because the static video members go through the instance it stores. Losing focus or
 * quitting cancels all pending notifications and schedules new ones from a PushNotificationTimer;
 * regaining focus only cancels them.
 */
using System;
using PVPSdk;
using UnityEngine;
using Assets.SimpleAndroidNotifications;

public class SDKIntergration : MonoBehaviour
{
	public static Action rewardVideoEnd;

	public static bool haveVideo
	{
		get
		{
			return instance.rewardVideo.CallStatic<bool>("canPlayVideo");
		}
	}

	private static SDKIntergration instance;
	private AndroidJavaObject rewardVideo;
	/// <summary>
	/// Every brace, comma and equals sign counts as a separator, so the options string becomes a
	/// flat list of key, value, key, value tokens.
	/// </summary>
	private static char[] optionSpliters = new char[]{'{', '}', ',', '='};

	public static void PlayVideo()
	{
		instance.rewardVideo.Call("PlayVideo");
	}

	public static bool IsUseHuaweiPayment()
	{
		AndroidJavaClass jClass = new AndroidJavaClass("com.melnelio.sdkintergration.umeng");
		string jOptionString = jClass.CallStatic<string>("GetInAppOptions");
		try {
			// A missing key or malformed string throws inside getOptionValue and reads as false
			// here; only the exact value "1" counts as on.
			string isUseString = getOptionValue(jOptionString, "hw_pay");
			return isUseString.Equals("1");
		}
		catch (Exception) {
			return false;
		}
	}
	public static string GetUseHuaweiPayment() {
		AndroidJavaClass jClass = new AndroidJavaClass("com.melnelio.sdkintergration.umeng");
		string jOptionString = jClass.CallStatic<string>("GetInAppOptions");
		try {
			return getOptionValue(jOptionString, "hw_pay");
			
		}
		catch (Exception) { return "my_none"; }
		
	}
	public static bool IsOpenHuaweiConfirm()
	{
		AndroidJavaClass jClass = new AndroidJavaClass("com.melnelio.sdkintergration.umeng");
		string jOptionString = jClass.CallStatic<string>("GetInAppOptions");
		try {
			string isUseString = getOptionValue(jOptionString, "hw_pay_confirm");
			return isUseString.Equals("1");
		}
		catch (Exception) {
			return false;
		}
	}
	public static string LatestGameVersion()
	{
		AndroidJavaClass jClass = new AndroidJavaClass("com.melnelio.sdkintergration.umeng");
		string jOptionString = jClass.CallStatic<string>("GetInAppOptions");
		try {
			return getOptionValue(jOptionString, "app_version");
		}
		catch (Exception) {
			return "my_none";
		}
	}

	public static void BackButtonPressed()
	{
		AndroidJavaClass jClass = new AndroidJavaClass("com.melnelio.sdkintergration.IntergrationActivity");
		jClass.CallStatic("BackPressed");
	}

    /// <summary>
    /// The string argument is unused. The quest counter advances only when some handler is
    /// subscribed to rewardVideoEnd.
    /// </summary>
    public void RewardVideoEnd(string message)
    {
        if (rewardVideoEnd != null)
        {
			FrontEndUserData.questManager.Increment(QuestType.WatchAD, 1);
            rewardVideoEnd();
        }
    }
	

	public void QuitGame(string message)
	{
		Application.Quit();
	}
	
	private void startPushNotification()
	{
		// Without a game-server connection the method returns before CancelAll, so earlier
		// notifications stay as they are.
		if (!PVPGlobal.connectedToGameServer)
		{
			return;
		}
		NotificationManager.CancelAll();
		PushNotificationTimer timer = new PushNotificationTimer();
		if (!WheelSpin.HaveFreeSpin())
		{
			timer.AddTime(WheelSpin.NextFreeSpinTime());
		}
		timer.AddTime(DateTime.Now.AddDays(1));
		timer.AddTime(DateTime.Now.AddMinutes(40));
		// i walks the timer's picks in the order they were added. With no free spin, index 0 is
		// the free-spin time (message A), 1 the next-day time (B) and 2 the 40-minute time (C);
		// otherwise B and C take indexes 0 and 1.
		int i = 0;

		// no free spin
		if (!WheelSpin.HaveFreeSpin())
		{
            int[] languageIDs = new int[] { 1982, 1984, 1993, 1994 };
            int languageID = languageIDs[UnityEngine.Random.Range(0, languageIDs.Length)];
            string content;
            if (languageID == 1984 || languageID == 1993)
            {
                // These text ids are formatted with the local player's name; the other ids are
                // used as stored.
                content = string.Format(RuntimeGameConfigs.instance.text.GetText(languageID), PVPGlobal.localAppPlayer.name);
            }
            else
            {
                content = RuntimeGameConfigs.instance.text.GetText(languageID);
            }
            Debug.Log("Will push notification type A content at " + timer.GetTime(i).ToString("MM/dd hh:mm"));
			// SendWithAppIcon takes a delay, so the absolute pick is turned into a TimeSpan
			// measured from now.
			NotificationManager.SendWithAppIcon(timer.GetTime(i++) - DateTime.Now, "Pool Ball Master", content, new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
		}

        int[] originIDs = new int[] { 1981, 1983, 1985, 1990, 1992, 1995};
        int originID = originIDs[UnityEngine.Random.Range(0, originIDs.Length)];
        string originContent;
		
        if (originID == 1981 || originID == 1990)
        {
            originContent = string.Format(RuntimeGameConfigs.instance.text.GetText(originID), PVPGlobal.localAppPlayer.name);
        }
        else
        {
            originContent = RuntimeGameConfigs.instance.text.GetText(originID);
        }
        Debug.Log("Will push notification type B content at " + timer.GetTime(i).ToString("MM/dd hh:mm"));
        NotificationManager.SendWithAppIcon(timer.GetTime(i++) - DateTime.Now, "Pool Ball Master", originContent, new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);

        int[] loseIDs = new int[] { 1986, 1987, 1988, 1989, 1991};
        int loseID = loseIDs[UnityEngine.Random.Range(0, loseIDs.Length)];
        string loseContent;
        if (loseID == 1987 || loseID == 1988)
        {
            loseContent = string.Format(RuntimeGameConfigs.instance.text.GetText(loseID), PVPGlobal.localAppPlayer.name);
        }
        else
        {
            loseContent = RuntimeGameConfigs.instance.text.GetText(loseID);
        }
        Debug.Log("Will push notification type C content at " + timer.GetTime(i).ToString("MM/dd hh:mm"));
        NotificationManager.SendWithAppIcon(timer.GetTime(i++) - DateTime.Now, "Pool Ball Master", loseContent, new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
	}

	private void stopPushNotification()
	{
		NotificationManager.CancelAll();
	}

	private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        // The fixed name lets native code address this object by name when it sends RewardVideoEnd
        // or QuitGame.
        gameObject.name = "SDKIntergration";

        instance = this;
        rewardVideo = new AndroidJavaObject("com.melnelio.sdkintergration.RewardVideo");
	}

	private void OnApplicationFocus(bool isFocus)
	{
		if (isFocus)
		{
			stopPushNotification();
		}
		else
		{
			startPushNotification();
		}
	}

	private void OnApplicationQuit()
	{
		startPushNotification();
	}

	private static string getOptionValue(string optionString,string key){
		// Example: "{hw_pay=1,app_version=2}" splits into hw_pay, 1, app_version, 2, and key
		// app_version returns 2. A key that is the last token throws IndexOutOfRangeException; an
		// absent key throws Exception.
		string[] ojects = optionString.Split(optionSpliters,StringSplitOptions.RemoveEmptyEntries);
		for(int i = 0;i<ojects.Length;i++){
			if(key.Equals(ojects[i])){
				return ojects[i+1];
			}
		}
		throw new Exception("Can't find key "+key);
	}
}
