// Game server stand-in: everything the server keeps (players, custom data, friends, challenges, rooms,
// leaderboards, approved purchases), in memory for as long as the process runs.
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using PVPProtobuf;

namespace GameServer
{
    internal class PlayerData
    {
        internal ulong id;
        internal string name;
        internal string avatar = "";
        internal string countryCode = "UNKNOWN";
        internal int loginType;
        internal string deviceId = "";
        internal string guestToken = "";
        internal string facebookToken = "";
        // The Facebook user that token stands for (FacebookGraph); "" when it is not known.
        internal string facebookUid = "";
        internal string token;
        internal string infoToken;
        internal int level = 1, score, winTimes, loseTimes;
        internal uint number, customDataNumber;
        internal Dictionary<string, byte[]> customData = new Dictionary<string, byte[]>();
        internal HashSet<ulong> friends = new HashSet<ulong>();
        // Players who asked to become this one's friend and wait for an answer.
        internal List<ulong> requests = new List<ulong>();
        internal Client client;
        internal RoomData room;
    }

    internal class RoomData
    {
        internal string id;
        internal int lobbyId;
        internal List<ulong> members = new List<ulong>();
        internal HashSet<ulong> left = new HashSet<ulong>();
        internal List<ulong> sequence = new List<ulong>();
        internal Dictionary<string, byte[]> customData = new Dictionary<string, byte[]>();
        internal uint customDataNumber;
        internal Dictionary<ulong, Dictionary<string, byte[]>> memberData = new Dictionary<ulong, Dictionary<string, byte[]>>();
        internal Dictionary<ulong, uint> memberDataNumber = new Dictionary<ulong, uint>();
        internal double createdTime;
    }

    internal class Challenge
    {
        internal string key;
        internal int lobbyId;
        internal ulong from, to;
    }

    internal static class World
    {
        // One lock for all state: HTTP requests, socket threads and timers all take it.
        internal static readonly object sync = new object();
        internal static readonly Dictionary<ulong, PlayerData> players = new Dictionary<ulong, PlayerData>();
        internal static readonly Dictionary<string, Challenge> challenges = new Dictionary<string, Challenge>();
        // Leaderboard id -> player id -> score.
        internal static readonly Dictionary<string, Dictionary<ulong, long>> leaderboards = new Dictionary<string, Dictionary<ulong, long>>();
        // Purchases (inapp_purchase_data) that the process which started the server approved.
        internal static readonly HashSet<string> approvedPurchases = new HashSet<string>();
        internal static readonly Random random = new Random();
        private static ulong nextId = 10001;

        internal static double Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        internal static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        internal static PlayerData NewPlayer(int loginType)
        {
            PlayerData p = new PlayerData();
            p.id = nextId++;
            p.name = "Guest" + p.id;
            p.loginType = loginType;
            p.infoToken = NewToken();
            players[p.id] = p;
            return p;
        }

        internal static PlayerData Find(Func<PlayerData, bool> match)
        {
            foreach (PlayerData p in players.Values)
            {
                if (match(p))
                    return p;
            }
            return null;
        }

        internal static PlayerData Get(ulong id)
        {
            PlayerData p;
            players.TryGetValue(id, out p);
            return p;
        }

        internal static byte[] Bytes(object message)
        {
            MemoryStream ms = new MemoryStream();
            if (message != null)
                Serializer.NonGeneric.Serialize(ms, message);
            return ms.ToArray();
        }

        internal static T Parse<T>(byte[] body)
        {
            return Serializer.Deserialize<T>(new MemoryStream(body));
        }

        internal static List<Pair> Pairs(Dictionary<string, byte[]> data)
        {
            List<Pair> pairs = new List<Pair>();
            foreach (var kv in data)
                pairs.Add(new Pair { key = kv.Key, value = kv.Value });
            return pairs;
        }

