/*
 * Builds game objects, config tables made with ScriptableObject.CreateInstance, and managers on
 * the stub engine, then checks what the game reads back: sound muting, text by language, shop
 * offers, trophies, portraits, cues, the exp bar and the table's walk corners. Several results
 * rest on static state (GameOptions, LanguageData.currentLanguage,
 * TrophyManager.unlockTrophyType), which the tests set or clear before relying on it and, for the
 * language, put back afterwards.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's classes that the part-A gaps (enums, interfaces, config tables) brought into the build.
public class GameClassesATests : EngineFolders
{
	/// <summary>
	/// Makes a GameObject with the given name holding a new T; names matter here, as
	/// GameSound.Play(GameSoundType.BGM) below plays the child called BGM.
	/// </summary>
	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void ButtonsPlayTheTapSoundAndSoundsAreFoundByName()
	{
		GameObject root = new GameObject("GameSound");
		AudioSource tap = Add<AudioSource>("Tap");
		AudioSource bgm = Add<AudioSource>("BGM");
		tap.transform.SetParent(root.transform);
		bgm.transform.SetParent(root.transform);
		root.AddComponent<GameSound>();

		Add<TapSound>("Button").Play();
		Assert.True(tap.isPlaying);
		Assert.False(bgm.isPlaying);

		GameSound.Play(GameSoundType.BGM);
		Assert.True(bgm.isPlaying);
		GameSound.Stop(GameSoundType.BGM);
		Assert.False(bgm.isPlaying);
	}

	[Fact]
	public void ASoundSwitchedOffInTheSettingsIsMutedAtOnceAndAfterARestart()
	{
		// Each child AudioSource of GameSound carries a listener, of type BGM on the BGM child.
		Func<AudioSource[]> build = () =>
		{
			GameObject root = new GameObject("GameSound");
			// The root stays inactive until every listener has its type, since in Unity an
			// inactive object's components get Awake and OnEnable only on activation; one frame is
			// then run before the sources are returned.
			root.SetActive(false);
			AudioSource[] sources = { Add<AudioSource>("Tap"), Add<AudioSource>("BGM") };
			foreach (AudioSource source in sources)
			{
				source.transform.SetParent(root.transform);
				source.gameObject.AddComponent<GameSoundOptionListener>().type = source.name == "BGM" ? GameSoundOptionListener.AudioType.BGM : GameSoundOptionListener.AudioType.Sound;
			}
			root.SetActive(true);
			EngineLoop.Frame();
			return sources;
		};
		AudioSource[] sounds = build();
		Assert.False(sounds[0].mute);

		// Switching GameOptions.sound off mutes the Sound listener's source at once, with no frame
		// run, and leaves the BGM source unmuted.
		GameOptions.sound = false;
		Assert.True(sounds[0].mute);
		Assert.False(sounds[1].mute);

		// The data path is kept across EngineLoop.Reset and restored, so the rebuilt sources find
		// the option saved before the reset and Tap comes up muted.
		string persistent = Application.persistentDataPath;
		EngineLoop.Reset();
		Application.persistentDataPath = persistent;
		sounds = build();
		Assert.True(sounds[0].mute);
		Assert.False(sounds[1].mute);
		GameOptions.bgm = false;
		Assert.True(sounds[1].mute);
	}

	[Fact]
	public void TheChosenLanguagePicksTheTextColumnAndIsKept()
	{
		TextConfigTable table = ScriptableObject.CreateInstance<TextConfigTable>();
		// GetText returns the column of LanguageData.currentLanguage, so the same id 1 yields
		// Jugar, 開始 or Jogar! below.
		table.configs = new[] { new TextConfig { id = 1, enUS = "Play", esES = "Jugar", zhCN = "开始", zhTW = "開始", ptPT = "Jogar", ptBR = "Jogar!" } };

		LanguageData.currentLanguage = GameLanguage.SPANISH;
		Assert.Equal("Jugar", table.GetText(1));
		Assert.Equal("Español", LanguageData.currentLanguageName);
		Assert.Equal((int)GameLanguage.SPANISH, PlayerPrefs.GetInt("LanguageSetting"));

		LanguageData.currentLanguage = GameLanguage.CHINESE_TRADITIONAL;
		Assert.Equal("開始", table.GetText(1));
		LanguageData.currentLanguage = GameLanguage.PORTUGUESE_BRAZIL;
		Assert.Equal("Jogar!", table.GetText(1));
		// An unknown id is logged and shows nothing.
		Assert.Equal(string.Empty, table.GetText(2));
		// The language is static and stored in PlayerPrefs, so it is set back to English for the
		// tests that follow.
		LanguageData.currentLanguage = GameLanguage.ENGLISH;
	}

	[Fact]
	public void TheShopListsChipAndGoldOffersByWeight()
	{
		ShopConfigTable table = ScriptableObject.CreateInstance<ShopConfigTable>();
		table.configs = new[] {
			new ShopConfig { id = 1, type = "Chip", weight = 3, finalPrice = 5000, storeIdentifier = "chip.big" },
			new ShopConfig { id = 2, type = "Gold", weight = 1, finalPrice = 20, storeIdentifier = "gold.small" },
			new ShopConfig { id = 3, type = "Chip", weight = 1, finalPrice = 1000, storeIdentifier = "chip.small" },
			new ShopConfig { id = 4, type = "chip", weight = 0, finalPrice = 1, storeIdentifier = "chip.wrong" },
		};

		// Entry 4's type is lowercase chip and is left out, so the type match is case-sensitive;
		// WeightAscending then puts chip.small (weight 1) before chip.big (weight 3).
		var chips = table.GetChipConfigs();
		chips.Sort(ShopConfig.WeightAscending);
		Assert.Equal(new[] { "chip.small", "chip.big" }, chips.Select(c => c.storeIdentifier));
		// A Chip offer's product fills GameMoney's first value and a Gold offer's the second: 1000
		// chips here, 20 gold below.
		Assert.Equal(new GameMoney(1000, 0), chips[0].product);

		var gold = table.GetGoldConfigs();
		Assert.Equal(new GameMoney(0, 20), Assert.Single(gold).product);

		Assert.Equal(3, table.GetConfigByStoreIdentifier("chip.small").id);
		// Assert.Throws<Exception> passes only on that exact type, so an unknown identifier must
		// throw a plain Exception, not a subclass.
		Assert.Throws<Exception>(() => table.GetConfigByStoreIdentifier("none"));
	}

	[Fact]
	public void WinningACityEnoughTimesUnlocksItsTrophyForItsActiveTime()
	{
		// The TrophyManagers below read cup thresholds from this RuntimeGameConfigs, not from an
		// argument; SINGAPORE is cup 1, as the unlocked ids show, so its second win unlocks it.
		RuntimeGameConfigs configs = Add<RuntimeGameConfigs>("RuntimeConfigData");
		configs.cup = ScriptableObject.CreateInstance<CupConfigTable>();
		configs.cup.configs = new[] {
			new CupConfig { id = 1, won = 2, activeHours = 24, effectChip = 10 },
			new CupConfig { id = 5, won = 1, activeHours = 24 },
			new CupConfig { id = 6, won = 3, activeHours = 24 },
		};
		Add<NotifyPopper>("NotifyPopper");
		TrophyManager.unlockTrophyType.Clear();

		TrophyManager mgr = new TrophyManager();
		Assert.Equal(TrophyType.INVALID, mgr.recentTrophy);
		mgr.AchieveOnce(TrophyType.SINGAPORE);
		Assert.False(mgr.IsTrophyUnlocked(TrophyType.SINGAPORE));
		Assert.Equal(1, mgr.GetTrophyAchieveTimes(TrophyType.SINGAPORE));
		mgr.AchieveOnce(TrophyType.SINGAPORE);
		Assert.True(mgr.IsTrophyUnlocked(TrophyType.SINGAPORE));
		Assert.Equal(TrophyType.SINGAPORE, mgr.recentTrophy);
		Assert.Contains(TrophyType.SINGAPORE, TrophyManager.unlockTrophyType);

		// Cup 5 is Chicago's, cup 6 Shanghai's; a robot (fake mode) unlocks without a pop-up.
		TrophyManager robot = new TrophyManager(true);
		// Chicago's cup 5 needs one win, so one AchieveOnce unlocks it for the robot, yet mgr's
		// unlocked list still holds only cup 1.
		robot.AchieveOnce(TrophyType.CHICAGO);
		Assert.Equal(new[] { 5 }, robot.GetAllUnlockedTrophys().Select(c => c.id));
		Assert.Equal(new[] { 1 }, mgr.GetAllUnlockedTrophys().Select(c => c.id));
		Assert.Equal(3, mgr.GetTrophyNeedAchieveTimes(TrophyType.SHANGHAI));

		// The reloaded manager keeps Singapore unlocked and counts one unlock, the robot's Chicago
		// being on another instance; the time left is at most the cup's 24 active hours.
		TrophyManager stored = TrophyManager.Deserialize(mgr.Serialize());
		Assert.True(stored.IsTrophyUnlocked(TrophyType.SINGAPORE));
		Assert.Equal(1, stored.unlockTrophyCount);
		Assert.True(mgr.GetTrophyLeftTime(TrophyType.SINGAPORE) <= TimeSpan.FromHours(24));
	}

	[Fact]
	public void ANewPlayerOwnsAndUsesTheDefaultPortrait()
	{
		PortraitConfigTable table = ScriptableObject.CreateInstance<PortraitConfigTable>();
		table.defaultPortraitAName = "FrameA";
		table.defaultPortraitBName = "FrameB";
		table.configs = new[] { new PortraitConfig { id = 2, name = "Red", cost = new GameMoney(500), display = true } };

		// A new manager is saved and reloaded before the checks, so its defaults must survive the
		// round trip: Default owned and in use, Red not bought.
		PortraitManager mgr = PortraitManager.Deserialize(PortraitManager.CreateNewPortraitManager().Serialize());
		Assert.True(mgr.IsPurchased(PortraitType.Default));
		Assert.False(mgr.IsPurchased(PortraitType.Red));
		// Default has no entry in configs and takes its frame from defaultPortraitAName, while
		// Blue, in neither, throws ArgumentException; GameMoney(500) equals GameMoney(500, 0).
		Assert.Equal("FrameA", table.GetConfig(mgr.usingPortrait).image1Name);
		Assert.Equal(new GameMoney(500, 0), table.GetConfig(PortraitType.Red).cost);
		Assert.Throws<ArgumentException>(() => table.GetConfig(PortraitType.Blue));
	}

	[Fact]
	public void ACuesBarsReadANumberOrAGradeAndItsChoiceSurvivesBothSaveLayouts()
	{
		// The shop's bars: a number, or a grade's place in F, F+, E ... SSS.
		CueConfig shown = new CueConfig { forceDisplay = "8", spinDisplay = "B", aimDisplay = " A+ ", timeDisplay = "?" };
		// Grades count from F = 0 in half steps (F, F+, E, E+ ...), so B is 8 and A+ is 11; the
		// spaces around A+ are trimmed, 8 is read as a number, and ? gives 0.
		Assert.Equal(new[] { 8, 8, 11, 0 }, new[] { shown.forceLevel, shown.spinLevel, shown.aimLevel, shown.timeLevel });

		RuntimeGameConfigs configs = Add<RuntimeGameConfigs>("RuntimeConfigData");
		configs.cue = ScriptableObject.CreateInstance<CueConfigTable>();
		configs.cue.configs = new[] { new CueConfig { id = 1 }, new CueConfig { id = 5 } };
		CueManager cues = CueManager.CreateNewCueManager();
		cues.ChangeCurrentCue(5);
		Assert.Equal(5, CueManager.Deserialize(cues.Serialize()).currentCueConfig.id);
		Assert.Equal(5, CueManager.Deserialize(cues.OldSerialize()).currentCueConfig.id);
	}

	[Fact]
	public void TheSettlementsExpBarEndsAMatchThatAddsNoExp()
	{
		RuntimeGameConfigs configs = Add<RuntimeGameConfigs>("RuntimeConfigData");
		configs.levelExp = ScriptableObject.CreateInstance<LevelExpConfigTable>();
		configs.levelExp.configs = new[] { new LevelExpConfig { id = 1, exp = 100 }, new LevelExpConfig { id = 2, exp = 300 } };
		configs.text = ScriptableObject.CreateInstance<TextConfigTable>();
		configs.text.configs = new[] { new TextConfig { id = 1020, enUS = "Lv. {0}" } };
		GameObject bar = new GameObject("ExpProgress");
		EngineLoop.MarkPlaceholder(bar);
		ExpProgressPanel panel = bar.AddComponent<ExpProgressPanel>();

		// ExpRise(50, 50) starts and ends at 50, adding no exp: 50 of level 1's 100 shows as 50%,
		// and text 1020 formats the label with 1. RunUntil's condition is never true, so frames
		// run the full 0.2 s, and no exception may be recorded.
		panel.ExpRise(50, 50);
		EngineLoop.RunUntil(() => false, 0.2f);
		Assert.Equal("50%", panel.progress.text);
		Assert.Equal("Lv. 1", panel.levelText.text);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void TheTablesWalkCornersAreOnTheBallPlaneWhereverTheirParentSits()
	{
		Application.dataPath = Path.Combine(MatchScene.RepoDir(), "Game");
		GameObject prefab = (GameObject)Resources.Load("Match/Table");
		Transform walk = prefab.transform.FindChild("Position/Walks/Walk1");
		walk.localPosition = new Vector3(0.5f, 0, 0);

		TableLogicPoints table = ((GameObject)UnityEngine.Object.Instantiate(prefab)).GetComponent<TableLogicPoints>();
		// Assert.Equal goes through Vector2.Equals, which is exact per component unlike ==, so the
		// corner from the shifted Walk1 must be exactly (6.75, 0.15).
		Assert.Equal(new Vector2(6.75f, 0.15f), table.walkList[0][0]);
	}
}
