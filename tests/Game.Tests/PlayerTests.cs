using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

// The start (player/), run as its own process against the game server stand-in: it loads the configs, shows the login
// panel (under the update panel for an older version), logs a new player in as a guest and shows the lobby; typed
// commands stand for the touches.
public class PlayerTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "player-tests-" + Guid.NewGuid().ToString("N"));
	readonly StringBuilder output = new StringBuilder();
	Process player;

	public PlayerTests(GameServerProcess server)
	{
		this.server = server;
	}

	public void Dispose()
	{
		if (player != null && !player.HasExited) player.Kill();
		Directory.Delete(dir, true);
	}

	void Start(params string[] settings)
	{
		// tests/Game.Tests/bin/<Configuration>/net10.0/ -> player/bin/<Configuration>/net10.0/Player.dll
		DirectoryInfo tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string dll = Path.Combine(tfm.Parent.Parent.Parent.Parent.Parent.FullName, "player", "bin", tfm.Parent.Name, tfm.Name, "Player.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		foreach (string arg in new[] { "exec", dll, "PVP_HTTP_URI=" + server.httpUri, "HOTFIX_URI=" + server.httpUri, "PLAYER_DATA=" + dir }.Concat(settings))
			start.ArgumentList.Add(arg);
		start.RedirectStandardInput = start.RedirectStandardOutput = true;
		player = Process.Start(start);
		player.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
		player.BeginOutputReadLine();
		player.StandardInput.AutoFlush = true;
	}

	string Output() { lock (output) return output.ToString(); }

	// Looks at the screen until the panel is on top.
	bool Shows(string panel)
	{
		int from = Output().Length;
		for (int i = 0; i < 40; i++)
		{
			player.StandardInput.WriteLine("screen");
			Thread.Sleep(500);
			string seen = Output().Substring(from);
			if (seen.Contains("panels: " + panel + "\n") || seen.Contains("panels: " + panel + " >")) return true;
		}
		return false;
	}

	// From the login panel to the welcome's choice.
	void LogInAsGuest(string welcome)
	{
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/LoginPanel(Clone) LoginPanel ClickLoginBtn");
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/FacebookWindowPanel(Clone) FacebookLoginSuggestionPanel LoginAsGuest");
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/FacebookWindowPanel(Clone) FacebookLoginSuggestionPanel FadeOutAnimationEnd");
		Assert.True(Shows("WelcomePanel"), Output());
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/WelcomePanel(Clone) WelcomePanel " + welcome);
	}

	[Fact]
	public void ANewPlayerLogsInAsAGuestAndSeesTheLobby()
	{
		Directory.CreateDirectory(dir);
		Start();
		Assert.True(Shows("LoginPanel"), Output());
		Assert.Contains("Being load asset Assets/Prefabs/RuntimeConfigData.prefab", Output());
		// A mistyped path is an error and creates nothing (under the placeholder Canvas, Find alone would).
		player.StandardInput.WriteLine("click Canvas/FunctionPanel/LoginPanl(Clone)");
		Assert.True(Shows("LoginPanel"), Output());
		Assert.Contains("no active object Canvas/FunctionPanel/LoginPanl(Clone)", Output());
		Assert.DoesNotContain("\nCanvas/FunctionPanel/LoginPanl(Clone)", Output());
		LogInAsGuest("ClickNoGiveUp");
		Assert.True(Shows("MainPanel"), Output());

		string top = "Canvas/FunctionPanel/MainPanel(Clone)/Strake-Top/";
		Assert.Contains(top + "PlayerID \"Guest", Output());
		Assert.Contains(top + "ChipSlot/Text_ChipNumber \"0\"", Output());
		Assert.Contains(top + "EXP/Level \"Lv. 1\"", Output());
		// The back key on the lobby, with nothing to close, ends the game (the Android plugin's QuitGame).
		player.StandardInput.WriteLine("key escape");
		Assert.True(player.WaitForExit(10000));
		Assert.DoesNotContain("Error: System.", Output());
	}

	// The welcome's give-up pops the cue and 500 chips (the chip popup's number widget draws "500"); then a city card
	// the chips don't cover routes to the first-charge offer, and one they cover asks the server for a match.
	[Fact]
	public void ACityCardStartsMatchingOnlyWhenTheChipsCoverItsFee()
	{
		Directory.CreateDirectory(dir);
		Start();
		Assert.True(Shows("LoginPanel"), Output());
		LogInAsGuest("ClickGiveUp");
		string celebrate = "Canvas/FunctionPanel/CelebratePanel(Clone)";
		for (int popup = 0; popup < 2; popup++)
		{
			Assert.True(Shows("CelebratePanel"), Output());
			for (int digit = 0; popup == 1 && digit < 3; digit++)
				player.StandardInput.WriteLine("call " + celebrate + "/itemAmount/Digit(Clone)#" + digit + " Image get_sprite");
			player.StandardInput.WriteLine("call " + celebrate + " CelebratePanel ClosePanel");
			player.StandardInput.WriteLine("call " + celebrate + " CelebratePanel FadeOutAnimationEnd");
		}
		Assert.True(Shows("WheelOfFortunePanel"), Output());
		Assert.Contains("Text_5 (UnityEngine.Sprite)\nText_0 (UnityEngine.Sprite)\nText_0 (UnityEngine.Sprite)\n", Output());
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/WheelOfFortunePanel(Clone) WheelSpinPanel ClosePanel");
		Assert.True(Shows("MainPanel"), Output());
		Assert.Contains("ChipSlot/Text_ChipNumber \"500\"", Output());

		// The lobby's Battle button shows the city cards.
		Assert.DoesNotContain("MainPanel(Clone)/Center-Battle", Output());
		player.StandardInput.WriteLine("click Canvas/FunctionPanel/MainPanel(Clone)/Center-Main/Battle");
		Assert.True(Shows("MainPanel"), Output());
		string grid = "Canvas/FunctionPanel/MainPanel(Clone)/Center-Battle/CityScrollView/Grid/";
		Assert.Contains(grid + "City3/Content/fee \"2,000\"", Output());
		player.StandardInput.WriteLine("call " + grid + "City3/Content BattleEntrance ClickEntrance 10");
		Assert.True(Shows("AdvertisingPanel > MainPanel"), Output());
		Assert.Contains("AdvertisingPanel(Clone)/firstChargePage", Output());
		player.StandardInput.WriteLine("call Canvas/FunctionPanel/AdvertisingPanel(Clone) AdvertisePanel ClosePanel");
		Assert.True(Shows("MainPanel"), Output());
		Assert.DoesNotContain("MATCHING SERVICE - Start", Output());

		player.StandardInput.WriteLine("call " + grid + "City1/Content BattleEntrance ClickEntrance 10");
		Assert.True(Shows("BattleMatchingPanel"), Output());
		Assert.Contains("MATCHING SERVICE - Start", Output());
		player.StandardInput.WriteLine("quit");
		Assert.True(player.WaitForExit(10000));
		Assert.DoesNotContain("Error: System.", Output());
	}

	[Fact]
	public void AnOlderVersionShowsTheUpdatePanelOverTheLoginUntilItIsClosed()
	{
		Directory.CreateDirectory(dir);
		Start("APP_VERSION=1.0", "ANDROID_INAPP_OPTIONS={app_version=1.2}");
		Assert.True(Shows("UpdatePanel > LoginPanel"), Output());
		player.StandardInput.WriteLine("key escape");
		Assert.True(Shows("LoginPanel"), Output());
		player.StandardInput.WriteLine("quit");
		Assert.True(player.WaitForExit(10000));
	}
}
