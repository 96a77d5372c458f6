using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using PVPSdk;
using UnityEngine;
using Xunit;

// The game's jobs that talk to the server, run by the engine stand-in's frame loop against the game server
// stand-in (its own process on free loopback ports). The other player of a two-player job is a second copy
// of the game (OtherGame).
public class GameServerTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "gameserver-tests-" + Guid.NewGuid().ToString("N"));
	OtherGame other;

	public GameServerTests(GameServerProcess server)
	{
		this.server = server;
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(dir, "persistent");
		Directory.CreateDirectory(Application.persistentDataPath);
		Environment.SetEnvironmentVariable("HOTFIX_URI", server.httpUri);
		Config.HttpUri = server.httpUri;
	}

	public void Dispose()
	{
		// This test's game objects hear nothing more.
		PVPGlobal.handlerRegister = new PVPSdk.PVP.Handler.HandlerRegister();
		EngineLoop.Reset();
		Directory.Delete(dir, true);
	}

	// Runs this game's frames, and the other player's, until done or the time is up.
	bool RunUntil(Func<bool> done, float seconds = 30f)
	{
		return EngineLoop.RunUntil(() =>
		{
			if (other != null)
				other.Frame();
			return done();
		}, seconds);
	}

	void LoginAsGuest()
	{
		Login(login => login.InitiateLoginAsGuest());
	}

	// A login the way the login panel starts it; LoginService then connects to the game server.
	void Login(Action<LoginService> start)
	{
		PVPGlobal.Init("test");
		LoginService login = new LoginService();
		bool success = false, fail = false;
		login.loginSuccess = () => success = true;
		login.loginFail = () => fail = true;
		start(login);
		Assert.True(RunUntil(() => success || fail));
		login.Dispose();
		Assert.True(success);
	}

	// The other player: logged in (a guest unless start says otherwise) and connected in its own copy of the game.
	dynamic OtherPlayer(Action<dynamic> start = null)
	{
		other = new OtherGame(Path.Combine(dir, "other"));
		other.Set("PVPSdk.Config", "HttpUri", server.httpUri);
		other.Call("PVPSdk.PVPGlobal", "Init", "test");
		dynamic login = other.New("LoginService");
		bool success = false;
		login.loginSuccess = (Action)(() => success = true);
		(start ?? (l => l.InitiateLoginAsGuest()))(login);
		Assert.True(RunUntil(() => success));
		return other.Get("PVPSdk.PVPGlobal", "localAppPlayer");
	}

	[Fact]
	public void GuestLoginConnectsToTheGameServer()
	{
		LoginAsGuest();
		Assert.True(PVPGlobal.connectedToGameServer);
		Assert.Equal(PVPGlobal.player.playerId, PVPGlobal.localAppPlayer.playerId);
		// The server's clock, in Unix seconds, is the game's server time.
		Assert.InRange(LoginService.serverTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
	}

	[Fact]
	public void AFacebookAccountIsOnePlayerOnEveryDeviceAndLogsInAgainAutomatically()
	{
		Environment.SetEnvironmentVariable("FB_USER_ID", "fb-user");
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", "fb-token-" + Guid.NewGuid().ToString("N"));
		try
		{
			Login(login => login.InitiateLoginAsFacebook());
			ulong playerId = PVPGlobal.player.playerId;
			Assert.Equal(PVPSdk.PVP.LoginType.FACEBOOK_2, PVPGlobal.player.loginType);
			// Another device with the same account.
			dynamic otherPlayer = OtherPlayer(login => login.InitiateLoginAsFacebook());
			Assert.Equal(playerId, (ulong)otherPlayer.playerId);
			// The login panel's automatic login, from what the last login kept.
			Login(login => Player.OpAutoLogin());
			Assert.Equal(playerId, PVPGlobal.localAppPlayer.playerId);
			// This device's guest is someone else.
			LoginAsGuest();
			Assert.NotEqual(playerId, PVPGlobal.player.playerId);
		}
		finally
		{
			Facebook.Unity.FB.LogOut();
			Environment.SetEnvironmentVariable("FB_USER_ID", null);
			Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", null);
		}
	}

	[Fact]
	public void CustomDataWrittenBySetterIsReadBackAfterARelogin()
	{
		LoginAsGuest();
		ulong playerId = PVPGlobal.player.playerId;
		int answers = 0;
		PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += (code, data) => answers++;
		PVPGlobal.handlerRegister.appPlayerUpdateInfoResponseHandler += (code, data) => answers++;
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		setter.BeginSet();
		setter.chip = 4321;
		setter.guide = true;
		Assert.True(setter.EndSet());
		setter.level = 9;
		// The day's three beginner encouragements, all used.
		FrontEndUserData.ReinitializeData();
		for (int i = 0; i < 3; i++)
			FrontEndUserData.statusData.UseBeginnerEncourage();
		Assert.True(RunUntil(() => answers == 5));

		LocalAppPlayer before = PVPGlobal.localAppPlayer;
		LoginAsGuest();
		Assert.NotSame(before, PVPGlobal.localAppPlayer);
		Assert.Equal(playerId, PVPGlobal.localAppPlayer.playerId);
		UserCustomDataGetter getter = UserCustomDataGetter.LocalUser();
		Assert.Equal(4321, getter.chip);
		Assert.True(getter.guide);
		Assert.Equal(9, getter.level);
		Assert.False(getter.statusData.haveBeginnerEncourage);
	}

	[Fact]
	public void TwoClientsAreMatchedIntoOneRoom()
	{
		LoginAsGuest();
		dynamic otherPlayer = OtherPlayer();
		// Past level 5, so the score band comes from no configuration.
		FrontEndUserData.level = 9;
		other.Set("FrontEndUserData", "level", 9);
		bool matched = false, otherMatched = false;
		BattleMatchingService matching = new BattleMatchingService(1, 10, 100);
		matching.matchSuccess = () => matched = true;
		dynamic otherMatching = other.New("BattleMatchingService", 1, 10, 100);
		otherMatching.matchSuccess = (Action)(() => otherMatched = true);
		matching.Start();
		otherMatching.Start();
		Assert.True(RunUntil(() => matched && otherMatched));

		dynamic otherRoom = other.Get("PVPSdk.PVPGlobal", "room");
		Assert.Equal(new[] { PVPGlobal.player.playerId, (ulong)otherPlayer.playerId }, PVPGlobal.room.randomSequence.ToArray().OrderBy(x => x));
		// Both sides agree on who breaks.
		Assert.Equal(PVPGlobal.room.randomSequence[0], (ulong)otherRoom.randomSequence[0]);
	}

	[Fact]
	public void ALoneClientsMatchFailsWithNoOpponent()
	{
		LoginAsGuest();
		FrontEndUserData.level = 9;
		bool failed = false;
		BattleMatchingService matching = new BattleMatchingService(2, 1, 100);
		matching.matchFail = () => failed = true;
		matching.Start();
		Assert.True(RunUntil(() => failed));
		Assert.Null(PVPGlobal.room);

		// Cancelled at once: no answer comes after, not even when a room is there.
		bool answered = false;
		BattleMatchingService cancelled = new BattleMatchingService(2, 1, 100);
		cancelled.matchFail = cancelled.matchSuccess = () => answered = true;
		cancelled.Start();
		cancelled.Cancel();
		typeof(PVPGlobal).GetProperty("room").SetValue(null, System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Room)));
		Assert.False(RunUntil(() => answered, 3f));
		typeof(PVPGlobal).GetProperty("room").SetValue(null, null);
	}

	[Fact]
	public void AFriendRequestIsAccepted()
	{
		LoginAsGuest();
		dynamic otherPlayer = OtherPlayer();
		FriendSystem friends = new FriendSystem();
		dynamic otherFriends = other.New("FriendSystem");
		bool listChanged = false;
		friends.friendListChangeNotify += () => listChanged = true;
		Assert.True(RunUntil(() => friends.IsInitialized && otherFriends.IsInitialized));

		friends.AddFriend((ulong)otherPlayer.playerId);
		Assert.True(RunUntil(() => otherFriends.friendRequestList.Count == 1));
		Assert.Equal(PVPGlobal.player.playerId, (ulong)otherFriends.friendRequestList[0].playerId);
		listChanged = false;
		otherFriends.ReplyNewFriendRequest(otherFriends.friendRequestList[0], true);
		Assert.True(RunUntil(() => listChanged));

		FriendSystem reloaded = new FriendSystem();
		Assert.True(RunUntil(() => reloaded.IsInitialized));
		Assert.True(reloaded.IsFriend((ulong)otherPlayer.playerId));
	}

	[Fact]
	public void AScoreIsSubmittedAndListed()
	{
		LoginAsGuest();
		dynamic otherPlayer = OtherPlayer();
		// LeaderboardSubmitter keeps one instance while a reply is due; an earlier test's may still wait.
		typeof(LeaderboardSubmitter).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		other.Call("LeaderboardSubmitter", "WinOnce");
		LeaderboardSubmitter.WinOnce();
		LeaderboardSubmitter.WinOnce();
		PVPSdk.Leaderboards.LeaderboardData list = null;
		int submitted = 0;
		PVPGlobal.handlerRegister.leaderboardSubmitScoreResponseHandler += code => submitted++;
		Assert.True(RunUntil(() => submitted == 2));
		PVPGlobal.handlerRegister.leaderboardGetListResponseHandler += (code, data) => list = data;
		Leaderboard.OpLeaderboardGetList("id1", PVPSdk.Leaderboards.SpatialDimension.World, PVPSdk.Leaderboards.TimeDimension.ThisWeek, 0, 20);
		Assert.True(RunUntil(() => list != null));
		var mine = list.list.Find(m => m.playerId == PVPGlobal.player.playerId);
		var theirs = list.list.Find(m => m.playerId == (ulong)otherPlayer.playerId);
		Assert.Equal(2, mine.score);
		Assert.Equal(1, theirs.score);
		Assert.True(mine.order < theirs.order);
	}

	[Fact]
	public void AChallengeShowsOnTheFriendsChallengePanelWhoseRefusalReachesTheChallengerAndAcceptanceMatchesBoth()
	{
		LoginAsGuest();
		// What the login ends with: the player's data (a new FriendSystem) loaded, then logged in.
		FrontEndUserData.ReinitializeData();
		LoginService.loggedIn = true;
		dynamic challenger = OtherPlayer();
		// The challenger hears how its challenge ended.
		int outcome = -1;
		object register = other.Get("PVPSdk.PVPGlobal", "handlerRegister");
		FieldInfo finished = register.GetType().GetField("socialTakeUpChallengeFinishedBroadcastHandler");
		Action<int, string, string> heard = (code, key, id) => outcome = code;
		finished.SetValue(register, Delegate.CreateDelegate(finished.FieldType, heard.Target, heard.Method));
		// The general panel as the start makes it.
		GameObject general = new GameObject("ChallengeFriendPanel");
		EngineLoop.MarkPlaceholder(general);
		ChallengeFriendPanel panel = general.AddComponent<ChallengeFriendPanel>();
		EngineLoop.Frame();
		Assert.False(panel.window.activeSelf);

		other.Call("PVPSdk.Social", "OpSubmitChallenge", 1, PVPGlobal.player.playerId);
		Assert.True(RunUntil(() => panel.window.activeSelf));
		Assert.Equal((string)challenger.name, panel.challengerName.text);
		panel.Refuse();
		Assert.False(panel.window.activeSelf);
		Assert.True(RunUntil(() => outcome == 13103));

		// Another try, accepted: one room for both.
		other.Call("PVPSdk.Social", "OpSubmitChallenge", 1, PVPGlobal.player.playerId);
		Assert.True(RunUntil(() => panel.window.activeSelf));
		panel.Accept();
		Assert.True(RunUntil(() => outcome == 0 && PVPGlobal.room != null));
		Assert.Equal(PVPGlobal.room.randomSequence, (List<ulong>)((dynamic)other.Get("PVPSdk.PVPGlobal", "room")).randomSequence);
		Assert.False(panel.window.activeSelf);
	}

	// A refused challenge waits in the queue until it is looked at; the next one is still announced.
	[Fact]
	public void AChallengeAfterARefusedOneIsAnnounced()
	{
		LoginAsGuest();
		OtherPlayer();
		FriendSystem friends = new FriendSystem();
		FriendBattleRequest announced = null;
		friends.incomeFriendBattleRequestNotify += r => announced = r;
		other.Call("PVPSdk.Social", "OpSubmitChallenge", 1, PVPGlobal.player.playerId);
		Assert.True(RunUntil(() => announced != null));
		announced.Refuse();

		FriendBattleRequest refused = announced;
		other.Call("PVPSdk.Social", "OpSubmitChallenge", 1, PVPGlobal.player.playerId);
		Assert.True(RunUntil(() => announced != refused));
		Assert.Same(announced, friends.currentFriendBattleRequest);
		friends.Dispose();
	}

	[Fact]
	public void TheFriendsLeaderboardListsTheAskingPlayerAndItsFacebookFriendsTheWorldOneEveryone()
	{
		string id = Guid.NewGuid().ToString("N"), me = "me-" + id, friend = "friend-" + id;
		ulong[] players = new ulong[3];
		int submitted = 0;
		PVPGlobal.handlerRegister.leaderboardSubmitScoreResponseHandler += code => submitted++;
		try
		{
			// A stranger, a Facebook friend and this player each have a score.
			for (int i = 0; i < 3; i++)
			{
				Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", server.facebookFile);
				Environment.SetEnvironmentVariable("FB_USER_ID", i == 1 ? friend : me);
				Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", "token-" + (i == 1 ? friend : me));
				Environment.SetEnvironmentVariable("FB_FRIENDS", i == 1 ? me : friend);
				Login(login => { if (i == 0) login.InitiateLoginAsGuest(); else login.InitiateLoginAsFacebook(); });
				players[i] = PVPGlobal.player.playerId;
				Leaderboard.OpLeaderboardSubmitScore("id2", (uint)(100 + i), PVPSdk.Leaderboards.UpdateType.TotalScore, 0, 5f);
				Assert.True(RunUntil(() => submitted == i + 1));
			}
			PVPSdk.Leaderboards.LeaderboardData list = null;
			PVPGlobal.handlerRegister.leaderboardGetListResponseHandler += (code, data) => list = data;
			Leaderboard.OpLeaderboardGetList("id2", PVPSdk.Leaderboards.SpatialDimension.Friends, PVPSdk.Leaderboards.TimeDimension.ThisWeek, 0, 20);
			Assert.True(RunUntil(() => list != null));
			Assert.Equal(new[] { players[2], players[1] }, list.list.Select(m => m.playerId));
			Assert.Equal(new uint[] { 1, 2 }, list.list.Select(m => m.order));
			list = null;
			Leaderboard.OpLeaderboardGetList("id2", PVPSdk.Leaderboards.SpatialDimension.World, PVPSdk.Leaderboards.TimeDimension.ThisWeek, 0, 20);
			Assert.True(RunUntil(() => list != null));
			Assert.Subset(list.list.Select(m => m.playerId).ToHashSet(), players.ToHashSet());
		}
		finally
		{
			Facebook.Unity.FB.LogOut();
			foreach (string name in new[] { "FB_REQUESTS_FILE", "FB_ACCESS_TOKEN", "FB_USER_ID", "FB_FRIENDS" })
				Environment.SetEnvironmentVariable(name, null);
		}
	}

	[Fact]
	public void LaunchInstallsTheServersNewerHotfixThenLoadsItsConfigDataBeforeTheMainScene()
	{
		// The manifest ships with the game; configdata comes only in the server's version 3, larger than one
		// download step (HttpDownload asks for 50000-byte ranges).
		Application.streamingAssetsPath = Path.Combine(dir, "StreamingAssets");
		Directory.CreateDirectory(Application.streamingAssetsPath);
		File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "AssetBundle"),
			@"{ ""AssetBundleManifest"": { ""type"": ""AssetBundleManifest"", ""bundles"": { ""configdata"": [] } } }");
		string bundle = @"{ ""Assets/Prefabs/RuntimeConfigData.prefab"": { ""type"": ""GameObject"" } }";
		bundle += new string(' ', 120000);
		using (ZipArchive zip = ZipFile.Open(Path.Combine(server.hotfixDir, "3.zip"), ZipArchiveMode.Create))
		{
			using (StreamWriter entry = new StreamWriter(zip.CreateEntry("configdata", CompressionLevel.NoCompression).Open()))
				entry.Write(bundle);
		}

		GameObject launch = new GameObject("Launch");
		launch.SetActive(false);
		HotfixResourceUpdater hotfix = launch.AddComponent<HotfixResourceUpdater>();
		LaunchFinisher finisher = launch.AddComponent<LaunchFinisher>();
		finisher.updateProgress = new GameObject("Progress").AddComponent<UnityEngine.UI.Image>();
		finisher.percentText = new GameObject("Percent").AddComponent<UnityEngine.UI.Text>();
		RuntimeGameConfigInitializer initializer = launch.AddComponent<RuntimeGameConfigInitializer>();
		initializer.launchFinisher = finisher;
		initializer.hotfixUpdater = hotfix;
		launch.SetActive(true);
		string scene = null;
		bool configLoaded = false;
		EngineLoop.SceneLoader = s => { scene = s; configLoaded = initializer.Done(); };
		EngineLoop.Frame();
		// The config loading waits while the package downloads.
		Assert.False(hotfix.Done());

		Assert.True(EngineLoop.RunUntil(() => scene != null, 30f));
		Assert.Equal("Main", scene);
		// Loaded from the installed package: the game's own folder has no configdata.
		Assert.True(configLoaded);
		string installed = Path.Combine(Application.persistentDataPath, "hotfix");
		Assert.Equal("3", File.ReadAllText(Path.Combine(installed, "version.dat")).Trim());
		Assert.Equal(bundle, File.ReadAllText(Path.Combine(installed, "configdata")));
		Assert.Empty(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Download/hotfix")));
		Assert.Empty(EngineLoop.exceptions);
		File.Delete(Path.Combine(server.hotfixDir, "3.zip"));
	}

	[Fact]
	public void AnUnreachableHotfixServerLeavesTheFramesRunningAndIsAskedAgainUntilItAnswers()
	{
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		string uri = "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port + "/";
		closed.Stop();
		Environment.SetEnvironmentVariable("HOTFIX_URI", uri);
		HotfixResourceUpdater hotfix = new GameObject("Launch").AddComponent<HotfixResourceUpdater>();
		int frames = Time.frameCount;
		// Frames go on (run on another thread, so that a loop that never yields fails the test instead of hanging it).
		Assert.True(Task.Run(() => EngineLoop.RunUntil(() => false, 2.5f)).Wait(20000));
		Assert.True(Time.frameCount > frames + 10);
		Assert.False(hotfix.Done());

		using (HttpListener up = new HttpListener())
		{
			up.Prefixes.Add(uri);
			up.Start();
			up.GetContextAsync().ContinueWith(t =>
			{
				using (StreamWriter answer = new StreamWriter(t.Result.Response.OutputStream))
					answer.WriteLine(new HotfixUpdateResource().version);
			});
			Assert.True(EngineLoop.RunUntil(hotfix.Done, 10f));
		}
	}
}
