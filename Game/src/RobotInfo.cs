/*
 * Builds a guest opponent from an AIPropertyConfig. Identity, level and score are randomised, and
 * statistics, experience, cue, achievements and optionally a trophy are serialized into customData
 * under string keys.
 */
using System;
using System.Collections.Generic;
using PVPSdk;
using PVPSdk.Models;
using PVP = PVPSdk.PVP;

	public class RobotInfo : IAppPlayerInfo {
		public RobotInfo(AIPropertyConfig config)
		{
			// Unity's int Range excludes the maximum, so exp falls in minTotalExp..maxTotalExp-1,
			// and the level is derived from it.
			int exp = UnityEngine.Random.Range(config.minTotalExp, config.maxTotalExp);
			string[] countryCodes = {"ID", "VN", "VE", "CN", "RU", "AU", "EC", "JP", "PK", "TR", "MO"};

			// Ids fall in 1000000..9999998, so the name is guest followed by seven digits.
			playerId = (ulong)UnityEngine.Random.Range(1000000, 9999999);
			customData = new Dictionary<string, byte[]>();
			name = "guest" + playerId;
			avatar = null;
			level = RuntimeGameConfigs.instance.levelExp.GetLevelByExp(exp);
			// Score lands within -200..+199 of the local player's score and is clamped to at least
			// 1000: a local score of 1100 with an offset of -150 gives 950, which is raised to
			// 1000.
			score = PVPGlobal.localAppPlayer.score + UnityEngine.Random.Range(-200, 200);
			if (score < 1000)
				score = 1000;
			winTimes = 0;
			loseTimes = 0;
			countryCode = countryCodes[UnityEngine.Random.Range(0, countryCodes.Length)];
			loginType = PVP.LoginType.Guest;

			GameStatistic gs = new GameStatistic();
			gs.winCount = UnityEngine.Random.Range(config.minGameWon,config.maxGameWon);
			// Games played come from wins and a win-rate percentage: 50 wins at rate 40 give 50 /
			// 0.4 = 125 games.
			gs.gameCount = (int)(gs.winCount / (0.01f * UnityEngine.Random.Range(config.minWinRate, config.maxWinRate)));
			gs.ballPotCount = UnityEngine.Random.Range(config.minBallPotted, config.maxBallPotted);
			gs.breaic = UnityEngine.Random.Range (config.minClearance, config.maxClearance);
			gs.maxCombo = UnityEngine.Random.Range(config.minCombo, config.maxCombo);
			gs.maxWinStreak = UnityEngine.Random.Range(config.minWinStreak, config.maxWinStreak);
			// Finished games drop an escape percentage and are truncated: 125 games at escape rate
			// 10 give (int)112.5 = 112.
			gs.gameEndCount = (int)(gs.gameCount * (1 - 0.01f * UnityEngine.Random.Range(config.minEscapeRate, config.maxEscapeRate)));

			customData["Statistic"] = gs.Serialize();
			customData["exp"] = BitConverter.GetBytes(exp);

			CueManager cueManager = CueManager.CreateNewCueManager();
			List<int> cuePermission = RuntimeGameConfigs.instance.cue.GetPermissionByLevel(level);
			// Picks a random cue allowed at this level, or DEFAULT_CUE_ID when the level allows
			// none.
			if (cuePermission.Count > 0)
			{
				cueManager.ChangeCurrentCue(cuePermission[UnityEngine.Random.Range(0, cuePermission.Count)]);
			}
			else
			{
				cueManager.ChangeCurrentCue(CueManager.DEFAULT_CUE_ID);
			}
			customData["cue"] = cueManager.Serialize();

			AchievementManager am = new AchievementManager(true);
			// Ids are separated by underscores, so 3_7 unlocks 3 and 7; empty parts are dropped,
			// and a non-numeric part makes int.Parse throw.
			string[] achievement = config.achievement.Split(new char[] {'_'}, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < achievement.Length; i++)
			{
				am.unlock(int.Parse(achievement[i]));
			}
			customData["achievement"] = am.Serialize();
			// The trophy key is written only when cupID is positive.
			if (config.cupID > 0)
			{
                TrophyManager tm = new TrophyManager(true);
                tm.unlock((TrophyType)config.cupID, true);
                customData["trophy"] = tm.Serialize();
			}
		}

        public ulong playerId { get; private set; }
        public Dictionary<string, byte[]> customData { get; private set; }
        public string name { get; private set; }
        public string avatar { get; private set; }
        public int level { get; private set; }
        public int score { get; private set; }
        public int winTimes { get; private set; }
        public int loseTimes { get; private set; }
        public string countryCode { get; private set; }
        public PVP.LoginType loginType { get; private set; }
	}
