using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's own classes that use the outside libraries (tweens, anti-cheat, Facebook, analytics), run on their
// stand-ins and the engine's frame loop.
public class LibrariesTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "libraries-tests-" + Guid.NewGuid().ToString("N"));

	public LibrariesTests()
	{
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(dir, "persistent");
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		foreach (string name in new[] { "FB_USER_ID", "FB_ACCESS_TOKEN", "FB_APP_ID", "FB_REQUESTS_FILE" })
			Environment.SetEnvironmentVariable(name, null);
		FB.LogOut();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	[Fact]
	public void FlashAnimationFadesInAndOutForItsFlashesAndStopsClear()
	{
		GameObject go = new GameObject("Flash");
		Image image = go.AddComponent<Image>();
		image.color = new Color(1, 1, 1, 0);
		FlashAnimation flash = go.AddComponent<FlashAnimation>();
		flash.flashTimes = 1;
		EngineLoop.Frame();

		// One flash: up to opaque in 0.4 s, then back to clear.
		flash.StartAnimation();
		Assert.True(EngineLoop.RunUntil(() => image.color.a > 0.9f, 2));
		Assert.True(EngineLoop.RunUntil(() => image.color.a == 0f, 2));

		// Forever, until stopped; a stopped flash stays clear.
		flash.StopAnimation();
		flash.flashTimes = -1;
		flash.StartAnimation();
		Assert.True(EngineLoop.RunUntil(() => image.color.a > 0.5f, 2));
		flash.StopAnimation();
		EngineLoop.RunUntil(() => false, 0.2f);
		Assert.Equal(0f, image.color.a);
	}

	[Fact]
	public void HintPanelSlidesQueuedMessagesOneAfterAnother()
	{
		GameObject panel = new GameObject("HintPanel");
		GameObject msg = new GameObject("HintMsg");
		msg.transform.SetParent(panel.transform, false);
		Text text = msg.AddComponent<Text>();
		new HintPanel().InitPanel(panel.transform);

		HintPanel.ShowHintMsg("first");
		HintPanel.ShowHintMsg("second");
		Assert.Equal("first", text.text);
		EngineLoop.RunUntil(() => false, 0.3f);
		Assert.InRange(msg.transform.localPosition.y, 1f, 379f);

		// The first slide's OnComplete resets the label and starts the second.
		Assert.True(EngineLoop.RunUntil(() => text.text == "second", 2));
		Assert.True(EngineLoop.RunUntil(() => text.text == string.Empty, 2));
		Assert.Equal(Vector3.zero, msg.transform.localPosition);
	}

	[Fact]
	public void SpeedHackDetectionQuitsOnlyWhenTheGameClockRunsAhead()
	{
		new GameObject("Detect").AddComponent<SpeedHackDectecting>();
		Assert.False(EngineLoop.RunUntil(() => EngineLoop.quitRequested, 1.5f));

		// The game clock gains about a second on each one-second check; the fourth gain quits.
		DateTime last = DateTime.UtcNow;
		Assert.True(EngineLoop.RunUntil(() =>
		{
			if ((DateTime.UtcNow - last).TotalSeconds > 0.25) { EngineLoop.Skip(0.3f); last = DateTime.UtcNow; }
			return EngineLoop.hasQuit;
		}, 8));
	}

	[Fact]
	public void InjectionDetectionQuitsOnlyWhenAForeignAssemblyLoads()
	{
		new GameObject("Detect").AddComponent<InjectionDectecting>();
		Assert.False(EngineLoop.RunUntil(() => EngineLoop.quitRequested, 0.2f));

		Directory.CreateDirectory(dir);
		string foreign = Path.Combine(dir, "Injected.dll");
		File.Copy(typeof(Assert).Assembly.Location, foreign);
		var context = new AssemblyLoadContext("injected", true);
		context.LoadFromAssemblyPath(foreign);
		Assert.True(EngineLoop.RunUntil(() => EngineLoop.hasQuit, 1));
		context.Unload();
	}

	[Fact]
	public void GameOptionsPersistMaskedAcrossRestarts()
	{
		Assert.True(GameOptions.chat);
		Assert.Equal("enUS", GameOptions.language);
		GameOptions.chat = false;
		GameOptions.language = "zhCN";

		// A restart reads PlayerPrefs back from its file.
		string persistent = Application.persistentDataPath;
		EngineLoop.Reset();
		Application.persistentDataPath = persistent;
		Assert.False(GameOptions.chat);
		Assert.Equal("zhCN", GameOptions.language);
		Assert.True(GameOptions.sound);

		string stored = File.ReadAllText(Path.Combine(persistent, "PlayerPrefs.json"));
		Assert.DoesNotContain("chat", stored);
		Assert.DoesNotContain("zhCN", stored);
	}

	[Fact]
	public void AnalyticsLevelAndTransactionEventsReachUnityAnalytics()
	{
		UnityEngine.Analytics.Analytics.Recorded.Clear();
		GameAnalytics.instance.FinishLevel("Level 3");
		GameAnalytics.instance.Transaction("chip_pack", 0.99f, "USD");

		var level = Assert.Single(UnityEngine.Analytics.Analytics.Recorded, e => e.Key == "Level 3");
		Assert.Equal("Finish", level.Value["Event"]);
		var transaction = Assert.Single(UnityEngine.Analytics.Analytics.Recorded, e => e.Key == "transaction");
		Assert.Equal("chip_pack", transaction.Value["productId"]);
	}

	static void LogInAs(string userId)
	{
		FB.LogOut();
		Environment.SetEnvironmentVariable("FB_USER_ID", userId);
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", userId == null ? null : "token-" + userId);
		FB.LogInWithReadPermissions(new List<string> { "user_friends" }, result => { });
	}

	[Fact]
	public void FacebookGiftFromOnePlayerReachesTheOtherOnceAndOnlyFromThisApp()
	{
		Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", Path.Combine(dir, "apprequests.json"));

		// No user set: the login is cancelled.
		LogInAs(null);
		Assert.False(FB.IsLoggedIn);

		LogInAs("alice");
		IAppRequestResult sent = null;
		FB.AppRequest("A gift for you", new List<string> { "bob" }, null, null, null, "gift 1001", "", result => sent = result);
		Assert.Equal(new[] { "bob" }, sent.To);
		Environment.SetEnvironmentVariable("FB_APP_ID", "another-app");
		FB.AppRequest("Other game", new List<string> { "bob" }, null, null, null, "gift 1002", "", null);
		Environment.SetEnvironmentVariable("FB_APP_ID", null);

		LogInAs("bob");
		var inbox = new FacebookAppRequest();
		bool pulled = false;
		inbox.PullAllRequests(() => pulled = true);
		Assert.True(pulled);
		FacebookAppRequest.Request gift = Assert.Single(inbox.requests);
		Assert.Equal(FacebookAppRequest.RequestType.GIFT, gift.type);
		Assert.Equal("alice", gift.fromUserID);
		Assert.Equal(new[] { "1001" }, gift.dataArray);

		// A taken gift is deleted and is not pulled again.
		inbox.DeleteRequest(gift);
		var again = new FacebookAppRequest();
		again.PullAllRequests();
		Assert.Empty(again.requests);
	}
}
