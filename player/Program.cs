// The start: does the Unity player's part with the engine stand-in. It takes the settings, builds the boot scene and,
// on LoadScene("Main"), the Main scene, runs frames in real time (about 60 a second) and reads commands on standard
// input for what a touch or a look at the screen would do.
//   Player [NAME=value ...]   settings; a setting not given is read from the environment:
//     PVP_HTTP_URI   the server stand-in's HTTP address (the SDK's Config.HttpUri), e.g. http://127.0.0.1:8080/
//     HOTFIX_URI     the hotfix address (default PVP_HTTP_URI)
//     FB_USER_ID, FB_ACCESS_TOKEN   the Facebook stand-in's user (unset: a Facebook login is cancelled)
//     PLAYER_DATA    persistentDataPath, a folder of the run (default ./player-data)
//     GAME_DATA      the folder holding StreamingAssets and Resources (default Game)
//     APP_VERSION    Application.version
//     ANDROID_INAPP_OPTIONS   the Android plugin stand-in's option string (umeng.GetInAppOptions), e.g. {app_version=1.2}
//   Commands: screen | click PATH | call PATH COMPONENT METHOD [ARGS] | mouse X Y | key escape (KeyCode) | focus on|off | wait SECONDS | quit
//   A PATH names active objects from one found by name (NAME#N: the N-th active child of that name); a BaseEventData
//   parameter gets a new event data, a UnityEngine.Object parameter takes a PATH, whose last object may be closed.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class UnityPlayer
{
	// The MonoBehaviour holding the logic of each UIMgr.PanelType's prefab where UIMgr does not create it.
	static readonly Dictionary<string, string> panelLogic = new Dictionary<string, string> {
		{ "LoginPanel", "LoginPanel" }, { "PersonalDataPanel", "PersonalDataPanel" }, { "RankPanel", "RankingPanel" },
		{ "ShopPanel", "ShopPanel" }, { "HonorHallsPanel", "HonorHallsPanel" }, { "WheelOfFortunePanel", "WheelSpinPanel" },
		{ "WheelSpinRewardPanel", "RewardPanel" }, { "SettingsPanel", "GameOptionPanel" }, { "CelebratePanel", "CelebratePanel" },
		{ "AdvertisingPanel", "AdvertisePanel" }, { "LevelUpPanel", "LevelupPanel" }, { "GetAchievementPanel", "GetAchievementPanel" },
		{ "FriendsListPanel", "FriendPanel" }, { "FacebookWindowPanel", "FacebookLoginSuggestionPanel" }, { "UpdatePanel", "UpdatePanel" },
		{ "FreePrizeConfirmationPanel", "FreeSpinRewardBoost" }, { "EvaluationConfirmationPanel", "RateUsPanel" },
		{ "LanguagePanel", "LanguageSettingPanel" }, { "ActivityPanel", "ActivityPanel" }, { "WelcomePanel", "WelcomePanel" },
		{ "ChallengeFriendPanel", "ChallengeFriendPanel" }, { "FreeChipPanel", "FreeChipPanel" },
	};

	static void Main(string[] args)
	{
		Settings(args);
		ConcurrentQueue<string> input = new ConcurrentQueue<string>();
		new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Enqueue(l); }) { IsBackground = true }.Start();
		Start();
		var clock = Stopwatch.StartNew();
		double waitUntil = 0;
		while (!EngineLoop.hasQuit)
		{
			double frame = clock.Elapsed.TotalSeconds;
			EngineLoop.Frame();
			string line;
			while (!EngineLoop.hasQuit && clock.Elapsed.TotalSeconds >= waitUntil && input.TryDequeue(out line))
				waitUntil = clock.Elapsed.TotalSeconds + Command(line);
			Thread.Sleep(Math.Max(0, (int)((frame + 1 / 60.0 - clock.Elapsed.TotalSeconds) * 1000)));
		}
	}

	static void Settings(string[] args)
	{
		foreach (string a in args.Where(a => a.Contains('=')))
			Environment.SetEnvironmentVariable(a.Substring(0, a.IndexOf('=')), a.Substring(a.IndexOf('=') + 1));
		Func<string, string, string> get = (name, fallback) => Environment.GetEnvironmentVariable(name) ?? fallback;
		string game = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(game, "Game")) && Path.GetDirectoryName(game) != null)
			game = Path.GetDirectoryName(game);
		Application.dataPath = get("GAME_DATA", Path.Combine(game, "Game"));
		Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
		Application.persistentDataPath = Path.GetFullPath(get("PLAYER_DATA", "player-data"));
		Application.version = get("APP_VERSION", Application.version);
		PVPSdk.Config.HttpUri = get("PVP_HTTP_URI", null);
		Environment.SetEnvironmentVariable("HOTFIX_URI", get("HOTFIX_URI", PVPSdk.Config.HttpUri));
	}

	// Loads the boot scene; the scenes after it come from SceneManager.LoadScene.
	static void Start()
	{
		EngineLoop.SceneLoader = Build;
		// The shipped sprite and prefab collections (Resources/SpriteCollections, PrefabCollections) are named after
		// the prefab fields that hold them.
		EngineLoop.PlaceholderAsset = (type, field) => Resources.Load(type.Name + "s/" + field);
		EngineLoop.BeginScene();
		Build("Boot");
		EngineLoop.EndScene();
	}

	static Type Game(string name)
	{
		return typeof(LaunchFinisher).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name) ?? typeof(Text).Assembly.GetType("UnityEngine.UI." + name);
	}

	// A GameObject with the named components; a placeholder (PLAN.md) fills what their fields ask for.
	static GameObject Obj(string name, Transform parent, bool placeholder, params string[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		if (placeholder) EngineLoop.MarkPlaceholder(go);
		foreach (string c in components)
			if (Game(c) != null) go.AddComponent(Game(c));
			else UnityEngine.Debug.LogWarning(c + " is not in the build");
		return go;
	}

	static void Build(string scene)
	{
		if (scene == "Boot")
		{
			GameObject boot = Obj("Launch", null, false, "HotfixResourceUpdater", "LaunchFinisher", "RuntimeGameConfigInitializer");
			LaunchFinisher finisher = boot.GetComponent<LaunchFinisher>();
			finisher.updateProgress = Obj("Bar", boot.transform, false, "Image").GetComponent<Image>();
			finisher.percentText = Obj("Percent", boot.transform, false, "Text").GetComponent<Text>();
			RuntimeGameConfigInitializer initializer = boot.GetComponent<RuntimeGameConfigInitializer>();
			initializer.launchFinisher = finisher;
			initializer.hotfixUpdater = boot.GetComponent<HotfixResourceUpdater>();
			return;
		}
		// The prefabs: inactive, so only their copies wake.
		Transform prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		Obj("UIPrefabReference", null, true, "UIPrefabReference").GetComponent<UIPrefabReference>().uiPrefabs =
			Enum.GetNames(typeof(UIMgr.PanelType)).Where(n => n != "NONE").Select(n => (UnityEngine.Object)Obj(n, prefabs, true, panelLogic.ContainsKey(n) ? new[] { panelLogic[n] } : new string[0])).ToArray();
		// The HUD reads its ball slots by index and copies its tutorial panel from a template, which a prefab keeps inactive.
		Transform hud = prefabs.Find("PvPPanel");
		foreach (string player in new[] { "Player1", "Player2" })
			for (int i = 0; i < 7; i++)
				Obj(i == 0 ? "Slot" : "Slot" + i, hud.FindChild("Top/" + player + "/BallSlots"), true);
		Obj("toturialPanel", hud.FindChild("Tutorial"), true).SetActive(false);
		// The challenge's window holds the challenger's name.
		ChallengeFriendPanel challenge = prefabs.Find("ChallengeFriendPanel").GetComponent<ChallengeFriendPanel>();
		challenge.challengerName.transform.SetParent(challenge.window.transform, false);
		// The matching panel slides through four head pictures by index.
		prefabs.Find("BattleMatchingPanel").gameObject.AddComponent<BattleMatchingResource>().headSprites =
			Enumerable.Range(0, 4).Select(i => Blank("")).ToArray();
		OtherPanels(prefabs);
		MainPrefabs(prefabs);
		// The table and balls are assets (Resources/Match); the main camera looks down on the table.
		MatchResourceReference match = Obj("MatchResourceReference", null, true, "MatchResourceReference").GetComponent<MatchResourceReference>();
		match.table = Resources.Load("Match/Table");
		match.balls = Enumerable.Range(0, 16).Select(i => Resources.Load("Match/Ball" + i)).ToArray();
		Obj("FightParent", null, true);
		GameObject camera = Obj("Main Camera", null, true, "Camera");
		camera.transform.position = new Vector3(2.25f, 12f, 2.25f);
		camera.transform.rotation = Quaternion.AngleAxis(90f, Vector3.right);
		foreach (string name in new[] { "Loading", "NotifyPopper", "DeductMoney", "SDKIntergration", "IAPManager", "GameStatisticUploader", "SpeedHackDectecting", "InjectionDectecting" })
			Obj(name, null, true, name);
		GameObject sound = Obj("GameSound", null, true);
		// Each sound follows the settings: the BGM as music, the others as sound.
		foreach (string name in Enum.GetNames(typeof(GameSoundType))) Obj(name, sound.transform, true, "AudioSource", "GameSoundOptionListener");
		sound.transform.Find("BGM").GetComponent<GameSoundOptionListener>().type = GameSoundOptionListener.AudioType.BGM;
		sound.AddComponent<GameSound>();
		GameObject canvas = Obj("Canvas", null, true);
		Obj("Bg", Obj("FunctionPanel", canvas.transform, true).transform, true);
		Obj("GeneralPanel", canvas.transform, true);
		// The UI camera stands back from the UI's plane (the panels', at the origin) to where its 60 degree view shows a
		// pixel as one unit, so its rays reach the UI before the table.
		Obj("UICamera", canvas.transform, true, "Camera").transform.localPosition = new Vector3(0f, 0f, -UnityEngine.Screen.height / 2f / (float)Math.Tan(Math.PI / 6));
		Obj("GameLaunch", null, true, "GameLaunch");
	}

	// The shop, task, profile, honor hall, ranking, language and wheel panels and the share buttons: what
	// their code looks up or binds that the placeholder rule can't guess. A list's row prefab is an inactive child of
	// its page, its scroller as tall as a screen's list.
	static void OtherPanels(Transform prefabs)
	{
		Func<int, Sprite[]> blanks = n => Enumerable.Range(0, n).Select(i => Blank("")).ToArray();
		Action<EnhancedUI.EnhancedScroller.EnhancedScroller, Component> list = (scroller, row) =>
		{
			((RectTransform)scroller.transform).sizeDelta = new Vector2(1500f, 900f);
			row.gameObject.SetActive(false);
		};
		// Shop: the six pages, their rows, a cue's force, spin and aim bars, the emotions and phrases of a chat pack.
		ShopPanel shop = prefabs.Find("ShopPanel").GetComponent<ShopPanel>();
		foreach (ShopCuePage page in new[] { shop.cuePage.AddComponent<ShopCuePage>(), shop.goldCuePage.AddComponent<ShopGoldCuePage>() })
		{
			list(page.scroller, page.itemPrefab);
			foreach (string name in new[] { "force", "spin", "aim" })
				typeof(ShopCueItem).GetField(name).SetValue(page.itemPrefab, Obj(name, page.itemPrefab.transform, false, "TileParameter").GetComponent<TileParameter>());
		}
		ShopPortraitPage portraits = shop.portraitPage.AddComponent<ShopPortraitPage>();
		list(portraits.scroller, portraits.itemPrefab);
		foreach (ShopCurrencyPage page in new ShopCurrencyPage[] { shop.chipPage.AddComponent<ShopChipPage>(), shop.goldPage.AddComponent<ShopGoldPage>() })
		{
			page.itemPrefab.AddComponent<ShopCurrencyItem>();
			page.itemPrefab.SetActive(false);
		}
		// Its tabs, the chip page first.
		Tabs(shop, new[] { shop.chipToggle, shop.goldToggle, shop.cueToggle, shop.goldCueToggle, Tab("portraitToggle", shop), Tab("chatToggle", shop) },
			"ChipPageToggle", "GoldPageToggle", "CuePageToggle", "GoldCuePageToggle", "PortraitPageToggle", "ChatPageToggle");
		shop.ChipPageToggle(true);
		// The cue info window, which both cue pages hand in: a label for each cue property.
		CueInfo cueInfo = shop.transform.FindChild("CueInfo").GetComponent<CueInfo>();
		cueInfo.infoArr = Enum.GetNames(typeof(CueInfo.CueProperty)).Select(name => Obj(name, cueInfo.transform, false, "Text").GetComponent<Text>()).ToArray();
		Window(cueInfo, "Anim_Window-In", "Anim_Window-Out");
		ShopChatPage chat = shop.chatPage.AddComponent<ShopChatPage>();
		ShopEmotionItem emotion = chat.emotionModel.AddComponent<ShopEmotionItem>();
		emotion.emotions = Enumerable.Range(0, 4).Select(i => Obj("Emotion" + i, emotion.transform, false, "Image").GetComponent<Image>()).ToArray();
		ShopPhraseItem phrase = chat.phraseModel.AddComponent<ShopPhraseItem>();
		phrase.texts = Enumerable.Range(0, 2).Select(i => Obj("Phrase" + i, phrase.transform, false, "Text").GetComponent<Text>()).ToArray();
		// Tasks: the quest rows (told their page when placed) and the cue on offer.
		Transform task = prefabs.Find("TaskPanel");
		task.FindChild("Window/CueInfo").gameObject.AddComponent<QuestCueItem>();
		QuestPage quests = task.FindChild("Window/TaskPage").gameObject.AddComponent<QuestPage>();
		UnityEngine.Object.Destroy(quests.questItemPrefab.questPage.gameObject);
		quests.questItemPrefab.moneySprites = blanks(2);
		list(quests.scroller, quests.questItemPrefab);
		// Profile: its parts, four recent achievement slots; the honor hall's achievement list and six trophies.
		PersonalDataPanel profile = prefabs.Find("PersonalDataPanel").GetComponent<PersonalDataPanel>();
		profile.subPanels = new[] { "PlayerBasicInformation", "PlayerDetailInformation", "PlayerCue", "RecentAchievementPanel", "RecentTrophy" }
			.Select(name => Obj(name, profile.transform, false, name).GetComponent<BasePersonalDataPanel>()).ToArray();
		RecentAchievementPanel recent = profile.GetComponentInChildren<RecentAchievementPanel>(true);
		recent.achievementGameObjects = Enumerable.Range(0, 4).Select(i => Obj("Achievement" + i, recent.transform, false, "Image")).ToArray();
		recent.achievementImages = recent.achievementGameObjects.Select(slot => slot.GetComponent<Image>()).ToArray();
		HonorHallsPanel honor = prefabs.Find("HonorHallsPanel").GetComponent<HonorHallsPanel>();
		AchievementPage achievements = honor.achievementPage.AddComponent<AchievementPage>();
		list(achievements.scroller, achievements.itemPrefab);
		Tabs(honor, new[] { Tab("achievementToggle", honor), honor.trophyToggle }, "AchievementToggle", "TrophyToggle");
		honor.AchievementToggle(true);
		honor.trophyPage.AddComponent<TrophyPage>().items = Enum.GetValues(typeof(TrophyType)).Cast<TrophyType>().Where(t => t != TrophyType.INVALID)
			.Select(t => { TrophyPageItem item = Obj(t.ToString(), honor.trophyPage.transform, false, "TrophyPageItem").GetComponent<TrophyPageItem>(); item.trophyType = t; return item; }).ToArray();
		// Ranking: its rows, the weekly prize window (closed until a prize is due) and the prize list.
		RankingPanel rank = prefabs.Find("RankPanel").GetComponent<RankingPanel>();
		list(rank.scroller, rank.rowPrefab);
		// The World and Friends tabs; the Wins and Chips tabs, Wins first as the panel opens on the wins list.
		Tabs(rank, new[] { rank.worldToggle, Tab("friendToggle", rank) }, "WorldToggleChanged", "FriendToggleChanged");
		Tabs(rank, new[] { Tab("toggleWins", rank), rank.toggleChips }, "WonToggleChanged", "ChipToggleChanged");
		// The Chips tab also picks the rule text, the prize toggle the prize list; the rule and the prize list sit in their
		// windows, closed until opened.
		rank.toggleChips.onValueChanged.AddPersistentListener(rank, "OnSwitchInfoToggle");
		rank.togglePrizeInfo.onValueChanged.AddPersistentListener(rank, "OnSwitchPrizeInfoToggle");
		rank.txtRuleContent.transform.SetParent(rank.infoWndGO.transform, false);
		rank.rankPage.transform.SetParent(rank.prizeInfoWnd.transform, false);
		rank.togglePrizeInfo.transform.SetParent(rank.prizeInfoWnd.transform, false);
		rank.infoWndGO.SetActive(false);
		rank.prizeInfoWnd.SetActive(false);
		// Ranks 1-3 show an image.
		foreach (LeaderboardRow row in new[] { rank.rowPrefab, rank.upperSelfRow, rank.lowerSelfRow })
			row.highRankSprites = blanks(3);
		rank.bonusWndGO.AddComponent<RankPrizePanel>().moneySprites = blanks(2);
		rank.bonusWndGO.SetActive(false);
		rank.rankPage.rankPrizeItemPrefab.rankSprites = blanks(3);
		rank.rankPage.rankPrizeItemPrefab.moneySprites = blanks(2);
		// The prize rows are placed as copied, so their prefab is kept with the prefabs.
		rank.rankPage.rankPrizeItemPrefab.transform.SetParent(prefabs, false);
		EngineLoop.MarkPlaceholder(rank.rankPage.rankPrizeItemPrefab.gameObject);
		// The advert shows the one page of its type.
		AdvertisePanel advert = prefabs.Find("AdvertisingPanel").GetComponent<AdvertisePanel>();
		foreach (GameObject page in new[] { advert.faceBookPage, advert.firstChargePage, advert.chipDiscountPage, advert.goldDiscountPage })
			page.SetActive(false);
		// Friends: the list and news pages hold their rows and tips, the list's tab first; row templates are not shown.
		FriendPanel friends = prefabs.Find("FriendsListPanel").GetComponent<FriendPanel>();
		friends.friendListNode.SetParent(friends.listPage.transform, false);
		friends.noFriendTip.transform.SetParent(friends.listPage.transform, false);
		friends.newFriendRequestNode.SetParent(friends.newsPage.transform, false);
		friends.noNewsTip.transform.SetParent(friends.newsPage.transform, false);
		Tabs(friends, new[] { Tab("listToggle", friends), Tab("newsToggle", friends) }, "ListToggled", "NewsToggled");
		friends.ListToggled(true);
		// Both gift windows open one selector and one notice, as these outlast the window. The selector shows the list and
		// select-all with friends to choose, else the no-friend tip.
		FriendSelector selector = friends.sendGiftWindow.selector;
		FriendNotice notice = friends.sendGiftWindow.notice;
		selector.transform.SetParent(friends.transform, false);
		notice.transform.SetParent(friends.transform, false);
		UnityEngine.Object.Destroy(friends.claimGiftWindow.selector.gameObject);
		UnityEngine.Object.Destroy(friends.claimGiftWindow.notice.gameObject);
		friends.claimGiftWindow.selector = selector;
		friends.claimGiftWindow.notice = notice;
		// The list page's gift window is the send-gift window.
		UnityEngine.Object.Destroy(friends.giftWindowForList);
		friends.giftWindowForList = friends.sendGiftWindow.gameObject;
		selector.activeObjects = new[] { selector.selectorItemRoot.gameObject, selector.selectAll.gameObject };
		selector.inactiveObjects = new[] { selector.noFriendTip.gameObject };
		foreach (GameObject template in new[] { friends.friendListRowPrefab, friends.newFriendRequestRowPrefab, friends.inviteRewardWindow.inviteRewardItemPrefab })
			template.SetActive(false);
		// The selector's items read their toggle once awake, so their prefab is kept with the prefabs and a copy wakes as made.
		selector.selectorItemPrefab.transform.SetParent(prefabs, false);
		EngineLoop.MarkPlaceholder(selector.selectorItemPrefab);
		selector.selectorItemPrefab.AddComponent<FriendSelectorItem>();
		// The windows show on their Animator's FadeIn and hide on FadeOut.
		foreach (Component window in new Component[] { friends.sendGiftWindow, friends.claimGiftWindow, friends.inviteRewardWindow, selector, notice })
			Window(window, "FadeIn", "FadeOut");
		// Language: one option a language.
		foreach (GameLanguage language in Enum.GetValues(typeof(GameLanguage)))
			Obj(language.ToString(), prefabs.Find("LanguagePanel"), false, "LanguageOption").GetComponent<LanguageOption>().language = language;
		// Wheel: the next free spin's countdown; the lobby's badge for a free spin.
		Obj("FreeSpinCountDown", prefabs.Find("WheelOfFortunePanel"), false, "FreeSpinCountDown");
		prefabs.Find("MainPanel").FindChild("Center-Main/MiniGame").gameObject.AddComponent<FreeWheelNotify>();
		// Share buttons show the share reward.
		foreach (Transform share in new[] { prefabs.Find("SettlementPanel").FindChild("BattleSettlement/Buttom/Buttom_Share"), prefabs.Find("GetAchievementPanel").GetComponent<GetAchievementPanel>().shareButton.transform, prefabs.Find("CelebratePanel").GetComponent<CelebratePanel>().sharePrefab.transform })
			share.gameObject.AddComponent<ShareButtonDisplay>();
	}

	// A panel's tabs as its prefab wires them: one toggle group, each tab calling the panel's handler; the first tab is on.
	static void Tabs(MonoBehaviour panel, Toggle[] tabs, params string[] handlers)
	{
		ToggleGroup group = panel.gameObject.AddComponent<ToggleGroup>();
		for (int i = 0; i < tabs.Length; i++)
		{
			tabs[i].group = group;
			tabs[i].isOn = i == 0;
			tabs[i].onValueChanged.AddPersistentListener(panel, handlers[i]);
		}
	}

	// A window that its Animator shows on one state or bool and hides on another, closed once awake (a gift selector's
	// Awake readies its list).
	static void Window(Component window, string shows, string hides)
	{
		Animator animator = window.GetComponent<Animator>();
		animator.AddActiveCurve(shows, "");
		animator.AddActiveCurve(hides, "", false);
		animator.entryState = hides;
	}

	static Toggle Tab(string name, Component parent)
	{
		return Obj(name, parent.transform, false, "Toggle").GetComponent<Toggle>();
	}

	static Sprite Blank(string name)
	{
		Sprite sprite = Sprite.Create(null, new Rect(0, 0, 1, 1), Vector2.zero);
		sprite.name = name;
		return sprite;
	}

	// What the code of the lobby, the match HUD and the number widgets looks up or binds that the placeholder rule can't guess.
	static void MainPrefabs(Transform prefabs)
	{
		// The lobby: a card (City<id>/Content) for each table of the config data, its trophy the city's.
		Transform lobby = prefabs.Find("MainPanel");
		foreach (BattleValueConfig table in RuntimeGameConfigs.instance.battleValue.configs)
			lobby.FindChild("Center-Battle/CityScrollView/Grid/City" + table.id + "/Content").gameObject.AddComponent<BattleEntrance>().trophyType =
				(TrophyType)Enum.Parse(typeof(TrophyType), table.name, true);
		// The city cards and the tournament start hidden; the lobby's Animator shows them on its Battle and Tournament bools.
		foreach (string part in new[] { "Battle", "Tournament" })
		{
			lobby.FindChild("Center-" + part).gameObject.SetActive(false);
			lobby.GetComponent<Animator>().AddActiveCurve(part, "Center-" + part);
		}
		// The quick-start offer; the city rules window, which every card hands in.
		Window(lobby.FindChild("QuickStart").GetComponent<QuickStart>(), "Anim_QuickStart-In", "Anim_QuickStart-Out");
		Window(lobby.FindChild("Center-Battle/CityInfo").GetComponent<CityInfo>(), "Anim_Window-In", "Anim_Window-Out");
		// The friend news dot starts off (a Facebook player's lobby polls it).
		lobby.FindChild("Strake-Down/Buttom_Friend/Image_Point").gameObject.SetActive(false);
		// The HUD: the table's touch target, the menu and its chat window (phrase and emotion lists), the players' emotions,
		// the six pocket buttons and the spin control's collider, where the UI camera's ray through the pointer lands.
		Transform hud = prefabs.Find("PvPPanel");
		Obj("Operation", hud, true, "OperationObj");
		PvpChat chat = Obj("ChatWindow", hud, true, "PvpChat").GetComponent<PvpChat>();
		Obj("Items", chat.sentencePage.transform, true, "ChildNumberArrangement");
		Obj("Items", chat.expressionPage.transform, true, "ChildNumberArrangement");
		// Its pages and their tabs, the phrases' first, sit in the input window; the item templates are not shown.
		chat.sentencePage.transform.SetParent(chat.chatInputWindow.transform, false);
		chat.expressionPage.transform.SetParent(chat.chatInputWindow.transform, false);
		Tabs(chat, new[] { Tab("sentenceToggle", chat.chatInputWindow.transform), Tab("expressionToggle", chat.chatInputWindow.transform) }, "SentenceSubPage", "ExpressionSubPage");
		chat.SentenceSubPage(true);
		foreach (GameObject hidden in new[] { chat.sentenceItemPrefab, chat.expressionItemPrefab })
			hidden.SetActive(false);
		PvpMenuPanel menu = Obj("Menu", hud, true, "PvpMenuPanel").GetComponent<PvpMenuPanel>();
		UnityEngine.Object.Destroy(menu.chatWindow.gameObject);
		menu.chatWindow = chat;
		UnityEngine.Object.Destroy(chat.pvpMenuPanel);
		chat.pvpMenuPanel = menu.menuPanel;
		// The menu and the chat share the HUD's one dim background, which the menu's OnEnable closes.
		UnityEngine.Object.Destroy(menu.closeBg);
		UnityEngine.Object.Destroy(chat.closeBg);
		menu.closeBg = chat.closeBg = hud.FindChild("CloseBg").gameObject;
		// The spin and chat guides.
		PvPGuide guide = hud.FindChild("GuideChat").GetComponent<PvPGuide>();
		Window(guide.englishAnim, "start", "end");
		Window(guide.chatAnim, "start", "end");
		// A player's line shows in a bubble (the parent of its text), closed until then, which its card hides again.
		foreach (string player in new[] { "Player1", "Player2" })
		{
			PlayerInfo info = hud.FindChild("Top/" + player).gameObject.AddComponent<PlayerInfo>();
			GameObject bubble = Obj("Bubble", info.transform, true);
			info.sentence.transform.SetParent(bubble.transform, false);
			bubble.SetActive(false);
		}
		Transform holes = hud.FindChild("AssignHole");
		holes.gameObject.AddComponent<PvPPanelAssignHole>().holeBtns = Enumerable.Range(0, 6).Select(i => Obj("Hole_" + i, holes, true, "Button").GetComponent<Button>()).ToArray();
		hud.FindChild("Masse/MassePanel/ENGLISH").gameObject.AddComponent<BoxCollider>().size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 1f);
		// The confirmations reset the fade of their CanvasGroup.
		foreach (string name in new[] { "TutorialConfirmationPanel", "EncourageConfirmationPanel" })
			prefabs.Find(name).gameObject.AddComponent<CanvasGroup>();
		// Each number widget copies a digit that is none of its children: blank sprites 0-9 by index, then Text_Comma by name.
		GameObject digit = Obj("Digit", prefabs, false, "Image", "SpriteChanger");
		digit.GetComponent<SpriteChanger>().sprites = Enumerable.Range(0, 11).Select(i => Blank(i < 10 ? "Text_" + i : "Text_Comma")).ToArray();
		foreach (ImageNumberFlexible widget in prefabs.GetComponentsInChildren<ImageNumberFlexible>(true))
		{
			UnityEngine.Object.Destroy(widget.numberPrefab);
			widget.numberPrefab = digit;
		}
	}

	// One command; returns the seconds to wait before the next.
	static float Command(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "screen": Screen(); break;
				case "click":
					Selectable s = Components<Selectable>(w[1]).First();
					if (!s.interactable) throw new InvalidOperationException("not interactable");
					if (s is Toggle t) t.isOn = !t.isOn; else ((Button)s).onClick.Invoke();
					break;
				case "call":
					Component target = Components<Component>(w[1]).First(c => c.GetType().Name == w[2]);
					Func<ParameterInfo, bool> eventData = p => typeof(UnityEngine.EventSystems.BaseEventData).IsAssignableFrom(p.ParameterType);
					MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == w[3] && x.GetParameters().Count(p => !eventData(p)) == w.Length - 4);
					Queue<string> a = new Queue<string>(w.Skip(4));
					object r = m.Invoke(target, m.GetParameters().Select(p => eventData(p) ? Activator.CreateInstance(p.ParameterType) : Argument(p.ParameterType, a.Dequeue())).ToArray());
					if (r != null) Console.WriteLine(r);
					break;
				case "key":
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
					Input.SetKey(key, true);
					EngineLoop.Frame();
					Input.SetKey(key, false);
					break;
				case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0f); break;
				case "focus": EngineLoop.Focus(w[1] == "on"); break;
				case "wait": return float.Parse(w[1]);
				case "quit": EngineLoop.Quit(); break;
				case "": break;
				default: Console.WriteLine("commands: screen, click PATH, call PATH COMPONENT METHOD [ARGS], mouse X Y, key escape, focus on|off, wait SECONDS, quit"); break;
			}
		}
		catch (Exception e) { Console.WriteLine(line + ": " + (e.GetBaseException().Message)); }
		return 0f;
	}

	static object Argument(Type type, string word)
	{
		if (type.IsEnum) return Enum.Parse(type, word);
		if (type == typeof(GameObject) || type == typeof(UnityEngine.Object)) return Active(word, true);
		if (typeof(Component).IsAssignableFrom(type)) return Components<Component>(word, true).First(type.IsInstanceOfType);
		return Convert.ChangeType(word, type);
	}

	// The active object at the path, looked up without creating it (as Find on a placeholder would); an argument's may be
	// closed, as a prefab's wired listener holds a window while it is closed.
	static GameObject Active(string path, bool closed = false)
	{
		string[] names = path.Split('/');
		GameObject go = GameObject.Find(names[0]);
		for (int i = 1; i < names.Length && go != null; i++)
		{
			string[] pick = names[i].Split('#');
			int n = pick.Length > 1 ? int.Parse(pick[1]) : 0;
			Transform t = go.transform;
			bool last = i == names.Length - 1;
			go = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == pick[0] && (c.gameObject.activeSelf || closed && last)).Select(c => c.gameObject).Skip(n).FirstOrDefault();
		}
		if (go == null) throw new ArgumentException("no active object " + path);
		return go;
	}

	// The components of the active object at the path (without adding any, as GetComponent on a placeholder would).
	static IEnumerable<T> Components<T>(string path, bool closed = false)
	{
		GameObject go = Active(path, closed);
		return go.GetComponentsInChildren<T>(true).Where(c => (c as Component).gameObject == go);
	}

	// The panel stack (top first), the active objects under Canvas with their texts, toggles and sliders, then the
	// scheduled notifications.
	static void Screen()
	{
		IEnumerable stack = (IEnumerable)typeof(UIMgr).GetField("panelStack", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(UIMgr.GetInstance());
		Console.WriteLine("panels: " + string.Join(" > ", stack.Cast<object>().Select(p => p.GetType().GetField("type").GetValue(p))));
		GameObject canvas = GameObject.Find("Canvas");
		if (canvas != null) Print(canvas.transform, "Canvas");
		foreach (var n in Assets.SimpleAndroidNotifications.NotificationManager.Scheduled)
			Console.WriteLine("notification " + n.FireTime + " \"" + n.Title + "\" \"" + n.Message + "\"");
	}

	static void Print(Transform t, string path)
	{
		string value = "";
		foreach (Component c in t.GetComponentsInChildren<Component>(true).Where(c => c.transform == t))
			if (c is Text text) value += " \"" + text.text + "\"";
			else if (c is Toggle toggle) value += toggle.isOn ? " [on]" : " [off]";
			else if (c is Slider slider) value += " [" + slider.value + "]";
		Console.WriteLine(path + value);
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).gameObject.activeSelf)
				Print(t.GetChild(i), path + "/" + t.GetChild(i).name);
	}
}
