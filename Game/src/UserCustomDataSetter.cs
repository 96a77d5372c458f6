/*
 * Collects changes to a player's backend custom data as byte arrays keyed by name and sends them
 * in one batch. The caller calls BeginSet to clear pending changes, then assigns write-only
 * properties, each serialized with BitConverter or the object's own Serialize. EndSet then drops
 * empty entries and submits the rest through OpUpdateAppUserCustomData. Assigning the same key
 * twice in a batch keeps only the last value. The level setter and the side effects of
 * chargedPlayer act at once rather than at EndSet.
 */
using System;
using System.Text;
using System.Collections.Generic;
using com.pvporbit.appbackend.model;
using com.pvporbit.freeform.asyncoperation;
using PVPSdk;

/// <summary>
/// 用户自定义数据保存工具类, 会处理数据的序列化和反序列化
/// </summary>
public class UserCustomDataSetter
{
	/// <summary>
	/// Pending key-to-bytes changes for the current batch, cleared by BeginSet and after each send.
	/// </summary>
	Dictionary<string, byte[]> changeDic;
	PVPSdk.LocalAppPlayer localAppUser;
	/// <summary>
	/// Scratch list for removeEmptyUpdateContent, since entries can't be removed from the
	/// dictionary while enumerating it.
	/// </summary>
	List<string> emptyKeys;
	//V3111.14软件异或，会导致升级崩溃因而加入随机数
	System.Random random;

	public UserCustomDataSetter(PVPSdk.LocalAppPlayer localAppUser)
	{
		if (localAppUser == null)
			throw new System.ArgumentException("Parameter \"localAppUser\" is null, check it.");

		this.localAppUser = localAppUser;
		changeDic = new Dictionary<string, byte[]>();
		random = new System.Random();
		emptyKeys = new List<string>();
	}

	/// <summary>
	/// chip, gold and exp are stored XORed with a fresh random number that GetRandomData also
	/// writes under "random" plus the key, so XORing the two stored values gives the original back:
	/// 500 ^ 1234 is 1318, and 1318 ^ 1234 is 500.
	/// </summary>
	public int chip { set { changeDic["chip"] = BitConverter.GetBytes(value ^ GetRandomData("chip")); } }
	public int gold { set { changeDic["gold"] = BitConverter.GetBytes(value ^ GetRandomData("gold")); } }
	public int exp { set { changeDic["exp"] = BitConverter.GetBytes(value ^ GetRandomData("exp")); } }
	public int lastTakeChipsRankPrize { set { changeDic["lastWeekRank"] = BitConverter.GetBytes(value); } }
	public int lastTakeWinsRankPrize { set { changeDic["lastWeekWinsRank"] = BitConverter.GetBytes(value); } }
	public int lastRefreshRank { set { changeDic["lastRefreshRank"] = BitConverter.GetBytes(value); } }
	public CueManager cueManager { set { changeDic["cue"] = value.Serialize(); } }

	/// <summary>
	/// Sent straight to the backend through OpUpdateAppUserInfo instead of being batched, so
	/// BeginSet and EndSet don't affect it.
	/// </summary>
	public int level
	{
		set
		{
			// use normal api
			localAppUser.OpUpdateAppUserInfo(0, value, -1, -1, -1, null, null, null, null);
		}
	}

	public bool guide { set { changeDic["guide"] = BitConverter.GetBytes(value); } }
	public bool pvpGuide { set { changeDic["pvpGuide"] = BitConverter.GetBytes(value); } }
	public long lastFreeSpinTime { set { changeDic["lastFreeSpinTime"] = BitConverter.GetBytes(value); } }
	public bool hasBuyFreeChipAdvertise { set { changeDic["hasBuyFreeChipAdvertise"] = BitConverter.GetBytes(value); } }
	public PortraitManager portrait { set { changeDic["portraitManager"] = value.Serialize(); } }
	public AchievementManager achievement { set { changeDic["achievement"] = value.Serialize(); } }
	public QuestManager quest { set { changeDic["questData"] = value.Serialize(); } }
	public TrophyManager trophy { set { changeDic["trophy"] = value.Serialize(); } }
	public FreeChip freeChip { set { changeDic["freeChip"] = value.Serialize(); } }
	public ChatDataManager chatData { set { changeDic["chatData"] = value.Serialize(); } }

