// Game server stand-in: the game server's socket. Each message is a SocketFrame named after its protobuf
// class; X_Y_Request is answered with X_Y_Response, and other players get X_Y_Broadcast.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PVPProtobuf;
using PVPSdk;

namespace GameServer
{
    internal class Client
    {
        internal PlayerData player;
        private readonly TcpClient tcp;
        private readonly NetworkStream stream;
        private readonly object writeLock = new object();

        internal Client(TcpClient tcp)
        {
            this.tcp = tcp;
            stream = tcp.GetStream();
        }

        internal void Send(string name, object message, int errorCode = 0)
        {
            byte[] body = World.Bytes(message);
            lock (writeLock)
            {
                try
                {
                    new SocketFrame(name, body, errorCode).Write(stream);
                }
                catch (Exception)
                {
                    tcp.Close();
                }
            }
        }

        internal void Close()
        {
            tcp.Close();
        }

        internal SocketFrame Read()
        {
            return SocketFrame.Read(stream);
        }
    }

    internal class SocketServer
    {
        // Error codes the game reads: no opponent came in time (BattleMatchingService), a refused
        // challenge (FriendBattleRequest).
        internal const int NO_OPPONENT = 203;
        internal const int CHALLENGE_REFUSED = 13103;
        // Anything else that fails here: unknown token, player, key or message.
        internal const int FAILED = 1;

        private class Waiter
        {
            internal PlayerData player;
            internal int lobbyId;
            internal Timer timer;
        }

        private readonly TcpListener listener;
        private readonly List<Waiter> waiters = new List<Waiter>();

        internal int port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        internal SocketServer(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(accept) { IsBackground = true }.Start();
        }

        private void accept()
        {
            while (true)
            {
                TcpClient tcp = listener.AcceptTcpClient();
                tcp.NoDelay = true;
                new Thread(() => run(new Client(tcp))) { IsBackground = true }.Start();
            }
        }

        private void run(Client client)
        {
            try
            {
                SocketFrame frame;
                while ((frame = client.Read()) != null)
                {
                    lock (World.sync)
                        handle(client, frame.name, frame.body);
                }
            }
            catch (System.IO.IOException)
            {
                // The connection ended or was replaced.
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("socket: " + e);
            }
            client.Close();
            lock (World.sync)
            {
                PlayerData p = client.player;
                if (p != null && p.client == client)
                {
                    p.client = null;
                    stopWaiting(p);
                    // The player stays in its room; the other member hears that its connection dropped.
                    if (p.room != null)
                        foreach (PlayerData other in World.Others(p.room, p.id))
                            send(other, "Connection_OtherConnectionLosed_Broadcast", new Connection_OtherConnectionLosed_Broadcast { player_id = p.id });
                }
            }
        }

        private void handle(Client client, string name, byte[] body)
        {
            if (name == "Socket_CheckToken_Request")
            {
                checkToken(client, World.Parse<Socket_CheckToken_Request>(body));
                return;
            }
            PlayerData p = client.player;
            string reply = name.EndsWith("_Request") ? name.Substring(0, name.Length - "_Request".Length) + "_Response" : null;
            if (p == null)
            {
                if (reply != null)
                    client.Send(reply, null, FAILED);
                return;
            }
            switch (name)
            {
                case "AppPlayer_UpdateInfo_Request": updateInfo(p, World.Parse<AppPlayer_UpdateInfo_Request>(body)); break;
                case "AppPlayer_UpdateCustomData_Request": updateCustomData(p, World.Parse<AppPlayer_UpdateCustomData_Request>(body)); break;
                case "Lobby_MatchOpponent_Request": matchOpponent(p, World.Parse<Lobby_MatchOpponent_Request>(body)); break;
                case "Lobby_CancelMatchOpponent_Request":
                    stopWaiting(p);
                    client.Send(reply, null);
                    break;
                case "Room_LeaveRoom_Request": leaveRoom(p); break;
                case "Room_NewMessage_Request": newMessage(p, World.Parse<Room_NewMessage_Request>(body)); break;
                case "Social_GetFriendList_Request": friendList(p); break;
                case "Social_GetFriendNeedDetermined_Request": pendingFriends(p, true, p.requests); break;
                case "Social_AddFriend_Request": addFriend(p, World.Parse<Social_AddFriend_Request>(body)); break;
                case "Social_AcceptFriend_Request": acceptFriend(p, World.Parse<Social_AcceptFriend_Request>(body)); break;
                case "Social_SubmitChallenge_Request": submitChallenge(p, World.Parse<Social_SubmitChallenge_Request>(body)); break;
                case "Social_TakeUpChallenge_Request": takeUpChallenge(p, World.Parse<Social_TakeUpChallenge_Request>(body)); break;
                case "Social_CancelChallenge_Request": cancelChallenge(p, World.Parse<Social_CancelChallenge_Request>(body)); break;
                case "Leaderboard_SubmitScore_Request": submitScore(p, World.Parse<Leaderboard_SubmitScore_Request>(body)); break;
                default:
                    Console.Error.WriteLine("socket: unknown message " + name);
                    if (reply != null)
                        client.Send(reply, null, FAILED);
                    break;
            }
        }

