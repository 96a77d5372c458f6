// Stands in for the game's Android plugin (the Java classes com.melnelio.sdkintergration.*) and the ad network and
// UMeng analytics behind it, which can't be had here: a plain stand-in that answers as the plugin does.
//   umeng.GetInAppOptions   the setting ANDROID_INAPP_OPTIONS, the plugin's option string (e.g. {app_version=1.2});
//                           unset: null
//   umeng's analytics calls one Debug.Log line each: the call and its arguments
//   IntergrationActivity.BackPressed   sends "QuitGame" to the "SDKIntergration" object
//   RewardVideo             a video can always play (canPlayVideo) and plays to its end: PlayVideo sends
//                           "RewardVideoEnd" to the "SDKIntergration" object
// The plugin's messages go as UnitySendMessage does: to the named object, on the next frame.
using System;

namespace UnityEngine
{
	static class AndroidPlugin
	{
		const string Package = "com.melnelio.sdkintergration.";

		// What the Java method returns; null for a void method or one the plugin doesn't have.
		internal static object Call(string className, string methodName, object[] args)
		{
			switch (className.StartsWith(Package) ? className.Substring(Package.Length) : null)
			{
				case "umeng":
					if (methodName == "GetInAppOptions")
						return Environment.GetEnvironmentVariable("ANDROID_INAPP_OPTIONS");
					Debug.Log("UMeng " + methodName + ": " + string.Join(", ", args));
					break;
				case "IntergrationActivity":
					if (methodName == "BackPressed")
						UnitySendMessage("SDKIntergration", "QuitGame", "");
					break;
				case "RewardVideo":
					if (methodName == "canPlayVideo")
						return true;
					if (methodName == "PlayVideo")
						UnitySendMessage("SDKIntergration", "RewardVideoEnd", "");
					break;
			}
			return null;
		}

		static void UnitySendMessage(string objectName, string methodName, string message)
		{
			EngineLoop.NextFrame(() =>
			{
				GameObject receiver = GameObject.Find(objectName);
				if (receiver == null)
					Debug.LogError("SendMessage: object " + objectName + " not found!");
				else
					receiver.SendMessage(methodName, message);
			});
		}
	}
}
