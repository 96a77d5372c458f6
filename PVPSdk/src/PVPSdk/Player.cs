/*
 * Logs a player in over HTTP, keeps the result as the process-wide PVPGlobal.player, then opens
 * the socket session to the server address that login returned. Both login paths build their
 * request from the saved auto-login data and the device id. On code 0 each calls loggedIn, which
 * replaces PVPGlobal.player, and then saveAutoLoginInfo, which reads that new player back, so this
 * order must hold. OpConnectGameServer needs the token of an earlier login and sends it as the
 * first socket message. CheckTokenResponse handles the server's answer to that message: it sets
 * the connection state, local player and room, or closes the socket. Every outcome, failures
 * included, reaches a handler in PVPGlobal.handlerRegister.
 */
using System;
using System.IO;
using ProtoBuf;
using PVPClient;
using PVPSdk.PVP;
using PVPProtobuf_Token;

namespace PVPSdk
{
    /// <summary>
    /// The logged-in player: login over HTTP (the reply names the game server), then one socket to
    /// that server. The last login is kept as PVPClient.AutoLoginInfo for OpAutoLogin.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Sent twice per session: in the HTTP login request and again in the socket's token check.
        /// </summary>
        private const int PROTO_VERSION = 1;
        /// <summary>
        /// Storage key of the protobuf-serialized AutoLoginInfo that loadAutoLoginInfo reads and
        /// saveAutoLoginInfo writes through PVPUpdater.
        /// </summary>
        private const string AUTO_LOGIN_KEY = "PVPSdk.AutoLoginInfo";

        /// <summary>
        /// These three are set only in loggedIn, the only place a Player is created, so outside
        /// code sees them read-only.
        /// </summary>
        public ulong playerId { get; private set; }
        public LoginType loginType { get; private set; }
        public string countryCode { get; private set; }

        // The login's token: the socket checks it, and the HTTP requests carry it (Connection.Post).
        internal string token;
        /// <summary>
        /// Game server address from the login reply. OpConnectGameServer uses it without checking,
        /// so it is only meaningful after a successful login.
        /// </summary>
        private string ip;
        private int port;

        /// <summary>
        /// The saved info is loaded first so that the guest token of an earlier login is sent
        /// again, and so that fields this login does not touch survive the save below.
        /// </summary>
        public static void OpLoginOrRegister(LoginType loginType, string account, string password, string facebookAccessToken, int facebookAccessTokenExpires, int timeout)
        {
            AutoLoginInfo info = loadAutoLoginInfo();
            User_LoginOrRegister_Request request = new User_LoginOrRegister_Request();
            request.app_key = PVPGlobal.appKey;
            request.proto_version = PROTO_VERSION;
            // Always reported as Android, whatever the platform this runs on.
            request.device_type = (int)DeviceType.Android;
            request.login_type = (int)loginType;
            request.account = account;
            request.password = password;
            request.unique_identifier = PVPUpdater.DeviceId();
            request.app_facebook_access_token = facebookAccessToken;
            request.app_guest_access_token = info.guest_access_token;
            request.facebook_access_token_expires = facebookAccessTokenExpires;
            // The handler is invoked for every code. On a nonzero code nothing is stored, and
            // PVPGlobal.player and the saved info stay as they were.
            Connection.Post<User_LoginOrRegister_Request, User_LoginOrRegister_Response>(request, timeout, (code, res) =>
            {
                if (code == 0)
                {
                    loggedIn(res.player_id, res.login_type, res.token, res.ip, res.port, res.country_code, res.server_time);
                    // An empty guest token in the reply keeps the one saved earlier rather than
                    // erasing it.
                    if (res.app_guest_access_token != "")
                        info.guest_access_token = res.app_guest_access_token;
                    // Facebook data is saved only when the caller passed a token, so a later guest
                    // login keeps the earlier Facebook token and expiry.
                    if (facebookAccessToken != "")
                    {
                        info.facebook_access_token = facebookAccessToken;
                        info.facebook_expires = facebookAccessTokenExpires;
                    }
                    // Must come after loggedIn: saveAutoLoginInfo takes the login type and player
                    // id from PVPGlobal.player.
                    saveAutoLoginInfo(info);
                }
                PVPGlobal.handlerRegister.loginOrRegisterResponseHandler?.Invoke(code);
            });
        }