	public bool chargedPlayer
	{
		set
		{
			changeDic["chargedPlayer_M2"] = BitConverter.GetBytes(value);
			// A true value also marks the charge cue as bought, replaces any pending "cue" entry,
			// shows a purchase popup and logs a FirstCharge event, on every true assignment.
			// Assigning cueManager afterwards in the same batch overwrites this "cue" entry.
			if (value)
			{
				FrontEndUserData.cueManager.SetCueBought(CueManager.CHARGE_CUE);
				changeDic["cue"] = FrontEndUserData.cueManager.Serialize();

				NotifyPopper.PurchaseCue(CueManager.GetCueConfig(CueManager.CHARGE_CUE));

                GameAnalytics.instance.CustomEvent("FirstCharge");
            }
		}
	}

	/// <summary>
	/// DateTime values are stored as their Ticks.
	/// </summary>
	public DateTime lastLoginTime { set { changeDic["lastLoginTime"] = BitConverter.GetBytes(value.Ticks); } }
	public GameStatistic statistic { set { changeDic["Statistic"] = value.Serialize(); } }
	public bool ownFacebookReward { set { changeDic["facebook"] = BitConverter.GetBytes(value); } }
	public DateTime lastFacebookRewardTime { set { changeDic["lastFacebookRewardTime"] = BitConverter.GetBytes(value.Ticks); } }
	public ShareReward shareReward { set { changeDic["shareReward"] = value.Serialize(); } }
	public LoginVersionLog loginVersionLog { set { changeDic["versionLog"] = value.Serialize(); } }
    public SocialData socialData { set { changeDic["socialData"] = value.Serialize(); } }
    public RateMeData rateMeData { set { changeDic["rateMeData"] = value.Serialize(); } }
    /// <summary>
    /// The caller chooses the key, so it can overwrite any other entry in the batch.
    /// </summary>
    public void SetActivityCount(string key, int count) { changeDic[key] = BitConverter.GetBytes(count); }
	public int piggybankTime { set { changeDic["piggybankTime"] = BitConverter.GetBytes(value); } }
	public PlayerStatusData statusData { set { changeDic["statusData"] = value.Serialize(); } }
	/// <summary>
	/// V3111.14软件异或，会导致升级崩溃因而加入随机数
	/// </summary>
	/// <returns>The random data.</returns>
	int GetRandomData(string key)
	{
		// The upper bound is exclusive, so the number is from 1000 to 99999.
		int num = random.Next(1000, 100000);
		changeDic["random" + key] = BitConverter.GetBytes(num);
		return num;
	}

	public void BeginSet() { changeDic.Clear(); }

	/// <summary>
	/// Returns true only when something was sent; a batch that is empty after removing empty
	/// entries sends nothing.
	/// </summary>
	public bool EndSet()
	{
		removeEmptyUpdateContent();
		if (changeDic.Count != 0)
		{
			localAppUser.OpUpdateAppUserCustomData(0, changeDic, null, null, null);
			changeDic.Clear();
			return true;
		}

		return false;
	}

	/// <summary>
	/// 去掉空白的内容，市场部要求去掉空数据，要求暂时确保不出错误这样做，要求去掉后后台将不进行插入操作
	/// </summary>
	void removeEmptyUpdateContent()
	{
		// BitConverter output is never empty, so only Serialize results can be removed here.
		foreach (var pair in changeDic)
		{
			if (changeDic[pair.Key].Length == 0)
			{
				emptyKeys.Add(pair.Key);
			}
		}

		foreach (var key in emptyKeys)
		{
			changeDic.Remove(key);
		}

		emptyKeys.Clear();
	}
}
