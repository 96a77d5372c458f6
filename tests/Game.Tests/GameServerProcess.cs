using System;
using System.Diagnostics;
using System.IO;

// Starts the game server stand-in (stubs/GameServer) as its own process on free loopback ports, for one
// test class; it stops with the class.
public class GameServerProcess : IDisposable
{
	readonly Process process;

	public string httpUri { get; private set; }
	public int socketPort { get; private set; }
	public string hotfixDir { get; private set; }
	// The Facebook stand-in's shared file that the server reads (FB_REQUESTS_FILE for the game's Facebook logins).
	public string facebookFile { get; private set; }

	public GameServerProcess()
	{
		// tests/Game.Tests/bin/<Configuration>/net10.0/ -> stubs/GameServer/bin/<Configuration>/net10.0/GameServer.dll
		DirectoryInfo tfm = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string root = tfm.Parent.Parent.Parent.Parent.Parent.FullName;
		string dll = Path.Combine(root, "stubs", "GameServer", "bin", tfm.Parent.Name, tfm.Name, "GameServer.dll");
		hotfixDir = Path.Combine(Path.GetTempPath(), "gameserver-hotfix-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(hotfixDir);
		facebookFile = Path.Combine(hotfixDir, "facebook.json");
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		foreach (string arg in new[] { "exec", dll, "--http-port", "0", "--socket-port", "0", "--hotfix", hotfixDir, "--facebook", facebookFile, "--parent-pid", Environment.ProcessId.ToString() })
			start.ArgumentList.Add(arg);
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		start.UseShellExecute = false;
		process = Process.Start(start);
		// "GameServer http://127.0.0.1:H/ socket 127.0.0.1:S"
		string[] ready = process.StandardOutput.ReadLine().Split(' ');
		httpUri = ready[1];
		socketPort = int.Parse(ready[3].Split(':')[1]);
	}

	// A new guest logged in to this server and connected to its socket, through the SDK.
	public void LogInGuest()
	{
		LogIn("");
	}

	// A guest, or the player of a Facebook access token, logged in and connected, through the SDK.
	public void LogIn(string facebookAccessToken)
	{
		PVPSdk.PVPGlobal.Init("test");
		PVPSdk.Config.HttpUri = httpUri;
		PVPSdk.Player.OpLoginOrRegister(facebookAccessToken == "" ? PVPSdk.PVP.LoginType.Guest : PVPSdk.PVP.LoginType.FACEBOOK_2, "", "", facebookAccessToken, 0, 5);
		Xunit.Assert.True(UnityEngine.EngineLoop.RunUntil(() => PVPSdk.PVPGlobal.player != null, 30f));
		PVPSdk.PVPGlobal.player.OpConnectGameServer();
		Xunit.Assert.True(UnityEngine.EngineLoop.RunUntil(() => PVPSdk.PVPGlobal.connectedToGameServer, 30f));
	}

	// The test's approval of one purchase: only then does the billing check answer valid.
	public void Approve(string purchaseData)
	{
		process.StandardInput.WriteLine("approve " + purchaseData);
		process.StandardInput.Flush();
		process.StandardOutput.ReadLine();	// "approved": the server holds it before the game asks
	}

	public void Dispose()
	{
		process.Kill();
		process.WaitForExit();
		Directory.Delete(hotfixDir, true);
	}
}
