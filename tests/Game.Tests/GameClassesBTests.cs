using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using PVPSdk;
using PVPSdk.PVP;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The game's jobs that the part-B gaps (achievements, the wheel, purchases) brought into the build, run by the
// engine stand-in's frame loop for a guest logged in to the game server stand-in.
public class GameClassesBTests : IClassFixture<GameServerProcess>, IDisposable
{
	readonly GameServerProcess server;
	readonly string dir = Path.Combine(Path.GetTempPath(), "game-b-tests-" + Guid.NewGuid().ToString("N"));
	readonly RuntimeGameConfigs configs;

	public GameClassesBTests(GameServerProcess server)
	{
		this.server = server;
		EngineLoop.Reset();
		Application.persistentDataPath = Path.Combine(dir, "persistent");
		Directory.CreateDirectory(Application.persistentDataPath);

		server.LogInGuest();

		// What LoginService.LoginSuccess does first: the server clock.
		LoginService login = new LoginService();
		typeof(LoginService).GetMethod("SetServerTime", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, null);
		login.Dispose();

		typeof(RuntimeGameConfigs).GetProperty("instance").SetValue(null, null);
		configs = new GameObject("RuntimeConfigData").AddComponent<RuntimeGameConfigs>();
		configs.text = Table<TextConfigTable>(t => t.configs = new TextConfig[0]);
		configs.achievement = Table<AchievementConfigTable>(t => t.configs = new AchievementConfig[0]);
		configs.cue = Table<CueConfigTable>(t => t.configs = new CueConfig[0]);
		configs.activityModel = Table<ActivityModelConfigTable>(t => t.configs = new ActivityModelConfig[0]);

		GameObject sound = new GameObject("GameSound");
		foreach (GameSoundType t in Enum.GetValues(typeof(GameSoundType)))
			new GameObject(t.ToString()).AddComponent<AudioSource>().transform.SetParent(sound.transform);
		sound.AddComponent<GameSound>();
		new GameObject("NotifyPopper").AddComponent<NotifyPopper>();
		new GameObject("SDKIntergration").AddComponent<SDKIntergration>();
		EngineLoop.Frame();
		// Replies that the last test's closed connection left to its objects' handlers.
		EngineLoop.exceptions.Clear();
	}

	public void Dispose()
	{
		// This test's game objects (GameCurrency, FriendSystem, panels) hear nothing more: their handlers would throw in a later test's.
		PVPGlobal.handlerRegister = new PVPSdk.PVP.Handler.HandlerRegister();
		EngineLoop.Reset();
		Directory.Delete(dir, true);
	}

	static T Table<T>(Action<T> fill) where T : ScriptableObject
	{
		T table = ScriptableObject.CreateInstance<T>();
		fill(table);
		return table;
	}

	// The Main scene's canvas, with placeholder prefabs for the general panels, the celebration pop-up (its amount
	// drawn with digit sprites) and the given panels.
	static void BuildUI(params UIMgr.PanelType[] panels)
	{
		GameObject canvas = new GameObject("Canvas");
		GameObject function = new GameObject("FunctionPanel");
		function.transform.SetParent(canvas.transform);
		new GameObject("Bg").transform.SetParent(function.transform);
		new GameObject("GeneralPanel").transform.SetParent(canvas.transform);
		UIPrefabReference reference = new GameObject("UIPrefabReference").AddComponent<UIPrefabReference>();
		reference.uiPrefabs = panels.Concat(new[] { UIMgr.PanelType.CelebratePanel, UIMgr.PanelType.ChallengeFriendPanel, UIMgr.PanelType.HintPanel, UIMgr.PanelType.ConfirmationPanel, UIMgr.PanelType.AchievementRow })
			.Select(p =>
			{
				GameObject prefab = new GameObject(p.ToString());
				EngineLoop.MarkPlaceholder(prefab);
				prefab.SetActive(false);
				return (UnityEngine.Object)prefab;
			}).ToArray();

		GameObject digit = new GameObject("Digit");
		digit.SetActive(false);
		digit.AddComponent<Image>();
		digit.AddComponent<SpriteChanger>().sprites = Enumerable.Range(0, 10).Select(i => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero)).ToArray();
		GameObject amount = new GameObject("itemAmount");
		amount.AddComponent<ChildNumberArrangement>();
		amount.AddComponent<ImageNumberFlexible>().numberPrefab = digit;
		amount.transform.SetParent(((GameObject)reference.GetPrefab("CelebratePanel")).transform);

