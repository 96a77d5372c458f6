/*
 * Sends friend and challenge requests over the game socket and turns the replies and broadcasts
 * into SDK objects for the matching handler in PVPGlobal.handlerRegister. The Op methods return
 * nothing, so the app learns the outcome only through those handlers. OpGetAppPlayerInfo is the
 * one HTTP call: it goes through Connection.Post and calls back directly. The internal handlers
 * all tolerate a reply without a body and pass the error code with defaults (null, 0, false or an
 * empty list). TakeUpChallengeFinishedBroadcast is the only one that also changes shared state, by
 * replacing PVPGlobal.room. The small classes at the end are read-only copies of protobuf messages
 * that only the SDK can construct.
 */
using System;
using System.Collections.Generic;
using PVPSdk.PVP;
using PVPProtobuf;

namespace PVPSdk
{
    /// <summary>
    /// Friends and friend challenges over the socket; a player's info over HTTP.
    /// </summary>
    public static class Social
    {
        public static void OpGetFriendList()
        {
            // The request type comes from PVPProtobuf_Token, while the reply is read in
            // GetFriendListResponse as the PVPProtobuf message of the same name.
            Connection.Send(new PVPProtobuf_Token.Social_GetFriendList_Request(), "Social_GetFriendList_Response", 0);
        }

        /// <summary>
        /// The pending friend requests come back as Social_NewFriendNeedDeleterminied_Broadcast
        /// with is_all set. The request has no protobuf message: its body is empty.
        /// </summary>
        public static void OpGetFriendNeedDetermined()
        {
            Connection.Send("Social_GetFriendNeedDetermined_Request", null, null, 0);
        }

        /// <summary>
        /// The outcome goes to socialAddFriendResponseHanlder with the code and the target id from
        /// the reply.
        /// </summary>
        public static void OpAddFriend(ulong toPlayerId)
        {
            Social_AddFriend_Request request = new Social_AddFriend_Request();
            request.to_player_id = toPlayerId;
            Connection.Send(request, "Social_AddFriend_Response", 0);
        }

        /// <summary>
        /// isAgreed false refuses the request. AcceptFriendResponse reports the ids involved and
        /// whether a friendship resulted.
        /// </summary>
        public static void OpAcceptFriend(ulong fromPlayerId, bool isAgreed)
        {
            Social_AcceptFriend_Request request = new Social_AcceptFriend_Request();
            request.from_player_id = fromPlayerId;
            request.is_agreed = isAgreed;
            Connection.Send(request, "Social_AcceptFriend_Response", 0);
        }

        /// <summary>
        /// Challenges a friend to a match in a lobby; the reply (Social_SubmitChallenge_Response)
        /// has an empty body.
        /// </summary>
        public static void OpSubmitChallenge(int lobbyId, ulong challengePlayerId)
        {
            // The lobby id travels with the challenge, so the match takes place in that lobby.
            Social_SubmitChallenge_Request request = new Social_SubmitChallenge_Request();
            request.lobby_id = lobbyId;
            request.challenge_player_id = challengePlayerId;
            Connection.Send(request, "Social_SubmitChallenge_Response", 0);
        }

        /// <summary>
        /// key is the one from the SocialChallengeInfo received with the challenge. isTakeUp false
        /// refuses it.
        /// </summary>
        public static void OpTakeUpChallenge(string key, bool isTakeUp)
        {
            Social_TakeUpChallenge_Request request = new Social_TakeUpChallenge_Request();
            request.key = key;
            request.is_takeUped = isTakeUp;
            Connection.Send(request, "Social_TakeUpChallenge_Response", 0);
        }

        public static void OpCancelChallenge(string key)
        {
            Social_CancelChallenge_Request request = new Social_CancelChallenge_Request();
            // Only the key is sent; it names the challenge to withdraw.
            request.key = key;
            Connection.Send(request, "Social_CancelChallenge_Response", 0);
        }

