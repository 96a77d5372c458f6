/*
 * Declares the socket connection states, the internal delegates for received messages, network
 * errors and connection start, and the public enums for login type, social source, connect outcome
 * and custom-data update range. A second namespace holds the public callback delegates for
 * responses and broadcasts about rooms, matchmaking, friends, challenges, leaderboards, lobbies,
 * payments and other players' connection quality. All but two of those callbacks take an int
 * errorCode as the first argument, followed by the data for that reply; the start-connect and
 * network-error callbacks take no arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;
using ProtoBuf;
using PVPSdk.PVP;
using PVPSdk.PVP.Handler;
using PVPSdk.Leaderboards;

namespace PVPSdk.PVP
{
    /// <summary>
    /// Implicit members continue from 2, so Connected is 3, CheckTokened is 4 and Closed is 5; None
    /// is 0, the value of an unset field.
    /// </summary>
    internal enum SocketClientState
    {
        None = 0,
        waitForConnectThread = 1,  //等待socke...线程开始连接
        startConnect = 2,        //已经发出连接请求
        Connected,           //已经成功连接
        CheckTokened,  //已经成功请求对token做验证
        Closed,              //连接已断开
    }

    /// <summary>
    /// These socket-level delegates are internal, so unlike the Handler delegates below they cannot
    /// be named outside the assembly.
    /// </summary>
    internal delegate void ReceivedProtoEventHandler(ReceivedProtoEventArgs e);
    internal delegate void NetworkErrorEventHandler();
    internal delegate void StartConnectEventHandler();
    /// <summary>
    /// The values are explicit, so the numbers stay fixed if members are reordered; Unknown at 0 is
    /// also the default.
    /// </summary>
    public enum LoginType
    {
        Unknown = 0,
        Account = 1,
        Guest = 2,
        Facebook = 3,
        FACEBOOK_2 = 4,
        QUICKLY = 5,
        WeChat = 6,
        QQ = 7,
    }
    /// <summary>
    /// The values skip 2, so casting 2, or taking the default 0, gives a value that matches no
    /// named member.
    /// </summary>
    public enum SocialSourceFromType
    {
        _internal = 1,
        facebook = 3,
    }

    /// <summary>
    /// Numbering starts at 1, so a default 0 matches none of these outcomes.
    /// </summary>
    public enum ConnectServerOptionalResult
    {
        NeedLogin = 1,
        StartConnect = 2,
        ConnectingOrChecking = 3,
        Checked = 4
    }
    /// <summary>
    /// None is 0, which is what an unset field of this type holds.
    /// </summary>
    public enum UpdateCustomDataRange
    {
        None = 0,
        All = 1,
        Sended = 2,
    }
}

namespace PVPSdk.PVP.Handler
{
    public delegate void PVPSdkExceptionEventHandler(int errorCode);

    public delegate void AutoLoginOrRegisterResponseHandler(int errorCode);

    public delegate void RoomMatchOpponentResponseHandler(int errorCode, bool isMatchFinished, List<PlayerMiniInfo> PlayerMiniInfos);
    public delegate void RoomMatchOpponentBroadcastHandler(int errorCode, PlayerMiniInfo playerMiniInfo, ulong leavedPlayerId);

    public delegate void OtherMemberEnterRoomBroadcastHandler(int errorCode, List<Room.MemberInfo> newMembers);

    public delegate void OtherMemberLeaveRoomBroadcastHandler(int errorCode, ulong memberPlayerId);

    public delegate void LeaveRoomResponseHandler(int errorCode);

    public delegate void RoomNewMessageResponseHandler(int errorCode, RoomNewMessage meta);

    public delegate void RoomNewMessageBroadcastHandler(int errorCode, RoomNewMessage message);

    public delegate void RoomCustomDataResponseHandler(int errorCode, NewCustomData meta);

    public delegate void RoomCustomDataBroadcastHandler(int errorCode, NewCustomData meta);

    public delegate void RoomMemberCustomDataResponseHandler(int errorCode, NewCustomData meta);

    public delegate void RoomMemberCustomDataBroadcastHandler(int errorCode, NewCustomData meta);

    public delegate void AppPlayerGetPlayerInfoResponseHandler(int errorCode, List<UInt64> playerIds);

    public delegate void AppPlayerUpdateCustomDataResponseHandler(int errorCode, NewCustomData meta);

    public delegate void AppPlayerUpdateInfoResponseHandler(int errorCode, UpdateAppPlayerInfoResult meta);

    public delegate void SocialGetAppInfoHandler(int errorCode, AppPlayerInfo info);

    public delegate void SocialGetFriendListHandler(int errorCode, List<SocialFriend> friends);

    public delegate void RoomCancelMatchOpponentResonseHandler(int errorCode);

    public delegate void SocialAddFriendResponseHanlder(int errorCode, UInt64 playerId);

    /// <summary>
    /// These two delegates share a signature but are distinct types: a method group converts to
    /// either, but an instance of one cannot be assigned to the other without wrapping it.
    /// </summary>
    public delegate void SocialNewFriendNeedDeleterminiedBroadcastHandler(int errorCode, bool isAll, List<SocialStranger> strangers);

    public delegate void SocialNewFriendNeedDeterminedBroadcastHandler(int errorCode, bool isAll, List<SocialStranger> strangers);

    public delegate void SocialAcceptFriendResponseHandler(int errorCode, List<UInt64> fromPlayerIds, bool isFriend);

    public delegate void SocialAcceptFriendBroadcastHandler(int errorCode, UInt64 toPlayerId, bool isFriend);

    public delegate void SocialSearchStrangerListHandler(int errorCode, List<PVPSdk.PVP.SocialStranger> strangers);

    public delegate void SocialSubmitChallengeResponseHandler(int errorCode);

    public delegate void SocialCancelChallengeResponse(int errorCode);

    public delegate void SocialReceivedChallengeBroadcastHandler(int errorCode, SocialChallengeInfo challenge);

    /// <summary>
    /// challengePlayerId is a UInt64 here but a String in the take-up broadcast below, so a handler
    /// that compares the two ids must convert between them.
    /// </summary>
    public delegate void SocialOtherCancelChallengeBroadcastHandler(int errorCode, String key, UInt64 challengePlayerId);

    public delegate void SocialTakeUpChallengeFinishedBroadcastHandler(int errorCode, String key, String challengePlayerId);

    public delegate void SocialTakeUpChallengeResponseHandler(int errorCode, string key, bool isTakeUped);

    public delegate void RoomMatchOpponentFinishedBroadcastHandler(int errorCode);

    public delegate void LeaderboardGetListResponseHandler(int errorCode, PVPSdk.Leaderboards.LeaderboardData data);

    public delegate void LeaderboardSubmitScoreResponseHandler(int errorCode);

    /// <summary>
    /// Internal, unlike most of its neighbours, so lobby callbacks can be named only inside this
    /// assembly; EnterLobbyResponseHandler below is the same.
    /// </summary>
    internal delegate void LobbyGetLobbyListResponHandler(int errorCode, List<PVPSdk.PVP.Lobby> lobbyInfoList);

    public delegate void StartConnectToGameServerEventHandler();

    public delegate void ConnectedToGameServerEventHandler(int errorCode);

    internal delegate void EnterLobbyResponseHandler(int errorCode);

    public delegate void SocketCheckTokenResponseHandler(int errorCode);

    public delegate void LoginOrRegisterResponHandler(int errorCode);

    public delegate void GameServerNetworkErrorEventHandler();

    public delegate void PaymentCheckGooglePlayBillingHandler(int errorCode, bool isValid, string purchaseData);

    /// <summary>
    /// The three connection-quality broadcasts share one signature and identify the affected player
    /// by otherPlayerId.
    /// </summary>
    public delegate void OtherConnectionJitterBroadcastHandler(int errorCode, ulong otherPlayerId);

    public delegate void OtherConnectionLosedBroadcastHandler(int errorCode, ulong otherPlayerId);

    public delegate void OtherConnectingRecoveryBroadcastHandler(int errorCode, ulong otherPlayerId);
}