		SingleClass<UIMgr>.GetInstance().ClearPanels();
		// No pop-up callback that another test's panels left waits for this test's pops.
		SingleClass<UIMgr>.GetInstance().SetPopupCallback(null, 0);
		SingleClass<UIMgr>.GetInstance().InitUIRes();
	}

	static int chip { get { return GameCurrency.GetInstance().chip; } }

	[Fact]
	public void AFreeSpinIsGrantedOncePerPeriodAndItsPrizePaidOnce()
	{
		configs.spin = Table<SpinConfigTable>(t => t.configs = new[] { new SpinConfig { id = 1, chip = 200, probability = 1 } });
		FrontEndUserData.ReinitializeData();
		BuildUI(UIMgr.PanelType.WheelOfFortunePanel, UIMgr.PanelType.WheelSpinRewardPanel, UIMgr.PanelType.MainPanel);

		// A new player has the free spin at once.
		Assert.True(WheelSpin.HaveFreeSpin());
		WheelSpinPanel wheel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.WheelOfFortunePanel).panel.GetComponent<WheelSpinPanel>();
		wheel.spinTime = 0.1f;
		Assert.True(wheel.spinButton.interactable);
		int before = chip;

		wheel.Spin();
		wheel.Spin();
		Assert.True(EngineLoop.RunUntil(() => UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.WheelSpinRewardPanel), 30f));
		Assert.Equal(before + 200, chip);
		Assert.False(WheelSpin.HaveFreeSpin());
		Assert.InRange(FrontEndUserData.lastFreeSpinTime, LoginService.serverTime - 2, LoginService.serverTime);
		Assert.InRange(WheelSpin.NextFreeSpinInTime().TotalSeconds, WheelSpin.FREE_SPIN_INTERVAL - 5, WheelSpin.FREE_SPIN_INTERVAL);

		// The prize panel closes back to the wheel, which has no second spin in this period.
		UIMgr.GetInstance().GetPanel(UIMgr.PanelType.WheelSpinRewardPanel).panel.GetComponent<RewardPanel>().ClosePanel();
		Assert.True(EngineLoop.RunUntil(() => UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.WheelOfFortunePanel), 30f));
		Assert.False(wheel.spinButton.interactable);
		wheel.Spin();
		EngineLoop.Frame();
		Assert.Equal(before + 200, chip);

		// The spin time is saved: the next login has no free spin either, until the period is over.
		Assert.True(EngineLoop.RunUntil(() => PVPGlobal.localAppPlayer.customData.ContainsKey("lastFreeSpinTime"), 30f));
		FrontEndUserData.ReinitializeData();
		Assert.False(WheelSpin.HaveFreeSpin());
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void AWheelPrizeIsPaidOnceAndAHalfAfterARewardedVideoPlaysToItsEnd()
	{
		configs.spin = Table<SpinConfigTable>(t => t.configs = new[] { new SpinConfig { id = 1, chip = 100, probability = 1 } });
		// The day's quests (two low, two middle, one high): the first is watching a video.
		QuestDifficulty[] difficulties = { QuestDifficulty.Low, QuestDifficulty.Low, QuestDifficulty.Middle, QuestDifficulty.Middle, QuestDifficulty.High };
		configs.questConfig = Table<QuestConfigTable>(t =>
		{
			t.questConfigs = difficulties.Select((d, i) => new QuestInfo { id = i + 1, difficulty = d, type = i == 0 ? QuestType.WatchAD : QuestType.Win, number = 1 }).ToArray();
			t.questCues = new[] { new QuestCueInfo { id = 1 } };
		});
		FrontEndUserData.ReinitializeData();
		FrontEndUserData.questManager.Refresh();
		BuildUI(UIMgr.PanelType.WheelOfFortunePanel, UIMgr.PanelType.FreePrizeConfirmationPanel, UIMgr.PanelType.WheelSpinRewardPanel);
		WheelSpinPanel wheel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.WheelOfFortunePanel).panel.GetComponent<WheelSpinPanel>();
		wheel.spinTime = 0.1f;
		int before = chip;

		// A video can play, so the prize waits for the player's choice.
		wheel.Spin();
		Assert.True(EngineLoop.RunUntil(() => UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.FreePrizeConfirmationPanel), 30f));
		FreeSpinRewardBoost boost = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.FreePrizeConfirmationPanel).panel.GetComponent<FreeSpinRewardBoost>();
		boost.PlayVideo();
		Assert.Equal(before, chip);
		// The video ends on the next frame; the panel's fade-out then pays (its animation event).
		EngineLoop.Frame();
		boost.FadeOutEnd();
		Assert.Equal(before + 150, chip);
		Assert.True(UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.WheelSpinRewardPanel));
		Assert.Equal(1, FrontEndUserData.questManager.GetQuestValue(configs.questConfig.questConfigs[0]));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void FreeChipsArePaidOnceAPeriodAndOnceForEachRewardedVideo()
	{
		configs.constant = Table<ConstantConfigTable>(t => t.configs = new[] { new ConstantConfig { key = "SendChips", value = "100" }, new ConstantConfig { key = "FreeChipsLimit", value = "14400" } });
		FrontEndUserData.ReinitializeData();
		BuildUI(UIMgr.PanelType.FreeChipPanel);
		FreeChipPanel panel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.FreeChipPanel).panel.GetComponent<FreeChipPanel>();
		int before = chip;

		// A new player's timed chips are due: paid once, then the panel counts down to the next ones.
		Assert.True(panel.collectButton.gameObject.activeSelf);
		panel.collectButton.onClick.Invoke();
		panel.Collect();
		Assert.Equal(before + 100, chip);
		Assert.False(panel.collectButton.gameObject.activeSelf);
		Assert.True(panel.leftTimeText.gameObject.activeSelf);
		Assert.Matches(@"^(4h 0m 0s|3h 59m 5\ds)$", panel.leftTimeText.text);

		// A video pays the same once it has played to its end.
		panel.videoButton.onClick.Invoke();
		Assert.Equal(before + 100, chip);
		EngineLoop.Frame();
		Assert.Equal(before + 200, chip);

		// The period's start is saved: the next login has no timed chips due either.
		Assert.True(EngineLoop.RunUntil(() => PVPGlobal.localAppPlayer.customData.ContainsKey("piggybankTime"), 30f));
		FrontEndUserData.ReinitializeData();
		Assert.InRange(FreeChipPanel.leftSeconds, 14400 - 5, 14400);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void AnAchievementUnlocksAtItsCountAndItsRewardIsReceivedOnce()
	{
		configs.achievement.configs = new[] { new AchievementConfig { id = 25, times = 3, chip = 100, display = 1 } };
		FrontEndUserData.ReinitializeData();
		BuildUI();
		AchievementManager mgr = FrontEndUserData.achievementManager;

		// A win streak of three: a loss in between starts it again (SettlementPanel's calls).
		mgr.AchieveOnce(25);
		mgr.AchieveOnce(25);
		mgr.ResetAchieveTimes(25);
		mgr.AchieveOnce(25);
		mgr.AchieveOnce(25);
		Assert.False(mgr.IsAchievementUnlocked(25));
		Assert.Equal(2, mgr.GetAchievementProgression(25));
		mgr.AchieveOnce(25);
		Assert.True(mgr.IsAchievementUnlocked(25));
		Assert.True(mgr.IsAnyUnreceivedAchievementReward());
		Assert.Equal(new[] { 25 }, mgr.GetRecentAchievements(4).ToArray());
		mgr.Upload();
		Assert.True(EngineLoop.RunUntil(() => PVPGlobal.localAppPlayer.customData.ContainsKey("achievement"), 30f));

		// The honor hall's row pays the reward once, from the saved achievements.
		FrontEndUserData.ReinitializeData();
		int before = chip;
		for (int i = 0; i < 2; i++)
		{
			GameObject row = new GameObject("AchievementPageItem");
			EngineLoop.MarkPlaceholder(row);
			AchievementPageItem item = row.AddComponent<AchievementPageItem>();
			item.Initialize(configs.achievement.configs[0], FrontEndUserData.achievementManager);
			Assert.Equal(i == 0, item.receiveRewardButton.activeSelf);
			item.ReceiveReward();
			item.ReceiveReward();
		}
		Assert.Equal(before + 100, chip);
		Assert.True(FrontEndUserData.achievementManager.IsAchievementRewardReceived(25));
		Assert.False(FrontEndUserData.achievementManager.IsAnyUnreceivedAchievementReward());
		Assert.True(UIMgr.GetInstance().CurrentPanelIsType(UIMgr.PanelType.CelebratePanel));

		// Unlocked once: more wins change nothing.
		FrontEndUserData.achievementManager.AchieveOnce(25);
		Assert.Equal(1, FrontEndUserData.achievementManager.GetUnlockedAchievementNumber());
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void APurchaseIsCreditedOnceAndOnlyAfterTheServerApprovesIt()
	{
		configs.shop = Table<ShopConfigTable>(t => t.configs = new[] { new ShopConfig { id = 1, type = "Chip", finalPrice = 5000, cost = 0.99f, display = true, storeIdentifier = "chip_1" } });
		configs.cue.configs = new[] { new CueConfig { id = CueManager.CHARGE_CUE } };
		configs.activityModel.configs = new[] { new ActivityModelConfig { id = 3, beginTime = "2000-01-01 00:00:00", endTime = "2100-01-01 00:00:00", shopID1 = 1, countLimit1 = 1 } };
		FrontEndUserData.ReinitializeData();
		BuildUI();
		IAPManager.instance = null;
		GameObject store = new GameObject("IAPManager");
		store.AddComponent<ProductDeliverer>();
		store.AddComponent<IAPManager>();
		EngineLoop.Frame();
		Product product = IAPManager.instance.chipProducts.Single();
		int before = chip;

		// Not approved: the server refuses the receipt and nothing is credited.
		product.transactionID = "t1";
		product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"t1\",\"Payload\":\"\"}";
		Assert.Equal(PurchaseProcessingResult.Pending, IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(product)));
		EngineLoop.RunUntil(() => false, 1f);
		Assert.Equal(before, chip);
		Assert.False(FrontEndUserData.chargedPlayer);

		// Approved: credited once, even when the store hands the same purchase again.
		product.transactionID = "t2";
		product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"t2\",\"Payload\":\"\"}";
		server.Approve(product.receipt);
		IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(product));
		Assert.True(EngineLoop.RunUntil(() => chip != before, 30f));
		IAPManager.instance.ProcessPurchase(new PurchaseEventArgs(product));
		EngineLoop.RunUntil(() => false, 1f);
		Assert.Equal(before + 5000, chip);
		Assert.True(FrontEndUserData.chargedPlayer);
		Assert.True(FrontEndUserData.cueManager.IsCueAlreadyBought(CueManager.CHARGE_CUE));
		// It is the running activity's item: the purchase counts towards the activity's limit.
		Assert.True(EngineLoop.RunUntil(() => new UserCustomDataGetter(PVPGlobal.localAppPlayer).GetActivityCount(ActivityPanel.GetUserDateKey(3, 1)) == 1, 30f));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void TheRankingListsThePlayersChipTotalsInRowsCopiedFromThePanelsRowPrefab()
	{
		configs.rank = Table<RankConfigTable>(t => t.prizes = new[] { new RankPrize { id = 1, type = LeaderboardType.WON, min = 1, max = 100, chips = 10 } });
		FrontEndUserData.ReinitializeData();
		BuildUI(UIMgr.PanelType.RankPanel);
		// An earlier test's submit, never answered on its closed connection, would hold this one in the submitter's queue.
		typeof(LeaderboardSubmitter).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		bool submitted = false;
		PVPGlobal.handlerRegister.leaderboardSubmitScoreResponseHandler += code => submitted = true;
		GameCurrency.GetInstance().AddCurrency(new GameMoney(987654));
		Assert.True(EngineLoop.RunUntil(() => submitted, 30f));

		// The row prefab is the panel prefab's child, as the placeholder rule makes it; the list is a screen tall.
		RankingPanel prefab = ((GameObject)UIPrefabReference.instance.GetPrefab("RankPanel")).AddComponent<RankingPanel>();
		((RectTransform)prefab.scroller.transform).sizeDelta = new Vector2(1500, 900);
		prefab.rankPage.gameObject.SetActive(false);
		RankingPanel panel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.RankPanel).panel.GetComponent<RankingPanel>();
		Assert.True(EngineLoop.RunUntil(() => !panel.loading.activeSelf, 30f));
		panel.ChipToggleChanged(true);
		Assert.True(EngineLoop.RunUntil(() => !panel.loading.activeSelf, 30f));

		// The richest first: this player, with its flag.
		Transform rows = panel.scroller.transform.Find("Container");
		LeaderboardRow first = rows.GetChild(0).GetComponent<LeaderboardRow>();
		Assert.Equal(PVPGlobal.localAppPlayer.name, first.nameText.text);
		Assert.Equal("987,654", first.chipNumber.text);
		Assert.NotNull(first.countryCodeIcon.GetComponent<Image>());
		Assert.All(Enumerable.Range(0, rows.childCount), i => Assert.NotEmpty(rows.GetChild(i).GetComponent<LeaderboardRow>().chipNumber.text));
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void FriendNewsPaysAReceivedGiftAndTheDailyFacebookGiftOnce()
	{
		configs.constant = Table<ConstantConfigTable>(t => t.configs = new[] { new ConstantConfig { key = "SendChips", value = "50" } });
		// Another player sends this one a gift through Facebook.
		Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", Path.Combine(dir, "apprequests.json"));
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", "token");
		// Loaded before the Facebook login: the stand-in answers at once, which the first load does not expect.
		FrontEndUserData.ReinitializeData();
		try
		{
			Environment.SetEnvironmentVariable("FB_USER_ID", "fb-friend");
			FB.LogInWithReadPermissions(null, null);
			FB.AppRequest("A gift", new[] { "fb-me" }, null, null, null, "gift 777", "", null);
			Environment.SetEnvironmentVariable("FB_USER_ID", "fb-me");
			FB.LogInWithReadPermissions(null, null);
			FrontEndUserData.ReinitializeData();
			BuildUI();
			Assert.True(EngineLoop.RunUntil(() => FriendSystem.instance.IsInitialized, 30f));
			Assert.Single(FrontEndUserData.socialManager.gifts);

			GameObject panel = new GameObject("FriendPanel");
			EngineLoop.MarkPlaceholder(panel);
			panel.AddComponent<FriendPanel>();
			Transform news = panel.transform.FindChild("newFriendRequestNode");
			Assert.Equal(2, news.childCount);	// the daily Facebook gift, then the gift
			int before = chip;
			for (int i = 0; i < 2; i++)
			{
				FriendNewsRow row = news.GetChild(i).GetComponent<FriendNewsRow>();
				row.Accept();
				row.Accept();
				Assert.False(row.gameObject.activeSelf);
			}
			Assert.Equal(before + 100, chip);
			Assert.Equal(DateTime.Today, FrontEndUserData.lastFacebookRewardTime);
			Assert.False(panel.GetComponent<FriendPanel>().newsNoticeDot.activeSelf);

			// Both are gone from the news the next time.
			Assert.True(EngineLoop.RunUntil(() => PVPGlobal.localAppPlayer.customData.ContainsKey("lastFacebookRewardTime"), 30f));
			FrontEndUserData.ReinitializeData();
			Assert.Empty(FrontEndUserData.socialManager.gifts);
			panel.SetActive(false);
			panel.SetActive(true);
			Assert.Equal(0, Enumerable.Range(0, news.childCount).Count(i => news.GetChild(i).gameObject.activeSelf));
			Assert.Empty(EngineLoop.exceptions);
		}
		finally
		{
			FB.LogOut();
			foreach (string name in new[] { "FB_REQUESTS_FILE", "FB_ACCESS_TOKEN", "FB_USER_ID" })
				Environment.SetEnvironmentVariable(name, null);
		}
	}

	// A second tap (or the back key) during a dialog's fade-out closes it once: one panel popped, one answer.
	[Fact]
	public void ADialogTappedTwiceDuringItsFadeClosesOnceAndAnswersOnce()
	{
		FrontEndUserData.ReinitializeData();
		BuildUI(UIMgr.PanelType.SettingsPanel, UIMgr.PanelType.ActivityPanel, UIMgr.PanelType.EncourageConfirmationPanel, UIMgr.PanelType.TutorialConfirmationPanel);
		foreach (string dialog in new[] { "EncourageConfirmationPanel", "TutorialConfirmationPanel" })
			((GameObject)UIPrefabReference.instance.GetPrefab(dialog)).AddComponent<CanvasGroup>();
		UIMgr ui = UIMgr.GetInstance();
		ui.PushPanel(UIMgr.PanelType.SettingsPanel);
		int answers = 0;
		Action[] tapTwice =
		{
			() =>
			{
				ActivityPanel activity = ui.PushPanel(UIMgr.PanelType.ActivityPanel).panel.GetComponent<ActivityPanel>();
				activity.ClickClose();
				activity.GetComponent<BackButtonHandler>().HandleBackButton();
			},
			() =>
			{
				EncourageConfirmationPanel.ShowConfirmMsg(() => answers++, null, null);
				Button confirm = ui.GetPanel(UIMgr.PanelType.EncourageConfirmationPanel).panel.FindChild("Window/Buttom").GetComponent<Button>();
				confirm.onClick.Invoke();
				confirm.onClick.Invoke();
			},
			() =>
			{
				TutorialConfirmationPanel.ShowConfirmMsg(p => answers++, null, null, null);
				TutorialConfirmationPanel tutorial = (TutorialConfirmationPanel)ui.GetPanel(UIMgr.PanelType.TutorialConfirmationPanel);
				tutorial.ClickConfirmBtn();
				tutorial.ClickConfirmBtn();
			},
		};
		foreach (Action tap in tapTwice)
		{
			tap();
			EngineLoop.RunUntil(() => false, 1.5f);
			Assert.True(ui.CurrentPanelIsType(UIMgr.PanelType.SettingsPanel));
		}
		Assert.Equal(2, answers);
		Assert.Empty(EngineLoop.exceptions);
	}

	// The lobby's banners are counted again each time they show: one back in the rotation shows again.
	[Fact]
	public void ALobbyBannerBackInTheRotationShowsAgain()
	{
		FrontEndUserData.ReinitializeData();
		GameObject lobby = new GameObject("Advertise");
		EngineLoop.MarkPlaceholder(lobby);
		MainPanelAdvertise banners = lobby.AddComponent<MainPanelAdvertise>();
		Assert.False(banners.activityAd.activeSelf);

		configs.activityModel.configs = new[] { new ActivityModelConfig { id = 3, beginTime = "2000-01-01 00:00:00", endTime = "2100-01-01 00:00:00" } };
		lobby.SetActive(false);
		lobby.SetActive(true);
		Assert.True(banners.activityAd.activeSelf);
		Assert.Empty(EngineLoop.exceptions);
	}

	[Fact]
	public void AQuestsPrizeIsPaidOnceEvenWhenNoOtherQuestTakesItsPlace()
	{
		QuestDifficulty[] difficulties = { QuestDifficulty.Low, QuestDifficulty.Low, QuestDifficulty.Middle, QuestDifficulty.Middle, QuestDifficulty.High };
		configs.questConfig = Table<QuestConfigTable>(t =>
		{
			t.questConfigs = difficulties.Select((d, i) => new QuestInfo { id = i + 1, difficulty = d, type = QuestType.Win, number = 1, chips = 100 }).ToArray();
			t.questCues = new[] { new QuestCueInfo { id = 1, activeValue = 1000 } };
		});
		FrontEndUserData.ReinitializeData();
		BuildUI();
		QuestManager quests = FrontEndUserData.questManager;
		quests.Refresh();
		quests.Increment(QuestType.Win);
		QuestInfo high = quests.lastRefreshQuests[4];
		int before = chip;

		quests.TakePrize(high);
		quests.TakePrize(high);
		Assert.Equal(before + 100, chip);
		Assert.Contains(high.id, quests.lastRefreshQuests.Select(q => q.id));
		Assert.Empty(EngineLoop.exceptions);
	}

	// The share button's reward is the one saved for the player when it connects.
	[Fact]
	public void TheShareRewardIsReloadedWhenThePlayerConnects()
	{
		typeof(ShareSystem).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.Equal(new GameMoney(500), ShareSystem.instance.shareRewardObject.GetCurrentReward());
		// The player shares on another device: its saved reward is 400 now.
		bool saved = false;
		PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += (code, data) => saved = true;
		new ShareReward().GainReward(1);
		Assert.True(EngineLoop.RunUntil(() => saved, 30f));

		PVPGlobal.player.OpConnectGameServer();
		Assert.True(EngineLoop.RunUntil(() => ShareSystem.instance.shareRewardObject.GetCurrentReward().Equals(new GameMoney(400)), 30f));
		Assert.Empty(EngineLoop.exceptions);
	}

	// Logs in to the Facebook stand-in as the user with those friends (kept in the file the server reads).
	void LogInToFacebook(string user, params string[] friends)
	{
		Environment.SetEnvironmentVariable("FB_REQUESTS_FILE", server.facebookFile);
		Environment.SetEnvironmentVariable("FB_USER_ID", user);
		Environment.SetEnvironmentVariable("FB_ACCESS_TOKEN", "token-" + user);
		Environment.SetEnvironmentVariable("FB_FRIENDS", string.Join(",", friends));
		FB.LogInWithReadPermissions(null, null);
	}

	[Fact]
	public void FacebookFriendsWhoPlayAreListedAndAGiftGoesToTheirFacebookUserAnInvitationToThoseWhoDoNot()
	{
		configs.constant = Table<ConstantConfigTable>(t => t.configs = new[] { new ConstantConfig { key = "SendChance", value = "3" } });
		string id = Guid.NewGuid().ToString("N"), me = "me-" + id, friend = "friend-" + id, stranger = "stranger-" + id;
		FrontEndUserData.ReinitializeData();
		try
		{
			// The friend has played; the stranger, a friend too, never has.
			LogInToFacebook(friend, me);
			server.LogIn("token-" + friend);
			ulong friendId = PVPGlobal.player.playerId;
			LogInToFacebook(me, friend, stranger);
			server.LogIn("token-" + me);
			FrontEndUserData.ReinitializeData();
			Assert.True(EngineLoop.RunUntil(() => FriendSystem.instance.IsInitialized, 30f));
			SocialFriend listed = Assert.Single(FriendSystem.instance.friendList);
			Assert.Equal(friendId, listed.playerId);
			Assert.Equal(friend, listed.facebookUid);

			bool sent = false;
			FrontEndUserData.socialManager.SendGift(FriendSystem.instance.friendList, () => sent = true);
			FrontEndUserData.socialManager.InvitePlayer();
			Assert.True(EngineLoop.RunUntil(() => sent, 30f));
			EngineLoop.Frame();
			foreach (var addressee in new[] { Tuple.Create(friend, FacebookAppRequest.RequestType.GIFT), Tuple.Create(stranger, FacebookAppRequest.RequestType.INVITE) })
			{
				LogInToFacebook(addressee.Item1);
				var inbox = new FacebookAppRequest();
				inbox.PullAllRequests();
				EngineLoop.Frame();
				FacebookAppRequest.Request request = Assert.Single(inbox.requests);
				Assert.Equal(addressee.Item2, request.type);
				Assert.Equal(me, request.fromUserID);
			}
			Assert.Empty(EngineLoop.exceptions);
		}
		finally
		{
			FB.LogOut();
			foreach (string name in new[] { "FB_REQUESTS_FILE", "FB_ACCESS_TOKEN", "FB_USER_ID", "FB_FRIENDS" })
				Environment.SetEnvironmentVariable(name, null);
		}
	}
}