        /// <summary>
        /// The info of the player a friend list or leaderboard entry's access token stands for.
        /// </summary>
        public static void OpGetAppPlayerInfo(string playerInfoAccessToken, float timeout = 5f)
        {
            // This is the HTTP side, so the timeout limits the wait in seconds (default 5), unlike
            // the socket sends above.
            PVPProtobuf_Token.Social_GetAppInfo_Request request = new PVPProtobuf_Token.Social_GetAppInfo_Request();
            request.player_info_access_token = playerInfoAccessToken;
            Connection.Post<PVPProtobuf_Token.Social_GetAppInfo_Request, PVPProtobuf_Token.Social_GetAppInfo_Response>(request, timeout, (code, res) =>
            {
                // info stays null when the request failed or the reply has no player, so the
                // handler gets the code with null. app_player_infos holds a single record, which
                // Fill copies.
                AppPlayerInfo info = null;
                if (res != null && res.app_player_infos != null)
                {
                    info = new AppPlayerInfo();
                    info.Fill(res.app_player_infos);
                }
                PVPGlobal.handlerRegister.socialGetAppPlayerInfoHandler?.Invoke(code, info);
            });
        }

        internal static void GetFriendListResponse(ReceivedProtoEventArgs e)
        {
            Social_GetFriendList_Response res = e.Meta<Social_GetFriendList_Response>().protbufMeta;
            // friends is null only when the reply has no body, and an empty list when the body
            // lists no friends, so a handler can tell the two apart.
            List<SocialFriend> friends = null;
            if (res != null)
            {
                friends = new List<SocialFriend>();
                foreach (var f in res.friends)
                    friends.Add(new SocialFriend(f));
            }
            PVPGlobal.handlerRegister.socialGetFriendListHandler?.Invoke(e.errorCode, friends);
        }

        internal static void AddFriendResponse(ReceivedProtoEventArgs e)
        {
            Social_AddFriend_Response res = e.Meta<Social_AddFriend_Response>().protbufMeta;
            // 0 stands for the target id when the reply has no body.
            PVPGlobal.handlerRegister.socialAddFriendResponseHanlder?.Invoke(e.errorCode, res == null ? 0 : res.to_player_id);
        }

        internal static void NewFriendNeedDeterminedBroadcast(ReceivedProtoEventArgs e)
        {
            Social_NewFriendNeedDeleterminied_Broadcast res = e.Meta<Social_NewFriendNeedDeleterminied_Broadcast>().protbufMeta;
            // Without a body, isAll is false and the list is empty, unlike GetFriendListResponse,
            // which passes null.
            bool isAll = res != null && res.is_all;
            List<SocialStranger> strangers = new List<SocialStranger>();
            if (res != null)
            {
                foreach (var s in res.list)
                    strangers.Add(new SocialStranger(s));
            }
            PVPGlobal.handlerRegister.socialNewFriendNeedDeterminedBroadcastHandler?.Invoke(e.errorCode, isAll, strangers);
        }

        internal static void AcceptFriendResponse(ReceivedProtoEventArgs e)
        {
            Social_AcceptFriend_Response res = e.Meta<Social_AcceptFriend_Response>().protbufMeta;
            // A missing body gives an empty id list and is_friend false, never null.
            List<ulong> fromPlayerIds = res == null ? new List<ulong>() : res.from_player_ids;
            PVPGlobal.handlerRegister.socialAcceptFriendResponseHandler?.Invoke(e.errorCode, fromPlayerIds, res != null && res.is_friend);
        }

        internal static void AcceptFriendBroadcast(ReceivedProtoEventArgs e)
        {
            Social_AcceptFriend_Broadcast res = e.Meta<Social_AcceptFriend_Broadcast>().protbufMeta;
            // Without a body the handler gets 0 and false.
            PVPGlobal.handlerRegister.socialAcceptFriendBroadcastHandler?.Invoke(e.errorCode, res == null ? 0 : res.to_player_id, res != null && res.is_friend);
        }

