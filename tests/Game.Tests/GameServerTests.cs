using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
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
	bool RunUntil(Func<bool> done, float seconds = 10f)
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
		PVPGlobal.Init("test");
		LoginService login = new LoginService();
		bool success = false, fail = false;
		login.loginSuccess = () => success = true;
		login.loginFail = () => fail = true;
		login.InitiateLoginAsGuest();
		Assert.True(RunUntil(() => success || fail));
		login.Dispose();
		Assert.True(success);
	}

	// The other player: a guest logged in and connected in its own copy of the game.
	dynamic OtherPlayer()
	{
		other = new OtherGame(Path.Combine(dir, "other"));
		other.Set("PVPSdk.Config", "HttpUri", server.httpUri);
		other.Call("PVPSdk.PVPGlobal", "Init", "test");
		dynamic login = other.New("LoginService");
		bool success = false;
		login.loginSuccess = (Action)(() => success = true);
		login.InitiateLoginAsGuest();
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
		Assert.True(RunUntil(() => answers == 2));

		LocalAppPlayer before = PVPGlobal.localAppPlayer;
		LoginAsGuest();
		Assert.NotSame(before, PVPGlobal.localAppPlayer);
		Assert.Equal(playerId, PVPGlobal.localAppPlayer.playerId);
		UserCustomDataGetter getter = UserCustomDataGetter.LocalUser();
		Assert.Equal(4321, getter.chip);
		Assert.True(getter.guide);
		Assert.Equal(9, getter.level);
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
		Assert.Equal(PVPGlobal.room.roomId, (string)otherRoom.roomId);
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
		Assert.True(RunUntil(() => failed, 10f));
		Assert.Null(PVPGlobal.room);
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
		Leaderboard.OpLeaderboardGetList("id1", PVPSdk.Leaderboards.SpatialDimension.EARTH, PVPSdk.Leaderboards.TimeDimension.WEEK, 0, 20);
		Assert.True(RunUntil(() => list != null));
		var mine = list.list.Find(m => m.playerId == PVPGlobal.player.playerId);
		var theirs = list.list.Find(m => m.playerId == (ulong)otherPlayer.playerId);
		Assert.Equal(2, mine.score);
		Assert.Equal(1, theirs.score);
		Assert.True(mine.order < theirs.order);
	}

	[Fact]
	public void HotfixResourceUpdaterInstallsTheServersNewerPackage()
	{
		// Version 3 on the server, larger than one download step (HttpDownload asks for 50000-byte ranges).
		byte[] bundle = new byte[120000];
		new System.Random(7).NextBytes(bundle);
		using (ZipArchive zip = ZipFile.Open(Path.Combine(server.hotfixDir, "3.zip"), ZipArchiveMode.Create))
		{
			using (Stream entry = zip.CreateEntry("configdata", CompressionLevel.NoCompression).Open())
				entry.Write(bundle, 0, bundle.Length);
		}

		new GameObject("Boot").AddComponent<HotfixResourceUpdater>();
		string hotfix = Path.Combine(Application.persistentDataPath, "hotfix");
		Assert.True(EngineLoop.RunUntil(() => File.Exists(Path.Combine(hotfix, "version.dat")), 30f));
		Assert.Equal("3", File.ReadAllText(Path.Combine(hotfix, "version.dat")).Trim());
		Assert.Equal(bundle, File.ReadAllBytes(Path.Combine(hotfix, "configdata")));
		Assert.Empty(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Download/hotfix")));
		Assert.Empty(EngineLoop.exceptions);
		File.Delete(Path.Combine(server.hotfixDir, "3.zip"));
	}
}