        internal static void Apply(Dictionary<string, byte[]> data, List<Pair> updated, List<string> deleted)
        {
            foreach (Pair pair in updated)
                data[pair.key] = pair.value ?? new byte[0];
            foreach (string key in deleted)
                data.Remove(key);
        }

        /// <summary>
        /// The player's friends: those made in the game, then its Facebook friends who play here.
        /// </summary>
        internal static List<PlayerData> Friends(PlayerData p)
        {
            List<PlayerData> friends = new List<PlayerData>();
            foreach (ulong id in p.friends)
                friends.Add(Get(id));
            foreach (FacebookGraph.User user in FacebookGraph.FriendsOf(p.facebookUid))
            {
                PlayerData f = Find(x => x.facebookUid == user.id);
                if (f != null && !friends.Contains(f))
                    friends.Add(f);
            }
            return friends;
        }

        internal static AppPlayerInfo Info(PlayerData p)
        {
            AppPlayerInfo info = new AppPlayerInfo
            {
                player_id = p.id, name = p.name, avatar = p.avatar, level = p.level, score = p.score,
                win_times = p.winTimes, lose_times = p.loseTimes, number = p.number,
                custom_data_number = p.customDataNumber, country_code = p.countryCode, app_login_type = (uint)p.loginType,
            };
            info.custom_data.AddRange(Pairs(p.customData));
            return info;
        }

        internal static PlayerMiniInfo MiniInfo(PlayerData p)
        {
            return new PlayerMiniInfo { player_id = p.id, name = p.name, avatar = p.avatar, level = p.level };
        }

        internal static RoomData NewRoom(int lobbyId, params PlayerData[] members)
        {
            RoomData room = new RoomData();
            room.id = NewToken();
            room.lobbyId = lobbyId;
            room.createdTime = Now();
            foreach (PlayerData p in members)
            {
                room.members.Add(p.id);
                room.memberData[p.id] = new Dictionary<string, byte[]>();
                room.memberDataNumber[p.id] = 0;
                p.room = room;
            }
            room.sequence.AddRange(room.members);
            for (int i = room.sequence.Count - 1; i > 0; i--)
            {
                int j = random.Next(i + 1);
                ulong t = room.sequence[i];
                room.sequence[i] = room.sequence[j];
                room.sequence[j] = t;
            }
            return room;
        }

        internal static RoomInfo RoomInfo(RoomData room)
        {
            RoomInfo info = new RoomInfo
            {
                room_id = room.id, name = "room " + room.id, max_fighter_number = 2, max_spectator_number = 0,
                fighter_number = room.members.Count - room.left.Count, spectator_number = 0, is_open = false, is_visible = false,
                custom_data_number = room.customDataNumber, state = 1, round_server_time = room.createdTime, server_time = Now(),
            };
            info.custom_data.AddRange(Pairs(room.customData));
            foreach (ulong id in room.members)
            {
                RoomInfo.MemberInfo m = new RoomInfo.MemberInfo
                {
                    player_id = id, category = 1, custom_data_number = room.memberDataNumber[id],
                    is_leave = room.left.Contains(id) ? 1 : 0, cluster_id = 0,
                };
                m.custom_data.AddRange(Pairs(room.memberData[id]));
                info.member_infos.Add(m);
            }
            info.random_sequence.AddRange(room.sequence);
            return info;
        }

        internal static List<AppPlayerInfo> RoomPlayers(RoomData room)
        {
            List<AppPlayerInfo> infos = new List<AppPlayerInfo>();
            foreach (ulong id in room.members)
                infos.Add(Info(players[id]));
            return infos;
        }

        /// <summary>
        /// Members still in the room other than the given player.
        /// </summary>
        internal static IEnumerable<PlayerData> Others(RoomData room, ulong self)
        {
            foreach (ulong id in room.members)
            {
                if (id != self && !room.left.Contains(id))
                    yield return players[id];
            }
        }
    }
}