        internal static void ReceivedChallengeBroadcast(ReceivedProtoEventArgs e)
        {
            Social_ReceivedChallenge_Broadcast res = e.Meta<Social_ReceivedChallenge_Broadcast>().protbufMeta;
            // The challenge info is null without a body. Otherwise its key is what
            // OpTakeUpChallenge and OpCancelChallenge need.
            PVPGlobal.handlerRegister.socialReceivedChallengeBroadcastHandler?.Invoke(e.errorCode, res == null ? null : new SocialChallengeInfo(res));
        }

        /// <summary>
        /// Both players get this: 0 with the room of the match, or 13103 when the challenge was
        /// refused (the key is still sent).
        /// </summary>
        internal static void TakeUpChallengeFinishedBroadcast(ReceivedProtoEventArgs e)
        {
            Social_TakeUpChallengeFinished_Broadcast res = e.Meta<Social_TakeUpChallengeFinished_Broadcast>().protbufMeta;
            // The room is replaced only on success with room info. On 13103 (refused)
            // PVPGlobal.room keeps whatever it held.
            if (e.errorCode == 0 && res != null && res.room_info != null)
                PVPGlobal.room = new Room(res.room_info, res.app_player_infos);
            // The challenger's id is passed to this handler as a string, while
            // OtherCancelChallengeBroadcast passes the same kind of id as a number.
            PVPGlobal.handlerRegister.socialTakeUpChallengeFinishedBroadcastHandler?.Invoke(e.errorCode, res == null ? null : res.key,
                                                                                            res == null ? null : res.challenge_player_id.ToString());
        }

        internal static void OtherCancelChallengeBroadcast(ReceivedProtoEventArgs e)
        {
            Social_OtherCancelChallenge_Broadcast res = e.Meta<Social_OtherCancelChallenge_Broadcast>().protbufMeta;
            // A missing body gives null for the key and 0 for the id.
            PVPGlobal.handlerRegister.socialOtherCancelChallengeBroadcastHandler?.Invoke(e.errorCode, res == null ? null : res.key, res == null ? 0 : res.challenge_player_id);
        }
    }
}

namespace PVPSdk.PVP
{
    /// <summary>
    /// A friend list entry. playerInfoAccessToken is what OpGetAppPlayerInfo takes to fetch that
    /// friend's full info.
    /// </summary>
    public class SocialFriend
    {
        public ulong playerId { get; private set; }
        public string facebookUid { get; private set; }
        public string name { get; private set; }
        public string avatar { get; private set; }
        public string playerInfoAccessToken { get; private set; }

        /// <summary>
        /// Internal, so entries come only from GetFriendListResponse copying the protobuf fields.
        /// </summary>
        internal SocialFriend(PVPProtobuf.Social_Friend f)
        {
            playerId = f.player_id;
            facebookUid = f.facebook_uid;
            name = f.name;
            avatar = f.avatar;
            playerInfoAccessToken = f.player_info_access_token;
        }
    }

    /// <summary>
    /// A player who asked to become a friend.
    /// </summary>
    public class SocialStranger
    {
        public ulong playerId { get; private set; }
        public string name { get; private set; }

        /// <summary>
        /// Built by NewFriendNeedDeterminedBroadcast, one per pending request. playerId is what
        /// OpAcceptFriend expects as fromPlayerId.
        /// </summary>
        internal SocialStranger(PVPProtobuf.Social_Stranger s)
        {
            playerId = s.player_id;
            name = s.name;
        }
    }

    /// <summary>
    /// A friend's challenge; key names it in OpTakeUpChallenge and OpCancelChallenge.
    /// </summary>
    public class SocialChallengeInfo
    {
        public string key { get; private set; }
        public string challengeName { get; private set; }

        /// <summary>
        /// Copies from the broadcast message itself, as there is no separate challenge message.
        /// </summary>
        internal SocialChallengeInfo(PVPProtobuf.Social_ReceivedChallenge_Broadcast c)
        {
            key = c.key;
            challengeName = c.challenge_name;
        }
    }
}
