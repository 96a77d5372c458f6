/*
 * Holds the SDK's shared state (the logged-in player, the local app player, the room and the
 * lobby) and the register of game callbacks, and routes every received message to the code that
 * handles it. Init resets that state, throws away the connection's queued work and sets
 * Connection's received and networkError hooks before starting the updater. Incoming messages are
 * dispatched by protobuf class name. Most go to a type's static handler, which updates the shared
 * state and then calls the matching register field; a few are answered here directly.
 */
using System;
using PVPSdk.PVP;
using PVPSdk.PVP.Handler;
using PVPProtobuf;

namespace PVPSdk
{
    /// <summary>
    /// Entry point of the SDK. Init once; then log in with Player, connect with
    /// player.OpConnectGameServer and listen on handlerRegister. Handlers fire on the main thread.
    /// </summary>
    public static class PVPGlobal
    {
        /// <summary>
        /// One register serves the whole app; Init leaves it alone, so callbacks added before Init
        /// stay attached.
        /// </summary>
        public static HandlerRegister handlerRegister = new HandlerRegister();
        public static Player player { get; internal set; }
        public static LocalAppPlayer localAppPlayer { get; internal set; }
        /// <summary>
        /// room is what isInRoom reads, and what the game's online check tests.
        /// </summary>
        public static Room room { get; internal set; }
        public static Lobby lobby { get; internal set; }
        // server_time of the last successful login, in Unix seconds.
        public static double lastLoginSuccessTime { get; internal set; }

        /// <summary>
        /// Init overwrites this on every call.
        /// </summary>
        internal static string appKey;

        public static bool isInRoom
        {
            get { return room != null; }
        }

        public static bool connectedToGameServer
        {
            // The connection counts only from the CheckTokened state on.
            get { return Connection.state == SocketClientState.CheckTokened; }
        }

        /// <summary>
        /// Starts the SDK afresh: any connection is closed and no one is logged in.
        /// </summary>
        public static void Init(string appKey)
        {
            Connection.Close();
            // What the closed connection still had to hand on belongs to the session before this one.
            Action dropped;
            // Each dequeued action is thrown away without being run.
            while (Connection.TryDequeue(out dropped)) { }
            // The session objects are dropped, so a new login must fill them again.
            player = null;
            localAppPlayer = null;
            room = null;
            lobby = null;
            PVPGlobal.appKey = appKey;
            // The hooks are assigned, not added, so repeated Init calls replace them instead of
            // stacking them.
            Connection.received = received;
            // A network error is passed on with no arguments.
            Connection.networkError = () => handlerRegister.gameServerNetworkErrorEventHandler?.Invoke();
            PVPUpdater.Create();
        }

        // Every message from the socket (and every made-up error reply) by its protobuf class name.
        private static void received(ReceivedProtoEventArgs e)
        {
            HandlerRegister h = handlerRegister;
            // Names that are not listed are ignored.
            switch (e.name)
            {
                case "Socket_CheckToken_Response": Player.CheckTokenResponse(e); break;
                case "AppPlayer_UpdateCustomData_Response": LocalAppPlayer.UpdateCustomDataResponse(e); break;
                case "AppPlayer_UpdateInfo_Response": LocalAppPlayer.UpdateInfoResponse(e); break;
                case "Lobby_MatchOpponent_Response": Lobby.MatchOpponentResponse(e); break;
                case "Lobby_MatchOpponentFinished_Broadcast": Lobby.MatchOpponentFinishedBroadcast(e); break;
                // Cancelling the match search drops the lobby before the handler runs, whatever
                // the error code.
                case "Lobby_CancelMatchOpponent_Response":
                    lobby = null;
                    h.roomCancelMatchOpponentResonseHandler?.Invoke(e.errorCode);
                    break;
                case "Room_LeaveRoom_Response": Room.LeaveRoomResponse(e); break;
                case "Room_OtherMemberLeaveRoom_Broadcast": Room.OtherMemberLeaveRoomBroadcast(e); break;
                case "Room_NewMessage_Broadcast": Room.NewMessageBroadcast(e); break;
                case "Social_GetFriendList_Response": Social.GetFriendListResponse(e); break;
                case "Social_AddFriend_Response": Social.AddFriendResponse(e); break;
                case "Social_NewFriendNeedDeleterminied_Broadcast": Social.NewFriendNeedDeterminedBroadcast(e); break;
                case "Social_AcceptFriend_Response": Social.AcceptFriendResponse(e); break;
                case "Social_AcceptFriend_Broadcast": Social.AcceptFriendBroadcast(e); break;
                // This reply and the submit-score reply carry only an error code, so their
                // handlers are called directly.
                case "Social_SubmitChallenge_Response": h.socialSubmitChallengeResponseHandler?.Invoke(e.errorCode); break;
                case "Social_ReceivedChallenge_Broadcast": Social.ReceivedChallengeBroadcast(e); break;
                case "Social_TakeUpChallengeFinished_Broadcast": Social.TakeUpChallengeFinishedBroadcast(e); break;
                case "Social_OtherCancelChallenge_Broadcast": Social.OtherCancelChallengeBroadcast(e); break;
                case "Leaderboard_SubmitScore_Response": h.leaderboardSubmitScoreResponseHandler?.Invoke(e.errorCode); break;
                case "Connection_OtherConnectionLosed_Broadcast":
                    // A missing body yields player id 0.
                    h.otherConnectionLosedBroadcastHandler?.Invoke(e.errorCode, e.Meta<Connection_OtherConnectionLosed_Broadcast>().protbufMeta?.player_id ?? 0);
                    break;
                case "Connection_OtherConnectingRecovery_Broadcast":
                    h.otherConnectingRecoveryBroadcastHandler?.Invoke(e.errorCode, e.Meta<Connection_OtherConnectingRecovery_Broadcast>().protbufMeta?.player_id ?? 0);
                    break;
            }
        }
    }
}