        private static void send(PlayerData p, string name, object message, int errorCode = 0)
        {
            if (p.client != null)
                p.client.Send(name, message, errorCode);
        }

        private void checkToken(Client client, Socket_CheckToken_Request req)
        {
            PlayerData p = World.Find(x => x.token == req.token);
            if (p == null)
            {
                client.Send("Socket_CheckToken_Response", null, FAILED);
                return;
            }
            // A new connection of the same player replaces the old one.
            if (p.client != null && p.client != client)
                p.client.Close();
            // The other member of its room hears that a dropped player is back.
            if (p.client == null && p.room != null)
                foreach (PlayerData other in World.Others(p.room, p.id))
                    send(other, "Connection_OtherConnectingRecovery_Broadcast", new Connection_OtherConnectingRecovery_Broadcast { player_id = p.id });
            p.client = client;
            client.player = p;
            Socket_CheckToken_Response res = new Socket_CheckToken_Response();
            res.player_info = World.Info(p);
            if (p.room != null)
            {
                res.room_info = World.RoomInfo(p.room);
                res.app_player_infos.AddRange(World.RoomPlayers(p.room));
            }
            res.is_matching = waiters.Exists(w => w.player == p);
            client.Send("Socket_CheckToken_Response", res);
        }

        private static void updateInfo(PlayerData p, AppPlayer_UpdateInfo_Request req)
        {
            // -1 leaves a number as it is.
            if (req.level != -1) p.level = req.level;
            if (req.score != -1) p.score = req.score;
            if (req.win_times != -1) p.winTimes = req.win_times;
            if (req.lose_times != -1) p.loseTimes = req.lose_times;
            p.number++;
            if (req.being_updated_data.Count > 0 || req.being_deleted_data.Count > 0)
                p.customDataNumber++;
            World.Apply(p.customData, req.being_updated_data, req.being_deleted_data);
            AppPlayer_UpdateInfo_Response res = new AppPlayer_UpdateInfo_Response
            {
                command_id = req.command_id, level = p.level, score = p.score, win_times = p.winTimes,
                lose_times = p.loseTimes, number = p.number, custom_data_number = p.customDataNumber,
            };
            res.updated_data.AddRange(req.being_updated_data);
            res.deleted_data.AddRange(req.being_deleted_data);
            send(p, "AppPlayer_UpdateInfo_Response", res);
        }

        private static void updateCustomData(PlayerData p, AppPlayer_UpdateCustomData_Request req)
        {
            World.Apply(p.customData, req.being_updated_data, req.being_deleted_data);
            p.customDataNumber++;
            AppPlayer_UpdateCustomData_Response res = new AppPlayer_UpdateCustomData_Response
            {
                command_id = req.command_id, custom_data_number = p.customDataNumber,
            };
            res.updated_data.AddRange(req.being_updated_data);
            res.deleted_data.AddRange(req.being_deleted_data);
            send(p, "AppPlayer_UpdateCustomData_Response", res);
        }

        private void stopWaiting(PlayerData p)
        {
            foreach (Waiter w in waiters.FindAll(x => x.player == p))
            {
                w.timer.Dispose();
                waiters.Remove(w);
            }
        }

