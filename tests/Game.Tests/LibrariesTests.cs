/*
 * Each test builds GameObjects, drives them through EngineLoop with Frame or RunUntil, and asserts
 * on the state the game's components leave behind. Both classes reset EngineLoop in the
 * constructor and in Dispose, and point Application.persistentDataPath into a temp directory
 * unique to the instance, so saved preferences and request files never carry between tests. The
 * Facebook user, token, app id and request file come from FB_* environment variables, which are
 * process-wide and therefore cleared afterwards. LibrariesServerTests also logs in a guest through
 * the shared GameServerProcess fixture, and replaces the SDK's handler register on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The game's own classes that use the outside libraries (tweens, anti-cheat, Facebook, analytics), run on their
// stand-ins and the engine's frame loop.
public class LibrariesTests : IDisposable
{
	/// <summary>
	/// A new GUID per instance, and xUnit creates a new instance for every test, so each test gets
	/// its own directory, which Dispose deletes recursively.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "libraries-tests-" + Guid.NewGuid().ToString("N"));

	public LibrariesTests()
	{
		EngineLoop.Reset();
		// The path is set after Reset, the same order the restart in
		// GameOptionsPersistMaskedAcrossRestarts uses, so PlayerPrefs are written under this
		// test's directory.
		Application.persistentDataPath = Path.Combine(dir, "persistent");
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		// These variables are shared by the whole process, so one test's Facebook user, app id or
		// request file would otherwise leak into the next test.
		foreach (string name in new[] { "FB_USER_ID", "FB_ACCESS_TOKEN", "FB_APP_ID", "FB_REQUESTS_FILE" })
			Environment.SetEnvironmentVariable(name, null);
		FB.LogOut();
		// The directory exists only if something wrote into it, hence the check.
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	[Fact]
	public void FlashAnimationFadesInAndOutForItsFlashesAndStopsClear()
	{
		GameObject go = new GameObject("Flash");
		Image image = go.AddComponent<Image>();
		// Starting fully transparent means the first assertion can pass only once the animation
		// has raised alpha.
		image.color = new Color(1, 1, 1, 0);
		FlashAnimation flash = go.AddComponent<FlashAnimation>();
		flash.flashTimes = 1;
		// One frame lets the component start up before StartAnimation is called.
		EngineLoop.Frame();

		// One flash: up to opaque in 0.4 s, then back to clear.
		flash.StartAnimation();
		// RunUntil reports whether the condition held within the given seconds; 2 s leaves plenty
		// of room for one fade up and one fade back to clear.
		Assert.True(EngineLoop.RunUntil(() => image.color.a > 0.9f, 2));
		Assert.True(EngineLoop.RunUntil(() => image.color.a == 0f, 2));

		// Forever, until stopped; a stopped flash stays clear.
		flash.StopAnimation();
		// -1 flash times keeps flashing until StopAnimation is called.
		flash.flashTimes = -1;
		flash.StartAnimation();
		Assert.True(EngineLoop.RunUntil(() => image.color.a > 0.5f, 2));
		flash.StopAnimation();
		// A condition that never holds simply runs the loop for 0.2 s, long enough for a leftover
		// tween to move alpha if stopping had not cleared it.
		EngineLoop.RunUntil(() => false, 0.2f);
		Assert.Equal(0f, image.color.a);
	}

	[Fact]
	public void HintPanelSlidesQueuedMessagesOneAfterAnother()
	{
		GameObject panel = new GameObject("HintPanel");
		GameObject msg = new GameObject("HintMsg");
		// InitPanel is called only once the panel has its HintMsg child carrying a Text.
		msg.transform.SetParent(panel.transform, false);
		Text text = msg.AddComponent<Text>();
		new HintPanel().InitPanel(panel.transform);

		HintPanel.ShowHintMsg("first");
		HintPanel.ShowHintMsg("second");
		// The second message is queued, so only the first is on the label right away.
		Assert.Equal("first", text.text);
		EngineLoop.RunUntil(() => false, 0.3f);
		// After 0.3 s the first slide is in progress: strictly above its starting height and below
		// the top of the range.
		Assert.InRange(msg.transform.localPosition.y, 1f, 379f);

		// The first slide's OnComplete resets the label and starts the second.
		Assert.True(EngineLoop.RunUntil(() => text.text == "second", 2));
		Assert.True(EngineLoop.RunUntil(() => text.text == string.Empty, 2));
		// Once the queue is empty the label is blank and back at the origin.
		Assert.Equal(Vector3.zero, msg.transform.localPosition);
	}

	[Fact]
	public void SpeedHackDetectionQuitsOnlyWhenTheGameClockRunsAhead()
	{
		new GameObject("Detect").AddComponent<SpeedHackDectecting>();
		// For 1.5 s the game clock keeps pace with real time, so the detector must not ask to
		// quit.
		Assert.False(EngineLoop.RunUntil(() => EngineLoop.quitRequested, 1.5f));

		// The game clock gains about a second on each one-second check; the fourth gain quits.
		DateTime last = DateTime.UtcNow;
		Assert.True(EngineLoop.RunUntil(() =>
		{
			// Every 0.25 s of real time the game clock jumps 0.3 s, three or four jumps per real
			// second, so each one-second check sees the game clock gain about a second; the 8 s
			// limit covers the four checks needed.
			if ((DateTime.UtcNow - last).TotalSeconds > 0.25) { EngineLoop.Skip(0.3f); last = DateTime.UtcNow; }
			return EngineLoop.hasQuit;
		}, 8));
	}

	[Fact]
	public void InjectionDetectionQuitsOnlyWhenAForeignAssemblyLoads()
	{
		new GameObject("Detect").AddComponent<InjectionDectecting>();
		// With only the assemblies already loaded, nothing is reported.
		Assert.False(EngineLoop.RunUntil(() => EngineLoop.quitRequested, 0.2f));

		Directory.CreateDirectory(dir);
		string foreign = Path.Combine(dir, "Injected.dll");
		// A copy of an assembly that is already loaded, under a new path and in its own context,
		// shows up as an assembly the detector has not seen before.
		File.Copy(typeof(Assert).Assembly.Location, foreign);
		// Created collectible (true), so Unload can release it once the test is done.
		var context = new AssemblyLoadContext("injected", true);
		context.LoadFromAssemblyPath(foreign);
		Assert.True(EngineLoop.RunUntil(() => EngineLoop.hasQuit, 1));
		context.Unload();
	}

	[Fact]
	public void GameOptionsPersistMaskedAcrossRestarts()
	{
		Assert.True(GameOptions.chat);
		// Defaults, read from a persistent directory that is still empty.
		Assert.Equal("enUS", GameOptions.language);
		GameOptions.chat = false;
		GameOptions.language = "zhCN";

		// A restart reads PlayerPrefs back from its file.
		string persistent = Application.persistentDataPath;
		// Reset drops the in-memory state, including the path, so the same path is set again
		// before the options are read back.
		EngineLoop.Reset();
		Application.persistentDataPath = persistent;
		Assert.False(GameOptions.chat);
		Assert.Equal("zhCN", GameOptions.language);
		// Sound was never set, so it still reads its default after the restart.
		Assert.True(GameOptions.sound);

		string stored = File.ReadAllText(Path.Combine(persistent, "PlayerPrefs.json"));
		// Neither the key name nor the value appears in plain text in the file.
		Assert.DoesNotContain("chat", stored);
		Assert.DoesNotContain("zhCN", stored);
	}

	[Fact]
	public void AnalyticsLevelAndTransactionEventsReachUnityAnalytics()
	{
		// Recorded is static and shared by every test, so it is emptied first.
		UnityEngine.Analytics.Analytics.Recorded.Clear();
		GameAnalytics.instance.FinishLevel("Level 3");
		GameAnalytics.instance.Transaction("chip_pack", 0.99f, "USD");

		// A finished level is recorded under the level name as its key, with Event set to Finish.
		var level = Assert.Single(UnityEngine.Analytics.Analytics.Recorded, e => e.Key == "Level 3");
		Assert.Equal("Finish", level.Value["Event"]);
		var transaction = Assert.Single(UnityEngine.Analytics.Analytics.Recorded, e => e.Key == "transaction");
		Assert.Equal("chip_pack", transaction.Value["productId"]);
	}

	[Fact]
	public void IAPManagerShelvesTheStoreProductsAndAStorePurchaseIsUnpaidUnlessATestApprovesIt()
	{
		// Clearing the static instance lets the component added next become the configs that the
		// IAPManager reads.
		typeof(RuntimeGameConfigs).GetProperty("instance").SetValue(null, null);
		RuntimeGameConfigs configs = new GameObject("RuntimeConfigData").AddComponent<RuntimeGameConfigs>();
		configs.shop = ScriptableObject.CreateInstance<ShopConfigTable>();
		// Ids 1 and 11 are displayed and go to the chip and gold shelves by type; id 21 is not
		// displayed and ends up among the special offers.
		configs.shop.configs = new[]
		{
			new ShopConfig { id = 1, type = "Chip", display = true, storeIdentifier = "chip_1" },
			new ShopConfig { id = 11, type = "Gold", display = true, storeIdentifier = "gold_1" },
			new ShopConfig { id = 21, type = "Chip", display = false, storeIdentifier = "offer_21" },
		};
		// Nulled so the new IAPManager becomes the instance.
		IAPManager.instance = null;
		new GameObject("IAPManager").AddComponent<IAPManager>();
		// One frame lets the IAPManager set itself up with the store before purchaseReady is
		// checked.
		EngineLoop.Frame();
		IAPManager iap = IAPManager.instance;
		Assert.True(iap.purchaseReady);
		Assert.Equal("gold_1", Assert.Single(iap.goldProducts).definition.id);
		Assert.Equal("offer_21", Assert.Single(iap.specialOfferProducts).definition.id);
		Product chip = Assert.Single(iap.chipProducts);

		// Unpaid: the store answers OnPurchaseFailed, and nothing reaches ProcessPurchase.
		iap.IssuePurchase("chip_1");
		// Still null because ProcessPurchase never ran for this product.
		Assert.Null(chip.transactionID);

		// Approved by the test: the purchase reaches ProcessPurchase and stays pending (the validator holds it).
		TestPurchases.Approve("chip_1");
		iap.IssuePurchase("chip_1");
		Assert.NotNull(chip.transactionID);
		// The receipt carries the transaction id it was issued for.
		Assert.Contains(chip.transactionID, chip.receipt);
	}

	static void LogInAs(string userId)
	{
		// Logging out first makes every call a fresh login; a null user id also clears the token,
		// and the login then does not succeed.
		FB.LogOut();
		Environment.SetEnvironmentVariable("FB_USER_ID", userId);
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", userId == null ? null : "token-" + userId);
		FB.LogInWithReadPermissions(new List<string> { "user_friends" }, result => { });
	}

	[Fact]
	public void FacebookGiftFromOnePlayerReachesTheOtherOnceAndOnlyFromThisApp()
	{
		// Sent requests are stored in this file, which is what lets a later login as the recipient
		// pull them.
		Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", Path.Combine(dir, "apprequests.json"));

		// No user set: the login is cancelled.
		LogInAs(null);
		Assert.False(FB.IsLoggedIn);

		LogInAs("alice");
		IAppRequestResult sent = null;
		// The data "gift 1001" is read back later as the GIFT type with dataArray ["1001"].
		FB.AppRequest("A gift for you", new List<string> { "bob" }, null, null, null, "gift 1001", "", result => sent = result);
		// The AppRequest callback arrives on the next frame.
		EngineLoop.Frame();
		Assert.Equal(new[] { "bob" }, sent.To);
		// A request sent under another app id must not reach this app's inbox; the variable is
		// cleared again right after.
		Environment.SetEnvironmentVariable("FB_APP_ID", "another-app");
		FB.AppRequest("Other game", new List<string> { "bob" }, null, null, null, "gift 1002", "", null);
		Environment.SetEnvironmentVariable("FB_APP_ID", null);

		LogInAs("bob");
		var inbox = new FacebookAppRequest();
		bool pulled = false;
		// The completion callback also runs on a frame, so pulled is checked only after
		// EngineLoop.Frame.
		inbox.PullAllRequests(() => pulled = true);
		EngineLoop.Frame();
		Assert.True(pulled);
		// Exactly one: the other app's request is filtered out.
		FacebookAppRequest.Request gift = Assert.Single(inbox.requests);
		Assert.Equal(FacebookAppRequest.RequestType.GIFT, gift.type);
		Assert.Equal("alice", gift.fromUserID);
		Assert.Equal(new[] { "1001" }, gift.dataArray);

		// A taken gift is deleted and is not pulled again.
		inbox.DeleteRequest(gift);
		// A new inbox pulls from the stored requests again, so an empty result shows that the
		// deletion persisted.
		var again = new FacebookAppRequest();
		again.PullAllRequests();
		EngineLoop.Frame();
		Assert.Empty(again.requests);
	}
}

// The game's jobs on the outside libraries that need a logged-in player (the game server stand-in).
public class LibrariesServerTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "libraries-server-tests-" + Guid.NewGuid().ToString("N"));

	public LibrariesServerTests(GameServerProcess server)
	{
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(dir, "persistent");
		// Each test starts with a guest logged in; the frame delivers the login reply.
		server.LogInGuest();
		EngineLoop.Frame();
		// Replies that the last test's closed connection left to its objects' handlers.
		EngineLoop.exceptions.Clear();
	}

	public void Dispose()
	{
		// This test's game objects (GameCurrency, FriendSystem, panels) hear nothing more: their handlers would throw in a later test's.
		PVPSdk.PVPGlobal.handlerRegister = new PVPSdk.PVP.Handler.HandlerRegister();
		EngineLoop.Reset();
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	/// <summary>
	/// Creates a ScriptableObject table and fills it in one expression, so each config table can be
	/// set up in a single line.
	/// </summary>
	static T Table<T>(Action<T> fill) where T : ScriptableObject
	{
		T table = ScriptableObject.CreateInstance<T>();
		fill(table);
		return table;
	}

	[Fact]
	public void LeavingTheGameSchedulesItsNotificationsAndComingBackCancelsThem()
	{
		typeof(RuntimeGameConfigs).GetProperty("instance").SetValue(null, null);
		RuntimeGameConfigs configs = new GameObject("RuntimeConfigData").AddComponent<RuntimeGameConfigs>();
		// Ids 1981 to 1995 all render as "Text 19…", which is the prefix the notification messages
		// are checked against.
		configs.text = Table<TextConfigTable>(t => t.configs = Enumerable.Range(1981, 15).Select(id => new TextConfig { id = id, enUS = "Text " + id }).ToArray());
		// The remaining tables are present but empty.
		configs.achievement = Table<AchievementConfigTable>(t => t.configs = new AchievementConfig[0]);
		configs.cue = Table<CueConfigTable>(t => t.configs = new CueConfig[0]);
		configs.activityModel = Table<ActivityModelConfigTable>(t => t.configs = new ActivityModelConfig[0]);
		// Rebuilds the user data against the configs set up above.
		FrontEndUserData.ReinitializeData();
		new GameObject("SDKIntergration").AddComponent<SDKIntergration>();
		EngineLoop.Frame();

		// Losing focus counts as leaving the game and schedules the notifications.
		EngineLoop.Focus(false);
		var scheduled = Assets.SimpleAndroidNotifications.NotificationManager.Scheduled;
		Assert.InRange(scheduled.Count, 2, 3);
		Assert.All(scheduled, n =>
		{
			Assert.Equal("Pool Ball Master", n.Title);
			Assert.StartsWith("Text 19", n.Message);
			// Every notification fires after the moment of leaving.
			Assert.True(n.FireTime > DateTime.Now);
		});

		EngineLoop.Focus(true);
		// The same Scheduled collection is empty once focus returns.
		Assert.Empty(scheduled);
	}
	[Fact]
	public void TheAchievementPageScrollerShowsTheDisplayedAchievementsInTheManagersOrder()
	{
		typeof(RuntimeGameConfigs).GetProperty("instance").SetValue(null, null);
		RuntimeGameConfigs configs = new GameObject("RuntimeConfigData").AddComponent<RuntimeGameConfigs>();
		configs.text = Table<TextConfigTable>(t => t.configs = new[] { 1, 2, 3, 4 }.Select(id => new TextConfig { id = id, enUS = "Achievement " + id }).ToArray());
		// Every achievement unlocks after a single time; id 3 has display 0 and stays hidden.
		configs.achievement = Table<AchievementConfigTable>(t => t.configs = new[] { 1, 2, 3, 4 }.Select(id => new AchievementConfig { id = id, displayNameTextID = id, times = 1, display = id == 3 ? 0 : 1 }).ToArray());
		configs.cue = Table<CueConfigTable>(t => t.configs = new CueConfig[0]);
		configs.activityModel = Table<ActivityModelConfigTable>(t => t.configs = new ActivityModelConfig[0]);
		FrontEndUserData.ReinitializeData();
		new GameObject("NotifyPopper").AddComponent<NotifyPopper>();
		// Achieving id 4 once unlocks it while its reward is still unclaimed, which puts it at the
		// top.
		FrontEndUserData.achievementManager.AchieveTimes(4, 1);

		GameObject prefab = new GameObject("AchievementItem");
		EngineLoop.MarkPlaceholder(prefab);
		AchievementPageItem item = prefab.AddComponent<AchievementPageItem>();
		item.achievementIcons = ScriptableObject.CreateInstance<SpriteCollection>();
		AchievementPage page = new GameObject("AchievementPage").AddComponent<AchievementPage>();
		page.itemPrefab = item;
		page.scroller = new GameObject("Scroller").AddComponent<EnhancedUI.EnhancedScroller.EnhancedScroller>();
		((RectTransform)page.scroller.transform).sizeDelta = new Vector2(800, 400);
		EngineLoop.Frame();

		// Unlocked and unclaimed first, then the locked ones by id; the hidden one not at all. The rows are 154 high,
		// so all three reach into the 400-high view.
		Transform cells = page.scroller.transform.Find("Container");
		// Reads the name shown by each cell in the scroller's Container, in child order.
		string[] names = Enumerable.Range(0, cells.childCount).Select(i => cells.GetChild(i).GetComponent<AchievementPageItem>().nameText.text).ToArray();
		Assert.Equal(new[] { "Achievement 4", "Achievement 1", "Achievement 2" }, names);
		// Only the unlocked, unclaimed achievement shows its claim button.
		Assert.True(cells.GetChild(0).GetComponent<AchievementPageItem>().receiveRewardButton.activeSelf);
		Assert.False(cells.GetChild(1).GetComponent<AchievementPageItem>().receiveRewardButton.activeSelf);
		Assert.Empty(EngineLoop.exceptions);
		page.gameObject.SetActive(false);	// OnDisable lets go of the SDK's handler
	}

	[Fact]
	public void FacebookRequestsPulledOnTheFirstLoadKeepOneGiftPerSenderAndDropClaims()
	{
		typeof(RuntimeGameConfigs).GetProperty("instance").SetValue(null, null);
		RuntimeGameConfigs configs = new GameObject("RuntimeConfigData").AddComponent<RuntimeGameConfigs>();
		configs.achievement = Table<AchievementConfigTable>(t => t.configs = new AchievementConfig[0]);
		configs.cue = Table<CueConfigTable>(t => t.configs = new CueConfig[0]);
		configs.activityModel = Table<ActivityModelConfigTable>(t => t.configs = new ActivityModelConfig[0]);
		// Both users share one request file and one token; only the user id changes between the
		// two logins.
		Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", Path.Combine(dir, "apprequests.json"));
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", "token");
		try
		{
			Environment.SetEnvironmentVariable("FB_USER_ID", "fb-friend");
			FB.LogInWithReadPermissions(null, null);
			// Two identical gifts and a claim with the same data, all sent from fb-friend to
			// fb-me.
			foreach (string data in new[] { "gift 7", "gift 7", "claim 7" })
				FB.AppRequest("From a friend", new[] { "fb-me" }, null, null, null, data, "", null);

			// Logged in to Facebook before the user data's first load, which pulls the requests.
			Environment.SetEnvironmentVariable("FB_USER_ID", "fb-me");
			FB.LogInWithReadPermissions(null, null);
			// Clearing the private _instance makes the next access a first load, which pulls the
			// requests; the old friendSystem is disposed first so it does not stay attached.
			FieldInfo loaded = typeof(FrontEndUserData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
			if (loaded.GetValue(null) != null) FrontEndUserData.friendSystem.Dispose();
			loaded.SetValue(null, null);
			SocialManager social = FrontEndUserData.socialManager;
			// 30 s leaves room for the pull and the server round trip before the gifts are filled
			// in.
			Assert.True(EngineLoop.RunUntil(() => social.gifts.Count > 0, 30f));
			// One more frame lets the remaining requests finish processing before the counts are
			// checked.
			EngineLoop.Frame();
			// Only one of the duplicate gifts is kept, and the claim does not show up as a gift
			// request.
			Assert.Equal("7", Assert.Single(social.gifts).dataArray[0]);
			Assert.Empty(social.giftRequests);

			// The duplicate and the claim were deleted for good.
			FrontEndUserData.ReinitializeData();
			Assert.True(EngineLoop.RunUntil(() => FrontEndUserData.socialManager.gifts.Count > 0, 30f));
			Assert.Single(FrontEndUserData.socialManager.gifts);
			Assert.Empty(FrontEndUserData.socialManager.giftRequests);
			Assert.Empty(EngineLoop.exceptions);
		}
		finally
		{
			// Runs even when an assertion fails, so the login and the variables never leak into
			// another test.
			FB.LogOut();
			foreach (string name in new[] { "FB_REQUESTS_FILE", "FB_ACCESS_TOKEN", "FB_USER_ID" })
				Environment.SetEnvironmentVariable(name, null);
		}
	}
}