namespace PVPSdk.PVP.Handler
{
    /// <summary>
    /// The game adds and removes its callbacks here.
    /// </summary>
    public class HandlerRegister
    {
        /// <summary>
        /// Each field is a delegate the game may add to or leave null; calls go through ?.Invoke,
        /// so a missing listener is simply skipped.
        /// </summary>
        public LoginOrRegisterResponHandler loginOrRegisterResponseHandler;
        public ConnectedToGameServerEventHandler connectedToGameServerEventHandler;
        public GameServerNetworkErrorEventHandler gameServerNetworkErrorEventHandler;
        public OtherConnectionLosedBroadcastHandler otherConnectionLosedBroadcastHandler;
        public OtherConnectingRecoveryBroadcastHandler otherConnectingRecoveryBroadcastHandler;

        public AppPlayerUpdateCustomDataResponseHandler appPlayerUpdateCustomDataResponseHandler;
        public AppPlayerUpdateInfoResponseHandler appPlayerUpdateInfoResponseHandler;

        public RoomMatchOpponentResponseHandler roomMatchOpponentResponseHandler;
        public RoomMatchOpponentFinishedBroadcastHandler roomMatchOpponentFinishedBroadcastHandler;
        public RoomCancelMatchOpponentResonseHandler roomCancelMatchOpponentResonseHandler;
        public OtherMemberLeaveRoomBroadcastHandler otherMemberLeaveRoomBroadcastHandler;
        public LeaveRoomResponseHandler leaveRoomResponseHandler;
        public RoomNewMessageBroadcastHandler roomNewMessageBroadcastHandler;

        public SocialGetAppInfoHandler socialGetAppPlayerInfoHandler;
        public SocialGetFriendListHandler socialGetFriendListHandler;
        public SocialAddFriendResponseHanlder socialAddFriendResponseHanlder;
        public SocialNewFriendNeedDeterminedBroadcastHandler socialNewFriendNeedDeterminedBroadcastHandler;
        public SocialAcceptFriendResponseHandler socialAcceptFriendResponseHandler;
        public SocialAcceptFriendBroadcastHandler socialAcceptFriendBroadcastHandler;
        public SocialSubmitChallengeResponseHandler socialSubmitChallengeResponseHandler;
        public SocialReceivedChallengeBroadcastHandler socialReceivedChallengeBroadcastHandler;
        public SocialTakeUpChallengeFinishedBroadcastHandler socialTakeUpChallengeFinishedBroadcastHandler;
        public SocialOtherCancelChallengeBroadcastHandler socialOtherCancelChallengeBroadcastHandler;

        public LeaderboardGetListResponseHandler leaderboardGetListResponseHandler;
        public LeaderboardSubmitScoreResponseHandler leaderboardSubmitScoreResponseHandler;
    }
}
