using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

// The game's jobs that talk to the server, run by the engine stand-in's frame loop against the game server
// stand-in (its own process on free loopback ports).
public class GameServerTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "gameserver-tests-" + Guid.NewGuid().ToString("N"));

	public GameServerTests(GameServerProcess server)
	{
		this.server = server;
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(dir, "persistent");
		Directory.CreateDirectory(Application.persistentDataPath);
		Environment.SetEnvironmentVariable("HOTFIX_URI", server.httpUri);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Directory.Delete(dir, true);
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
