/*
 * Keeps the player's daily gift activity and lifetime invitation history, and stores it through a
 * UserCustomDataSetter after every change. Once the calendar day passes lastLogDate, updateData
 * clears the gift lists and the day's sent invitation ids; that check runs after every Deserialize
 * and on each dateChangedNotify. The invite success count, the confirmed and sent invitee lists
 * and the reward claim flags are never reset here. Dispose drops the date-change subscription that
 * the constructor made.
 */
using System;
using PVPSdk;
using System.IO;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Record user's social activity. Will reset when new day come.
/// </summary>
[Serializable]
[ProtoContract()]
public class SocialData
{
	public SocialData()
	{
		giftedPlayerIDs = new List<ulong>();
		receivedGiftFromPlayerIDs = new List<ulong>();
		requestedPlayerIDs = new List<ulong>();
		_inviteRewardClaimState = new ByteStorage();
		_invitedPlayerFacebookIDs = new List<string>();
        // BinaryFormatter restores objects without running constructors, so only new or
        // protobuf-restored instances subscribe here, and the detector keeps each subscriber
        // referenced until Dispose.
        DateChangeDetector.instance.dateChangedNotify += updateData;
	}
	
	/// <summary>
	/// Today number of send gift.
	/// </summary>
	public int todayGiftedTimes
	{
		get
		{
			return giftedPlayerIDs.Count;
		}
	}
	
	/// <summary>
	/// Total daily gift number.
	/// </summary>
	public int dailyGiftTimes
	{
		get
		{
			return RuntimeGameConfigs.instance.constant.GetConstantIntValue("SendChance");
		}
	}
	
	public int dailyClaimGiftTimes
	{
		get 
		{
			return RuntimeGameConfigs.instance.constant.GetConstantIntValue("RequestChance"); 
		}
	}

	/// <summary>
	/// The backing lists may be null after deserialization, and the constructor never sets
	/// _invitedPlayers or _confirmedInvitePlayers, so these getters create empty lists on demand.
	/// </summary>
	public List<string> invitedPlayerFacebookIDs
	{
		get
		{
			if (_invitedPlayerFacebookIDs == null)
			{
				_invitedPlayerFacebookIDs = new List<string>();
			}
			return _invitedPlayerFacebookIDs;
		}
	}

	public List<string> invitedPlayers
	{
		get
		{
			if (_invitedPlayers == null)
			{
				_invitedPlayers = new List<string>();
			}
			return _invitedPlayers;
		}
	}

	public List<string> confirmedInvitePlayers
	{
		get
		{
			if (_confirmedInvitePlayers == null)
			{
				_confirmedInvitePlayers = new List<string>();
			}
			return _confirmedInvitePlayers;
		}
	}
	
	/// <summary>
	/// Player with which the user gift today.
	/// </summary>
	[ProtoMember(1)]
	public List<ulong> giftedPlayerIDs {get; private set;} // Who has received gift from me
	
	/// <summary>
	/// Player from which the user has received gift today.
	/// </summary>
	[ProtoMember(2)]
	public List<ulong> receivedGiftFromPlayerIDs {get; private set;}
	
	/// <summary>
	/// Player from which the user requested gift today.
	/// </summary>
	[ProtoMember(3)]
	public List<ulong> requestedPlayerIDs {get; private set;}

	/// <summary>
	/// Total invited friend number that accept my invite.
	/// </summary>
	[ProtoMember(4)]
	public int inviteSuccessPlayerNumber { get; private set; }

	ByteStorage inviteRewardClaimState
	{
		get
		{
			if (_inviteRewardClaimState == null)
			{
				_inviteRewardClaimState = new ByteStorage();
			}
			return _inviteRewardClaimState;	
		}
	}

	/// <summary>
	/// This defaults to DateTime.MinValue, so the first updateData call on a fresh object clears
	/// the daily lists and uploads.
	/// </summary>
	[ProtoMember(5)]
	DateTime lastLogDate;

	[ProtoMember(6)]
	ByteStorage _inviteRewardClaimState;

	[ProtoMember(7)]
	List<string> _invitedPlayerFacebookIDs;

	[ProtoMember(8)]
	List<string> _invitedPlayers;

	[ProtoMember(9)]
	List<string> _confirmedInvitePlayers;

	public void Dispose()
	{
		DateChangeDetector.instance.dateChangedNotify -= updateData;
	}
	