        /// <summary>
        /// Logs in again with the login kept from the last success.
        /// </summary>
        public static void OpAutoLogin(float timeout = 5f)
        {
            // With nothing saved, this is a fresh AutoLoginInfo, so the request carries its
            // default fields.
            AutoLoginInfo info = loadAutoLoginInfo();
            // Both Facebook enum values count as Facebook. Such a login sends the saved Facebook
            // player id, and any other type sends the guest one.
            bool facebook = info.login_type == (int)LoginType.Facebook || info.login_type == (int)LoginType.FACEBOOK_2;
            User_AutoLogin_Request request = new User_AutoLogin_Request();
            request.app_key = PVPGlobal.appKey;
            request.app_login_type = info.login_type;
            request.unique_identifier = PVPUpdater.DeviceId();
            request.app_guest_access_token = info.guest_access_token;
            request.app_facebook_access_token = info.facebook_access_token;
            request.app_player_id = facebook ? info.facebook_player_id : info.guest_player_id;
            Connection.Post<User_AutoLogin_Request, User_AutoLogin_Response>(request, timeout, (code, res) =>
            {
                if (code == 0)
                {
                    loggedIn(res.player_id, res.login_type, res.token, res.ip, res.port, res.country_code, res.server_time);
                    // Nothing in the reply changes the saved tokens; saving again only rewrites
                    // the login type and the player id for that type.
                    saveAutoLoginInfo(info);
                }
                PVPGlobal.handlerRegister.loginOrRegisterResponseHandler?.Invoke(code);
            });
        }

        /// <summary>
        /// A new Player replaces the old one instead of being updated in place, so a reference kept
        /// to the previous PVPGlobal.player still holds the previous token. lastLoginSuccessTime
        /// takes the server's clock from the reply, not the local one.
        /// </summary>
        private static void loggedIn(ulong playerId, int loginType, string token, string ip, int port, string countryCode, double serverTime)
        {
            Player p = new Player();
            p.playerId = playerId;
            p.loginType = (LoginType)loginType;
            p.token = token;
            p.ip = ip;
            p.port = port;
            p.countryCode = countryCode;
            PVPGlobal.player = p;
            PVPGlobal.lastLoginSuccessTime = serverTime;
        }

        /// <summary>
        /// Opens the socket to the server the login named and checks the token there;
        /// connectedToGameServerEventHandler tells the outcome. Called again, it reconnects.
        /// </summary>
        public ConnectServerOptionalResult OpConnectGameServer()
        {
            // A null or empty token means no login has succeeded in this process.
            if (string.IsNullOrEmpty(token))
                return ConnectServerOptionalResult.NeedLogin;
            // A socket that is opening, or that is up with its token not yet checked, is left
            // alone. Any other state, CheckTokened included, falls through and connects again.
            if (Connection.state == SocketClientState.waitForConnectThread || Connection.state == SocketClientState.Connected)
                return ConnectServerOptionalResult.ConnectingOrChecking;
            // The callback runs once the socket is up, which makes the token check the first
            // message sent on it.
            Connection.Connect(ip, port, () =>
            {
                PVPProtobuf.Socket_CheckToken_Request request = new PVPProtobuf.Socket_CheckToken_Request();
                request.token = token;
                request.proto_version = PROTO_VERSION;
                Connection.Send(request, null, 0);
            });
            return ConnectServerOptionalResult.StartConnect;
        }

        /// <summary>
        /// On error code 0 the session becomes CheckTokened, a new LocalAppPlayer is filled from
        /// the reply, and the room is rebuilt. A reply without room_info sets the room to null,
        /// which drops any room from a previous session. On any other code the socket is closed.
        /// Either way the handler then gets the code.
        /// </summary>
        internal static void CheckTokenResponse(ReceivedProtoEventArgs e)
        {
            // The body is read before the code is checked but is used only on success.
            PVPProtobuf.Socket_CheckToken_Response res = e.Meta<PVPProtobuf.Socket_CheckToken_Response>().protbufMeta;
            if (e.errorCode == 0)
            {
                Connection.state = SocketClientState.CheckTokened;
                LocalAppPlayer local = new LocalAppPlayer();
                local.Fill(res.player_info);
                PVPGlobal.localAppPlayer = local;
                PVPGlobal.room = res.room_info == null ? null : new Room(res.room_info, res.app_player_infos);
            }
            else
            {
                Connection.Close();
            }
            PVPGlobal.handlerRegister.connectedToGameServerEventHandler?.Invoke(e.errorCode);
        }

        /// <summary>
        /// Returns a default AutoLoginInfo when nothing is stored under AUTO_LOGIN_KEY.
        /// </summary>
        private static AutoLoginInfo loadAutoLoginInfo()
        {
            byte[] bytes = PVPUpdater.Load(AUTO_LOGIN_KEY);
            return bytes == null ? new AutoLoginInfo() : Serializer.Deserialize<AutoLoginInfo>(new MemoryStream(bytes));
        }

        /// <summary>
        /// Requires PVPGlobal.player to be set. It sets auto_login and the login type and writes
        /// the player id into the slot for that type only. The other slot keeps its earlier value,
        /// so guest and Facebook ids can both be remembered.
        /// </summary>
        private static void saveAutoLoginInfo(AutoLoginInfo info)
        {
            Player p = PVPGlobal.player;
            info.auto_login = true;
            info.login_type = (int)p.loginType;
            if (p.loginType == LoginType.Facebook || p.loginType == LoginType.FACEBOOK_2)
                info.facebook_player_id = p.playerId;
            else
                info.guest_player_id = p.playerId;
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, info);
            PVPUpdater.Save(AUTO_LOGIN_KEY, stream.ToArray());
        }
    }
}
