using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's data as the boot scene loads it (StreamingAssets: the AssetBundle manifest and configdata, through
// BundleLoader into RuntimeGameConfigs) and the rules the tables serve. The boot scene's HotfixResourceUpdater asks the server stand-in for the version.
public class DataTests : IClassFixture<GameServerProcess>, IDisposable
{
	// tests/Game.Tests/bin/<Configuration>/net10.0/ -> the repository root
	static readonly string root = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)).Parent.Parent.Parent.Parent.Parent.FullName;
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));

	public DataTests(GameServerProcess server)
	{
		this.server = server;
		Environment.SetEnvironmentVariable("HOTFIX_URI", server.httpUri);
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		LanguageData.currentLanguage = GameLanguage.ENGLISH;
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
	}

	// The boot scene: LaunchFinisher with its bar, HotfixResourceUpdater and RuntimeGameConfigInitializer joined as
	// the initializer's fields ask. Runs until it asks for the Main scene.
	RuntimeGameConfigs Boot()
	{
		EngineLoop.Reset();
		Application.dataPath = Path.Combine(root, "Game");
		Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
		Application.persistentDataPath = Path.Combine(dir, "persistent");
		string scene = null;
		EngineLoop.SceneLoader = s => scene = s;
		GameObject boot = new GameObject("Boot");
		boot.SetActive(false);
		LaunchFinisher finisher = boot.AddComponent<LaunchFinisher>();
		finisher.updateProgress = new GameObject("Bar").AddComponent<Image>();
		finisher.percentText = new GameObject("Percent").AddComponent<Text>();
		RuntimeGameConfigInitializer initializer = boot.AddComponent<RuntimeGameConfigInitializer>();
		initializer.launchFinisher = finisher;
		initializer.hotfixUpdater = boot.AddComponent<HotfixResourceUpdater>();
		boot.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => scene == "Main", 30f));
		Assert.Equal("100%", finisher.percentText.text);
		Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
		return RuntimeGameConfigs.instance;
	}

	[Fact]
	public void BootLoadsTheShippedTables()
	{
		RuntimeGameConfigs configs = Boot();
		foreach (var table in typeof(RuntimeGameConfigs).GetFields())
			Assert.True((UnityEngine.Object)table.GetValue(configs) != null, table.Name);
		Assert.Equal("Lv.", configs.text.GetText(1065));
	}

	[Fact]
	public void EveryTextTheCodeAsksForIsThereInEveryLanguage()
	{
		RuntimeGameConfigs configs = Boot();
		// Literal ids in the code, the id holders, and the ids the code picks through variables: CueInfo 1751+i,
		// SettlementPlayer 1063/1064, BallOneMatch 1225/1226, the default portrait 1271, SettlementPanel's share texts,
		// SDKIntergration's notifications.
		var ids = new HashSet<int>();
		foreach (string file in Directory.GetFiles(Path.Combine(root, "Game", "src"), "*.cs", SearchOption.AllDirectories))
			foreach (Match m in Regex.Matches(File.ReadAllText(file), @"(?:GetText\s*\(|showTurnMsg\(|textConfigID = )\s*(\d+)"))
				ids.Add(int.Parse(m.Groups[1].Value));
		Assert.True(ids.Count > 50);
		ids.UnionWith(typeof(TextIndex).GetFields().Select(f => (int)f.GetValue(null)));
		ids.UnionWith(Enum.GetValues(typeof(TableConfig.TextID)).Cast<int>());
		ids.UnionWith(Enumerable.Range(1751, 6).Concat(new[] { 1063, 1064, 1225, 1226, 1271, 1870, 1871, 1872, 1873, 1874, 1876 }));
		ids.UnionWith(Enumerable.Range(1981, 15));
		// The ids the tables hold.
		foreach (var b in configs.battleValue.configs) ids.UnionWith(b.ruleTextID.Split('_').Select(int.Parse));
		foreach (string key in new[] { "QSTitle", "QSPhrase" }) ids.UnionWith(configs.constant.GetConstantValue(key).Split('_').Select(int.Parse));
		ids.UnionWith(configs.achievement.configs.SelectMany(c => new[] { c.displayNameTextID, c.textID }));
		ids.UnionWith(configs.praise.configs.Select(c => c.textID));
		ids.UnionWith(configs.chat.configs.Select(c => c.displayNameTextID));
		ids.UnionWith(configs.cup.configs.Select(c => c.displayNameTextID));
		ids.UnionWith(configs.portrait.configs.Select(c => c.displayNameTextID));
		ids.UnionWith(configs.cue.configs.Select(c => c.displayNameTextID));
		ids.UnionWith(configs.questConfig.questConfigs.SelectMany(q => new[] { q.contentTextId, q.nameTextId }));
		ids.UnionWith(configs.activityModel.configs.SelectMany(a => new[] { a.commodityOffer1, a.commodityButton1, a.commodityOffer2, a.commodityButton2 }));

		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		var empty = new List<string>();
		try
		{
			foreach (GameLanguage language in Enum.GetValues(typeof(GameLanguage)))
			{
				LanguageData.currentLanguage = language;
				foreach (int id in ids)
					if (string.IsNullOrEmpty(configs.text.GetText(id))) empty.Add(language + " " + id);
			}
		}
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("Misss", log.ToString());
		Assert.Empty(empty);
		// The translations are the same texts: the same format arguments in every column.
		foreach (TextConfig t in configs.text.configs)
			foreach (string other in new[] { t.zhCN, t.zhTW, t.esES, t.ptPT, t.ptBR })
				Assert.Equal(Regex.Matches(t.enUS, @"\{\d\}").Select(m => m.Value).OrderBy(s => s), Regex.Matches(other, @"\{\d\}").Select(m => m.Value).OrderBy(s => s));
	}

	[Fact]
	public void ForAGuestTheTablesGiveLevelsTheBeginnerTableQuestsAndTheWheel()
	{
		RuntimeGameConfigs configs = Boot();
		Config.HttpUri = server.httpUri;
		PVPGlobal.Init("data-tests");
		Player.OpLoginOrRegister(LoginType.Guest, "", "", "", 0, 5);
		Assert.True(EngineLoop.RunUntil(() => PVPGlobal.player != null, 30f));
		PVPGlobal.player.OpConnectGameServer();
		Assert.True(EngineLoop.RunUntil(() => PVPGlobal.localAppPlayer != null, 30f));
		FrontEndUserData.ReinitializeData();

		// Level from exp: levels end at 100, 300, 600, 1000 exp; the bar shows the share of the level done.
		FrontEndUserData.exp = 650;
		Assert.Equal(4, FrontEndUserData.level);
		// Past the last level's exp: the last level, as soon as the table is loaded.
		LevelExpConfigTable loaded = ScriptableObject.CreateInstance<LevelExpConfigTable>();
		loaded.configs = configs.levelExp.configs;
		Assert.Equal(loaded.configs.Max(c => c.id), loaded.GetLevelByExp(int.MaxValue));
		Assert.Equal(0.125f, new PlayerLevel(FrontEndUserData.level, FrontEndUserData.exp, configs.levelExp).expPercentage, 3);

		// The lobby's tables 1..6 (cities), the first a beginner table in Singapore, the cheapest; each city has its cup.
		BattleValueConfig first = configs.battleValue.GetFirstBattleValue();
		Assert.True(first.IsBeginnerTable());
		Assert.Contains("Singapore", first.name);
		for (int id = 2; id <= 6; id++)
			Assert.True(configs.battleValue.GetConfig(id).fee > configs.battleValue.GetConfig(id - 1).fee && configs.battleValue.GetConfig(id).isDisplay);
		foreach (TrophyType city in Enum.GetValues(typeof(TrophyType)))
			if (city != TrophyType.INVALID)
				Assert.Contains(TrophyManager.GetConfig(city).name, TrophyManager.GetTrophyName(city));

		// The wheel: each slot comes up as often as its weight says.
		int[] counts = new int[configs.spin.configs.Length];
		const int spins = 5000;
		for (int i = 0; i < spins; i++) counts[configs.spin.DoSpin()]++;
		int total = configs.spin.configs.Sum(s => s.probability);
		for (int slot = 0; slot < counts.Length; slot++)
			Assert.InRange(counts[slot] / (float)spins, configs.spin.GetSpinConfig(slot + 1).probability / (float)total - 0.03f, configs.spin.GetSpinConfig(slot + 1).probability / (float)total + 0.03f);

		// A quest refresh: 2 low, 2 middle and 1 high quest, all different.
		QuestManager quests = FrontEndUserData.questManager;
		Assert.True(quests.Refresh());
		List<QuestInfo> list = quests.lastRefreshQuests;
		Assert.Equal(new[] { QuestDifficulty.Low, QuestDifficulty.Low, QuestDifficulty.Middle, QuestDifficulty.Middle, QuestDifficulty.High }, list.Select(q => q.difficulty));
		Assert.Equal(5, list.Select(q => q.id).Distinct().Count());
		Assert.NotNull(quests.questCueInfo);
		Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
	}

	[Fact]
	public void ResourcesHoldTheBallIconsTablePatternsAndTheChallengePopup()
	{
		Boot();
		SingleClass<CacheMgr>.GetInstance().InitSprite();
		for (int ball = 1; ball <= 15; ball++)
			Assert.Equal(ball.ToString(), SingleClass<CacheMgr>.GetInstance().GetBallSprite(ball.ToString()).name);

		// Every pattern has its five sprites; the tutorial table takes Chicago's.
		TablePattern table = new GameObject("Table").AddComponent<TablePattern>();
		SpriteRenderer[] parts = Enumerable.Range(0, 5).Select(i => new GameObject("Part" + i).AddComponent<SpriteRenderer>()).ToArray();
		table.content1 = new[] { parts[0] };
		table.content2 = new[] { parts[1] };
		table.content3 = new[] { parts[2] };
		table.content4 = new[] { parts[3] };
		table.content5 = new[] { parts[4] };
		table.floor = new GameObject("Floor").AddComponent<SpriteRenderer>();
		foreach (TablePattern.Type type in Enum.GetValues(typeof(TablePattern.Type)))
		{
			table.ChangePattern(type);
			string city = type == TablePattern.Type.Tutorial ? "Chicago" : type.ToString();
			Assert.Equal(Enumerable.Range(1, 5).Select(i => city + "_" + i), parts.Select(p => p.sprite.name));
		}

		// The incoming friend-battle popup: the prefab from Resources, listening to the request once it starts.
		FriendBattleRequest request = new FriendBattleRequest(null);
		TestIncomeFriendBattle.Pop(request);
		EngineLoop.Frame();
		Assert.NotNull(request.cancelNotify);
		Assert.NotNull(request.refuseNotify);
		Assert.True(EngineLoop.exceptions.Count == 0, string.Join("\n", EngineLoop.exceptions));
	}
}