        private void matchOpponent(PlayerData p, Lobby_MatchOpponent_Request req)
        {
            stopWaiting(p);
            send(p, "Lobby_MatchOpponent_Response", new Lobby_MatchOpponent_Response { is_match_finished = false, lobby_id = req.lobby_id });
            Waiter other = waiters.Find(w => w.lobbyId == req.lobby_id);
            if (other != null)
            {
                waiters.Remove(other);
                other.timer.Dispose();
                RoomData room = World.NewRoom(req.lobby_id, other.player, p);
                Lobby_MatchOpponentFinished_Broadcast b = new Lobby_MatchOpponentFinished_Broadcast { room_info = World.RoomInfo(room) };
                b.app_player_infos.AddRange(World.RoomPlayers(room));
                send(other.player, "Lobby_MatchOpponentFinished_Broadcast", b);
                send(p, "Lobby_MatchOpponentFinished_Broadcast", b);
                return;
            }
            Waiter waiter = new Waiter { player = p, lobbyId = req.lobby_id };
            waiter.timer = new Timer(_ =>
            {
                lock (World.sync)
                {
                    if (waiters.Remove(waiter))
                        send(p, "Lobby_MatchOpponentFinished_Broadcast", null, NO_OPPONENT);
                }
            }, null, TimeSpan.FromSeconds(Math.Max(req.wait_for_match, 1)), Timeout.InfiniteTimeSpan);
            waiters.Add(waiter);
        }

        private static void leaveRoom(PlayerData p)
        {
            RoomData room = p.room;
            if (room == null)
            {
                send(p, "Room_LeaveRoom_Response", null, FAILED);
                return;
            }
            p.room = null;
            room.left.Add(p.id);
            foreach (PlayerData other in World.Others(room, p.id))
                send(other, "Room_OtherMemberLeaveRoom_Broadcast", new Room_OtherMemberLeaveRoom_Broadcast { member_player_id = p.id });
            send(p, "Room_LeaveRoom_Response", new Room_LeaveRoom_Response { lobby_id = room.lobbyId, room_id = room.id });
        }

        private static void newMessage(PlayerData p, Room_NewMessage_Request req)
        {
            if (p.room == null)
            {
                send(p, "Room_NewMessage_Response", null, FAILED);
                return;
            }
            send(p, "Room_NewMessage_Response", new Room_NewMessage_Response { custom_command_id = req.custom_command_id });
            Room_NewMessage_Broadcast b = new Room_NewMessage_Broadcast { from_player_id = p.id, custom_command_id = req.custom_command_id, message = req.message };
            foreach (PlayerData other in World.Others(p.room, p.id))
                send(other, "Room_NewMessage_Broadcast", b);
        }

        /// <summary>
        /// The game's friends (source 1, internal), then the Facebook friends who play (3, facebook); the
        /// Facebook friends who don't are the invitable ones.
        /// </summary>
        private static void friendList(PlayerData p)
        {
            Social_GetFriendList_Response res = new Social_GetFriendList_Response();
            foreach (PlayerData f in World.Friends(p))
            {
                res.friends.Add(new Social_Friend
                {
                    player_id = f.id, facebook_uid = f.facebookUid, name = f.name, avatar = f.avatar, country_code = f.countryCode,
                    source_from = p.friends.Contains(f.id) ? 1 : 3, is_installed = true, player_info_access_token = f.infoToken,
                });
            }
            foreach (FacebookGraph.User user in FacebookGraph.FriendsOf(p.facebookUid))
            {
                if (World.Find(x => x.facebookUid == user.id) == null)
                    res.facebook_invitable_friends.Add(new Social_Facebook_Invitable_Friend { facebook_uid = user.id, name = user.name });
            }
            send(p, "Social_GetFriendList_Response", res);
        }

        private static void pendingFriends(PlayerData p, bool isAll, IEnumerable<ulong> from)
        {
            Social_NewFriendNeedDeleterminied_Broadcast b = new Social_NewFriendNeedDeleterminied_Broadcast { is_all = isAll };
            foreach (ulong id in from)
            {
                PlayerData s = World.Get(id);
                b.list.Add(new Social_Stranger { player_id = s.id, name = s.name, avatar = s.avatar });
            }
            send(p, "Social_NewFriendNeedDeleterminied_Broadcast", b);
        }

        private static void addFriend(PlayerData p, Social_AddFriend_Request req)
        {
            PlayerData to = World.Get(req.to_player_id);
            if (to == null || to == p)
            {
                send(p, "Social_AddFriend_Response", new Social_AddFriend_Response { to_player_id = req.to_player_id }, FAILED);
                return;
            }
            send(p, "Social_AddFriend_Response", new Social_AddFriend_Response { to_player_id = to.id });
            if (!to.friends.Contains(p.id) && !to.requests.Contains(p.id))
            {
                to.requests.Add(p.id);
                pendingFriends(to, false, new[] { p.id });
            }
        }

