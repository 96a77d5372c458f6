// Game server stand-in: the HTTP side. The SDK's routes are "<Obj>/<Method>" from the PVPProtobuf_Token
// request type names (HttpProtocol); a reply is the 4-byte little-endian error code, then the protobuf
// body. A logged-in player's requests carry its login token in the "Token" header. The hotfix endpoints
// (/asset/...) serve the update zips of a folder.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using PVPProtobuf_Token;

namespace GameServer
{
    internal class HttpServer
    {
        internal readonly int port;
        private readonly int socketPort;
        private readonly string hotfixDir;
        private readonly HttpListener listener = new HttpListener();

        internal HttpServer(int port, int socketPort, string hotfixDir)
        {
            this.port = port;
            this.socketPort = socketPort;
            this.hotfixDir = hotfixDir;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(accept) { IsBackground = true }.Start();
        }

        private void accept()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => handle(context));
            }
        }

        private void handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.Trim('/');
                if (path.StartsWith("asset/"))
                {
                    asset(context, path.Substring("asset/".Length));
                    return;
                }
                MemoryStream body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                int code = 0;
                object reply;
                string token = context.Request.Headers["Token"];
                lock (World.sync)
                    reply = route(path, body.ToArray(), token == null ? null : World.Find(x => x.token == token), ref code);
                byte[] bytes = World.Bytes(reply);
                byte[] all = new byte[4 + bytes.Length];
                BinaryPrimitives.WriteInt32LittleEndian(all, code);
                bytes.CopyTo(all, 4);
                write(response, 200, all);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("http: " + e.Message);
                response.StatusCode = 500;
                response.Close();
            }
        }

        private static void write(HttpListenerResponse response, int status, byte[] bytes, string contentType = "application/octet-stream")
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private object route(string path, byte[] body, PlayerData asker, ref int code)
        {
            switch (path)
            {
                case "User/LoginOrRegister": return login(World.Parse<User_LoginOrRegister_Request>(body), ref code);
                case "User/AutoLogin": return autoLogin(World.Parse<User_AutoLogin_Request>(body), ref code);
                case "Leaderboard/GetList": return leaderboard(World.Parse<Leaderboard_GetList_Request>(body), asker, ref code);
                case "Social/GetAppInfo":
                    string infoToken = World.Parse<Social_GetAppInfo_Request>(body).player_info_access_token;
                    PlayerData p = World.Find(x => x.infoToken == infoToken);
                    if (p == null)
                    {
                        code = SocketServer.FAILED;
                        return null;
                    }
                    return new Social_GetAppInfo_Response { app_player_infos = tokenInfo(p) };
                case "Payment/CheckGooglePlayBilling":
                    // Unpaid unless the process that started this server approved the purchase (Program).
                    Payment_CheckGooglePlayBilling_Request pay = World.Parse<Payment_CheckGooglePlayBilling_Request>(body);
                    return new Payment_CheckGooglePlayBilling_Response
                    {
                        inapp_purchase_data = pay.inapp_purchase_data,
                        is_verified = World.approvedPurchases.Contains(pay.inapp_purchase_data ?? "") ? 1u : 0u,
                    };
                default:
                    Console.Error.WriteLine("http: unknown route " + path);
                    code = SocketServer.FAILED;
                    return null;
            }
        }

        private User_LoginOrRegister_Response login(User_LoginOrRegister_Request req, ref int code)
        {
            PlayerData p;
            if (req.app_facebook_access_token != "")
            {
                // Facebook: one player per Facebook token, named after its Facebook user when the graph knows it.
                FacebookGraph.User user = FacebookGraph.ByToken(req.app_facebook_access_token);
                p = World.Find(x => x.facebookToken == req.app_facebook_access_token);
                if (p == null)
                {
                    p = World.NewPlayer(req.login_type);
                    p.facebookToken = req.app_facebook_access_token;
                    p.name = user != null ? user.name : "Player" + p.id;
                }
                if (user != null)
                    p.facebookUid = user.id;
            }
            else
            {
                // Guest: the player of that guest token, else of that device, else a new one.
                p = req.app_guest_access_token == "" ? null : World.Find(x => x.guestToken == req.app_guest_access_token);
                if (p == null && req.unique_identifier != "")
                    p = World.Find(x => x.facebookToken == "" && x.deviceId == req.unique_identifier);
                if (p == null)
                {
                    p = World.NewPlayer(req.login_type);
                    p.deviceId = req.unique_identifier;
                    p.guestToken = World.NewToken();
                }
            }
            p.loginType = req.login_type;
            p.token = World.NewToken();
            return new User_LoginOrRegister_Response
            {
                player_id = p.id, token = p.token, login_type = p.loginType, ip = "127.0.0.1", port = socketPort,
                name = p.name, avatar = p.avatar, country_code = p.countryCode, secret_key = "",
                app_guest_access_token = p.guestToken, server_time = World.Now(),
            };
        }

        private User_AutoLogin_Response autoLogin(User_AutoLogin_Request req, ref int code)
        {
            PlayerData p = null;
            if (!string.IsNullOrEmpty(req.app_facebook_access_token))
                p = World.Find(x => x.facebookToken == req.app_facebook_access_token);
            if (p == null && !string.IsNullOrEmpty(req.app_guest_access_token))
                p = World.Find(x => x.guestToken == req.app_guest_access_token);
            if (p == null || p.id != req.app_player_id)
            {
                code = SocketServer.FAILED;
                return null;
            }
            p.token = World.NewToken();
            return new User_AutoLogin_Response
            {
                player_id = p.id, token = p.token, login_type = p.loginType, ip = "127.0.0.1", port = socketPort,
                name = p.name, avatar = p.avatar, country_code = p.countryCode, secret_key = "", server_time = World.Now(),
            };
        }

        private static PVPProtobuf_Token.AppPlayerInfo tokenInfo(PlayerData p)
        {
            PVPProtobuf_Token.AppPlayerInfo info = new PVPProtobuf_Token.AppPlayerInfo
            {
                player_id = p.id, name = p.name, avatar = p.avatar, level = p.level, score = p.score,
                win_times = p.winTimes, lose_times = p.loseTimes, number = p.number,
                custom_data_number = p.customDataNumber, country_code = p.countryCode, app_login_type = (uint)p.loginType,
            };
            foreach (var kv in p.customData)
                info.custom_data.Add(new Pair { key = kv.Key, value = kv.Value });
            return info;
        }

        /// <summary>
        /// The board ranked by score, highest first, order counted from 1; offset and length page it. The
        /// social one (SpatialDimension.Friends, 2) holds only the asking player and its friends.
        /// </summary>
        private static Leaderboard_GetList_Response leaderboard(Leaderboard_GetList_Request req, PlayerData asker, ref int code)
        {
            List<KeyValuePair<ulong, long>> ranked = new List<KeyValuePair<ulong, long>>();
            Dictionary<ulong, long> board;
            if (World.leaderboards.TryGetValue(req.meta.id, out board))
                ranked.AddRange(board);
            if (req.meta.spatial_dimension == 2)
            {
                if (asker == null)
                {
                    code = SocketServer.FAILED;
                    return null;
                }
                List<PlayerData> friends = World.Friends(asker);
                ranked.RemoveAll(x => x.Key != asker.id && !friends.Exists(f => f.id == x.Key));
            }
            ranked.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Key.CompareTo(b.Key));
            DateTime now = DateTime.UtcNow;
            // The week ends on the coming Monday, 00:00 UTC.
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
            DateTime weekEnd = now.Date.AddDays(days == 0 ? 7 : days);
            Leaderboard_GetList_Response res = new Leaderboard_GetList_Response
            {
                meta = req.meta, offset = req.offset, remaining_time = (int)(weekEnd - now).TotalSeconds,
            };
            int end = req.length > 0 ? Math.Min(ranked.Count, req.offset + req.length) : ranked.Count;
            for (int i = Math.Max(req.offset, 0); i < end; i++)
            {
                PlayerData p = World.players[ranked[i].Key];
                res.member_infos.Add(new Leaderboard_Memberinfo
                {
                    player_id = p.id, name = p.name, avatar = p.avatar, score = (int)ranked[i].Value, country_code = p.countryCode,
                    level = p.level, win_times = p.winTimes, lose_times = p.loseTimes, order = (uint)(i + 1),
                    player_info_access_token = p.infoToken,
                });
            }
            res.next_offset = Math.Max(end, req.offset);
            return res;
        }

        /// <summary>
        /// /asset/version: the newest version (the highest N of the folder's N.zip, else 1);
        /// /asset/newurl?v=N: where that version's zip is; /asset/N.zip: the zip, by byte ranges as
        /// HttpDownload asks for it.
        /// </summary>
        private void asset(HttpListenerContext context, string name)
        {
            int latest = 1;
            if (hotfixDir != null && Directory.Exists(hotfixDir))
            {
                foreach (string file in Directory.GetFiles(hotfixDir, "*.zip"))
                {
                    int v;
                    if (int.TryParse(Path.GetFileNameWithoutExtension(file), out v) && v > latest)
                        latest = v;
                }
            }
            HttpListenerResponse response = context.Response;
            if (name == "version")
            {
                write(response, 200, Encoding.UTF8.GetBytes(latest + "\n"), "text/plain");
                return;
            }
            if (name == "newurl")
            {
                write(response, 200, Encoding.UTF8.GetBytes("http://127.0.0.1:" + port + "/asset/" + latest + ".zip\n"), "text/plain");
                return;
            }
            string path = hotfixDir == null ? null : Path.Combine(hotfixDir, Path.GetFileName(name));
            if (path == null || !name.EndsWith(".zip") || !File.Exists(path))
            {
                write(response, 404, new byte[0]);
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            string range = context.Request.Headers["Range"];
            if (range == null || !range.StartsWith("bytes="))
            {
                write(response, 200, bytes, "application/zip");
                return;
            }
            string[] ends = range.Substring("bytes=".Length).Split('-');
            long from = long.Parse(ends[0]);
            long to = ends[1] == "" ? bytes.Length - 1 : Math.Min(long.Parse(ends[1]), bytes.Length - 1);
            // A range past the end gets an empty body, which ends HttpDownload's loop.
            byte[] part = new byte[Math.Max(0, to - from + 1)];
            if (part.Length > 0)
            {
                Array.Copy(bytes, from, part, 0, part.Length);
                response.Headers["Content-Range"] = "bytes " + from + "-" + to + "/" + bytes.Length;
            }
            write(response, 206, part, "application/zip");
        }
    }
}