	public static SocialData Deserialize(byte[] data)
	{
		SocialData returnData = null;
		using (MemoryStream ms = new MemoryStream(data))
		{
			try
			{
				BinaryFormatter bf = new BinaryFormatter();
				bf.Binder = new StoredDataBinder(typeof(SocialData), typeof(List<ulong>), typeof(ByteStorage), typeof(List<byte>), typeof(List<string>));
				returnData = (SocialData)bf.Deserialize(ms);
			}
			catch (Exception e)
			{
				ms.Seek(0, SeekOrigin.Begin);
				returnData = ProtoBuf.Serializer.Deserialize<SocialData>(ms);
			}
		}
		// This runs on both paths, so data saved on an earlier day is cleared, and uploaded,
		// before the caller sees it.
		returnData.updateData();
		return returnData;
	}
	
	public byte[] Serialize()
	{
		using (MemoryStream ms = new MemoryStream())
		{
			ProtoBuf.Serializer.Serialize<SocialData>(ms, this);
			return ms.ToArray();
		}
	}
	
	/// <summary>
	/// Log who has get my gift today.
	/// </summary>
	public void LogGiftedPlayers(List<ulong> giftedPlayers)
	{
		int dailyGiftNumber = RuntimeGameConfigs.instance.constant.GetConstantIntValue("SendChance");
		// Both checks throw before any list changes: with SendChance 5 and 3 players already
		// gifted, 3 more give 6 > 5 and throw, while 2 more are accepted.
		if (giftedPlayers.Count > dailyGiftNumber)
			throw new Exception("Gift player number exceed daily gift number.");
		
		if (giftedPlayers.Count + giftedPlayerIDs.Count > dailyGiftNumber)
			throw new Exception("Today gift time will exceed.");
		
		giftedPlayerIDs.AddRange(giftedPlayers);
		
		Upload();
	}
	
	public void LogReceivedGiftPlayers(List<ulong> receivedPlayers)
	{
		receivedGiftFromPlayerIDs.AddRange(receivedPlayers);
		
		Upload();
	}
	
	public void LogRequestedPlayers(List<ulong> requestedPlayers)
	{
		requestedPlayerIDs.AddRange(requestedPlayers);
		
		Upload();
	}

	public void LogInviteSuccess(List<string> facebookIDs)
	{
		// The count grows by the list size, and every id is appended with no duplicate check, each
		// one firing an analytics event.
		inviteSuccessPlayerNumber += facebookIDs.Count;
		foreach (var id in facebookIDs)
		{
			confirmedInvitePlayers.Add(id);
			GameAnalytics.instance.CustomEvent("InviteFriend", new Dictionary<string, object>{{"Action", "Confirm invitation"}});
		}
		Upload();
	}

	public void LogClaimInviteReward(int rewardID)
	{
		inviteRewardClaimState.SetFlag(rewardID, true);
		Upload();
	}

	/// <summary>
	/// facebookIDs is enumerated twice, once by AddRange and once by the loop; the first list is
	/// cleared daily, while invitedPlayers keeps every id.
	/// </summary>
	public void LogSendedInvitation(IEnumerable<string> facebookIDs)
	{
		invitedPlayerFacebookIDs.AddRange(facebookIDs);
		foreach (var id in facebookIDs)
		{
			invitedPlayers.Add(id);
			GameAnalytics.instance.CustomEvent("InviteFriend", new Dictionary<string, object>{{"Action", "Send invitation"}});
		}
		Upload();
	}
	
	public void Upload()
	{
		UserCustomDataSetter setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
		
		setter.BeginSet();
		
		setter.socialData = this;
		
		setter.EndSet();
	}

	public bool IsInviteRewardClaimed(int rewardID)
	{
		// Reward ids index the same flags that LogClaimInviteReward sets.
		return inviteRewardClaimState.GetFlag(rewardID);
	}

	void updateData()
	{
		// lastLogDate is stored as midnight, so it equals DateTime.Today for the rest of the day
		// and the reset runs at most once per day.
		if (lastLogDate < DateTime.Today)
		{
			lastLogDate = DateTime.Today;
			giftedPlayerIDs.Clear();
			receivedGiftFromPlayerIDs.Clear();
			requestedPlayerIDs.Clear();
            invitedPlayerFacebookIDs.Clear();
			Upload();
		}
	}
}