        private static void acceptFriend(PlayerData p, Social_AcceptFriend_Request req)
        {
            PlayerData from = World.Get(req.from_player_id);
            if (from == null || !p.requests.Remove(from.id))
            {
                send(p, "Social_AcceptFriend_Response", null, FAILED);
                return;
            }
            if (req.is_agreed)
            {
                p.friends.Add(from.id);
                from.friends.Add(p.id);
            }
            Social_AcceptFriend_Response res = new Social_AcceptFriend_Response { is_friend = req.is_agreed };
            res.from_player_ids.Add(from.id);
            send(p, "Social_AcceptFriend_Response", res);
            send(from, "Social_AcceptFriend_Broadcast", new Social_AcceptFriend_Broadcast { to_player_id = p.id, is_friend = req.is_agreed });
        }

        private static void submitChallenge(PlayerData p, Social_SubmitChallenge_Request req)
        {
            PlayerData to = World.Get(req.challenge_player_id);
            if (to == null || to.client == null)
            {
                send(p, "Social_SubmitChallenge_Response", null, FAILED);
                return;
            }
            Challenge c = new Challenge { key = World.NewToken(), lobbyId = req.lobby_id, from = p.id, to = to.id };
            World.challenges[c.key] = c;
            send(p, "Social_SubmitChallenge_Response", null);
            send(to, "Social_ReceivedChallenge_Broadcast", new Social_ReceivedChallenge_Broadcast
            {
                key = c.key, lobby_id = c.lobbyId, challenge_player_id = p.id, challenge_name = p.name, challenge_avatar = p.avatar,
            });
        }

        private static void takeUpChallenge(PlayerData p, Social_TakeUpChallenge_Request req)
        {
            Challenge c;
            if (!World.challenges.TryGetValue(req.key, out c) || c.to != p.id)
            {
                send(p, "Social_TakeUpChallenge_Response", new Social_TakeUpChallenge_Response { key = req.key, is_takeUped = req.is_takeUped }, FAILED);
                return;
            }
            World.challenges.Remove(c.key);
            send(p, "Social_TakeUpChallenge_Response", new Social_TakeUpChallenge_Response { key = c.key, is_takeUped = req.is_takeUped });
            PlayerData from = World.Get(c.from);
            RoomData room = req.is_takeUped ? World.NewRoom(c.lobbyId, from, p) : null;
            // Both players hear the outcome: 0 with the room of their match, or 13103 when refused.
            foreach (PlayerData target in new[] { from, p })
            {
                Social_TakeUpChallengeFinished_Broadcast b = new Social_TakeUpChallengeFinished_Broadcast
                {
                    key = c.key, challenge_player_id = target == from ? p.id : from.id, lobby_id = c.lobbyId,
                };
                if (room != null)
                {
                    b.room_info = World.RoomInfo(room);
                    b.app_player_infos.AddRange(World.RoomPlayers(room));
                }
                send(target, "Social_TakeUpChallengeFinished_Broadcast", b, room != null ? 0 : CHALLENGE_REFUSED);
            }
        }

        private static void cancelChallenge(PlayerData p, Social_CancelChallenge_Request req)
        {
            Challenge c;
            if (!World.challenges.TryGetValue(req.key, out c) || (c.from != p.id && c.to != p.id))
            {
                send(p, "Social_CancelChallenge_Response", null, FAILED);
                return;
            }
            World.challenges.Remove(c.key);
            send(p, "Social_CancelChallenge_Response", null);
            PlayerData other = World.Get(c.from == p.id ? c.to : c.from);
            send(other, "Social_OtherCancelChallenge_Broadcast", new Social_OtherCancelChallenge_Broadcast { key = c.key, challenge_player_id = p.id });
        }

        private static void submitScore(PlayerData p, Leaderboard_SubmitScore_Request req)
        {
            Dictionary<ulong, long> board;
            if (!World.leaderboards.TryGetValue(req.id, out board))
                World.leaderboards[req.id] = board = new Dictionary<ulong, long>();
            long old;
            board.TryGetValue(p.id, out old);
            // Type 1 (TotalScore) sets the score, type 2 (AddScore) adds to it.
            board[p.id] = req.type == 2 ? old + req.score : req.score;
            send(p, "Leaderboard_SubmitScore_Response", null);
        }
    }
}
