using System;
using System.Collections.Generic;
using PVPSdk.PVP;
using PVPProtobuf;

namespace PVPSdk
{
    /// <summary>
    /// The room the local player is in (PVPGlobal.room, null when in none). Messages sent here
    /// reach the other members through the server.
    /// </summary>
    public class Room
    {
        public class MemberInfo
        {
        }

        // The members' player ids in the order the server drew; the first one begins.
        public List<ulong> randomSequence { get; private set; }
        public Dictionary<string, byte[]> customData { get; private set; }
        // The members' player infos as the server sent them when the room was made.
        public List<AppPlayerInfo> appPlayerInfos { get; private set; }

        internal Room(RoomInfo info, List<PVPProtobuf.AppPlayerInfo> players)
        {
            randomSequence = new List<ulong>(info.random_sequence);
            customData = AppPlayerInfo.ToDictionary(info.custom_data);
            appPlayerInfos = new List<AppPlayerInfo>();
            if (players != null)
            {
                foreach (var p in players)
                {
                    AppPlayerInfo a = new AppPlayerInfo();
                    a.Fill(p);
                    appPlayerInfos.Add(a);
                }
            }
        }

        /// <summary>
        /// leaveRoomResponseHandler tells the outcome; PVPGlobal.room is null after a success.
        /// </summary>
        public void OpLeaveRoom(float timeout)
        {
            Connection.Send(new Room_LeaveRoom_Request(), "Room_LeaveRoom_Response", timeout);
        }

        /// <summary>
        /// Sends a message to the other members (Room_NewMessage_Broadcast on their side).
        /// </summary>
        public void OpSendMessage(int customCommandId, byte[] message, int targetType = 0, float timeout = 0f)
        {
            Room_NewMessage_Request request = new Room_NewMessage_Request();
            request.custom_command_id = customCommandId;
            request.message = message;
            request.target_type = targetType;
            Connection.Send(request, "Room_NewMessage_Response", timeout);
        }

        internal static void LeaveRoomResponse(ReceivedProtoEventArgs e)
        {
            if (e.errorCode == 0)
                PVPGlobal.room = null;
            PVPGlobal.handlerRegister.leaveRoomResponseHandler?.Invoke(e.errorCode);
        }

        internal static void OtherMemberLeaveRoomBroadcast(ReceivedProtoEventArgs e)
        {
            Room_OtherMemberLeaveRoom_Broadcast res = e.Meta<Room_OtherMemberLeaveRoom_Broadcast>().protbufMeta;
            PVPGlobal.handlerRegister.otherMemberLeaveRoomBroadcastHandler?.Invoke(e.errorCode, res == null ? 0 : res.member_player_id);
        }

        internal static void NewMessageBroadcast(ReceivedProtoEventArgs e)
        {
            Room_NewMessage_Broadcast res = e.Meta<Room_NewMessage_Broadcast>().protbufMeta;
            RoomNewMessage m = res == null ? null : new RoomNewMessage(res.custom_command_id, res.message);
            PVPGlobal.handlerRegister.roomNewMessageBroadcastHandler?.Invoke(e.errorCode, m);
        }
    }

    /// <summary>
    /// Matching in a lobby. PVPGlobal.lobby is set while a match request is open.
    /// </summary>
    public class Lobby
    {
        /// <summary>
        /// Asks for an opponent whose standard (score) lies in [rangeDown, rangeUp] (-1: any),
        /// waiting up to waitForMatch seconds. roomMatchOpponentResponseHandler answers at once;
        /// roomMatchOpponentFinishedBroadcastHandler follows with 0 and PVPGlobal.room set, or with
        /// 203 when nobody came.
        /// </summary>
        public static void OpMatchOpponentWithLobbyId(int lobbyId, int standard, int rangeDown, int rangeUp, int waitForMatch, int clusterId, int versionId)
        {
            PVPGlobal.lobby = new Lobby();
            Lobby_MatchOpponent_Request request = new Lobby_MatchOpponent_Request();
            request.lobby_id = lobbyId;
            request.standard = standard;
            request.rangeDown = rangeDown;
            request.rangeUp = rangeUp;
            request.wait_for_match = waitForMatch;
            request.cluster_id = clusterId;
            request.version_id = versionId;
            Connection.Send(request, "Lobby_MatchOpponent_Response", 0);
        }

        /// <summary>
        /// Lobby_CancelMatchOpponent has no protobuf message: the request and reply are empty.
        /// </summary>
        public void OpCancelMatchOpnnent(float timeout)
        {
            Connection.Send("Lobby_CancelMatchOpponent_Request", null, "Lobby_CancelMatchOpponent_Response", timeout);
        }

        internal static void MatchOpponentResponse(ReceivedProtoEventArgs e)
        {
            Lobby_MatchOpponent_Response res = e.Meta<Lobby_MatchOpponent_Response>().protbufMeta;
            if (res != null && e.errorCode == 0 && res.room_info != null)
                PVPGlobal.room = new Room(res.room_info, res.app_player_infos);
            PVPGlobal.handlerRegister.roomMatchOpponentResponseHandler?.Invoke(e.errorCode, res != null && res.is_match_finished, new List<PlayerMiniInfo>());
        }

        internal static void MatchOpponentFinishedBroadcast(ReceivedProtoEventArgs e)
        {
            Lobby_MatchOpponentFinished_Broadcast res = e.Meta<Lobby_MatchOpponentFinished_Broadcast>().protbufMeta;
            if (e.errorCode == 0 && res != null && res.room_info != null)
                PVPGlobal.room = new Room(res.room_info, res.app_player_infos);
            PVPGlobal.lobby = null;
            PVPGlobal.handlerRegister.roomMatchOpponentFinishedBroadcastHandler?.Invoke(e.errorCode);
        }
    }
}

namespace PVPSdk.PVP
{
    public class RoomNewMessage
    {
        public int customCommandId { get; private set; }
        public byte[] message { get; private set; }

        internal RoomNewMessage(int customCommandId, byte[] message)
        {
            this.customCommandId = customCommandId;
            this.message = message;
        }
    }

    /// <summary>
    /// One entry of the server's lobby list (LobbyInfo).
    /// </summary>
    internal class Lobby
    {
    }
}
