// Stands in for the Facebook SDK for Unity (Facebook.Unity), a plain sign-in and sharing stand-in. Init and the
// logins (no dialog here) answer at once; the Graph API, app requests, shares and payments do their work at once
// and answer on the next frame, as the real SDK's answers arrive (through its hidden UnityFacebookSDKPlugin object).
// Settings (environment variables):
//   FB_USER_ID, FB_ACCESS_TOKEN  the user a login signs in as; with either unset, a login is cancelled
//   FB_USER_NAME                 that user's name (default: the id)
//   FB_FRIENDS                   that user's friends, Facebook user ids separated by commas
//   FB_APP_ID                    FB.AppId (default "standin-app")
//   FB_REQUESTS_FILE             the file shared by the players on this machine and the game server stand-in
//                                (default: facebook-apprequests.json beside Application.persistentDataPath)
// Each login records its user (id, token, name, friends) in that file: the users recorded there are the app's users.
// AppRequest stores one request per addressee there; FB.API("me/apprequests") returns the logged-in user's requests
// and FB.API(requestId, DELETE) removes one, so a gift sent by one player reaches another.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IAppRequestResult : IResult
    {
        IEnumerable<string> To { get; }
    }

    public interface IShareResult : IResult
    {
    }

    public interface IPayResult : IResult
    {
    }

    class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult, IPayResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public bool Cancelled { get; set; }
        public AccessToken AccessToken { get; set; }
        public IEnumerable<string> To { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }
        public IEnumerable<string> Permissions { get; private set; }

        internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
        {
            TokenString = tokenString;
            UserId = userId;
            Permissions = permissions;
        }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static string AppId
        {
            get { return Environment.GetEnvironmentVariable("FB_APP_ID") ?? "standin-app"; }
        }

        public static void Init(InitDelegate onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        // Signs in as the user the settings name, with the permissions asked now and before; no user set: cancelled.
        static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            string userId = Environment.GetEnvironmentVariable("FB_USER_ID");
            string token = Environment.GetEnvironmentVariable("FB_ACCESS_TOKEN");
            var result = new Result();
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(token))
            {
                result.Cancelled = true;
            }
            else
            {
                AccessToken current = AccessToken.CurrentAccessToken;
                IEnumerable<string> granted = current != null && current.UserId == userId ? current.Permissions : new string[0];
                AccessToken.CurrentAccessToken = new AccessToken(token, userId, granted.Union(permissions ?? new string[0]).ToList());
                result.AccessToken = AccessToken.CurrentAccessToken;
                var user = new StoredUser
                {
                    id = userId, token = token, name = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? userId,
                    friends = (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList(),
                };
                Shared.Update(file => { file.users.RemoveAll(u => u.id == userId); file.users.Add(user); });
            }
            if (callback != null) callback(result);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        // Graph API: me/apprequests (GET), a request id (DELETE) and me/feed (POST, needs publish_actions).
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            var result = new Result();
            string path = query.TrimStart('/');
            if (!IsLoggedIn)
            {
                result.Error = "An active access token must be used to query information about the current user.";
            }
            else if (path == "me/apprequests" && method == HttpMethod.GET)
            {
                string me = AccessToken.CurrentAccessToken.UserId;
                var data = new List<object>();
                foreach (StoredRequest r in Shared.Load().requests)
                {
                    if (r.to == me) data.Add(r.ToGraph());
                }
                result.ResultDictionary = new Dictionary<string, object> { { "data", data } };
            }
            else if (method == HttpMethod.DELETE)
            {
                string me = AccessToken.CurrentAccessToken.UserId;
                bool removed = false;
                Shared.Update(file => removed = file.requests.RemoveAll(r => r.Id == path && r.to == me) > 0);
                if (removed) result.ResultDictionary = new Dictionary<string, object> { { "success", true } };
                else result.Error = "Unsupported delete request.";
            }
            else if (path == "me/feed" && method == HttpMethod.POST)
            {
                if (AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
                    result.ResultDictionary = new Dictionary<string, object> { { "id", AccessToken.CurrentAccessToken.UserId + "_" + Guid.NewGuid().ToString("N") } };
                else
                    result.Error = "(#200) The user hasn't authorized the application to perform this action";
            }
            else
            {
                result.Error = "Unsupported request: " + method + " " + query;
            }
            if (callback != null) Answers.Later(() => callback(result));
        }

        // Sends a request to each user in `to`. Without recipients the real SDK opens a friend picker: here it
        // picks every friend of the user that the filters admit ("app_non_users": friends who are not the app's
        // users) and excludeIds leave out, up to maxRecipients; with no one to pick the request is cancelled.
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            var result = new Result();
            List<string> recipients = to == null ? new List<string>() : to.Where(x => !string.IsNullOrEmpty(x)).ToList();
            if (IsLoggedIn && to == null)
            {
                SharedFile file = Shared.Load();
                StoredUser me = file.users.Find(u => u.id == AccessToken.CurrentAccessToken.UserId);
                bool nonUsers = filters != null && filters.Contains("app_non_users");
                recipients = (me == null ? new List<string>() : me.friends)
                    .Where(f => !(nonUsers && file.users.Exists(u => u.id == f)) && (excludeIds == null || !excludeIds.Contains(f)))
                    .Take(maxRecipients ?? int.MaxValue).ToList();
            }
            if (!IsLoggedIn)
            {
                result.Error = "An active access token must be used to send requests.";
            }
            else if (recipients.Count == 0)
            {
                result.Cancelled = true;
            }
            else
            {
                string requestId = Guid.NewGuid().ToString("N");
                string from = AccessToken.CurrentAccessToken.UserId;
                string app = AppId;
                Shared.Update(file =>
                {
                    foreach (string user in recipients)
                        file.requests.Add(new StoredRequest { request = requestId, app = app, from = from, to = user, message = message, data = data, created = DateTime.UtcNow.ToString("o") });
                });
                result.To = recipients;
                result.ResultDictionary = new Dictionary<string, object> { { "request", requestId }, { "to", string.Join(",", recipients) } };
            }
            if (callback != null) Answers.Later(() => callback(result));
        }

        // Posts the link for the logged-in user; with no user the share dialog is closed unshared (cancelled).
        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            var result = new Result();
            if (IsLoggedIn) result.ResultDictionary = new Dictionary<string, object> { { "postId", AccessToken.CurrentAccessToken.UserId + "_" + Guid.NewGuid().ToString("N") } };
            else result.Cancelled = true;
            if (callback != null) Answers.Later(() => callback(result));
        }

        public static class Canvas
        {
            // Facebook payments: there is no payment here, so every payment answers unpaid (cancelled).
            public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
            {
                if (callback != null) Answers.Later(() => callback(new Result { Cancelled = true }));
            }
        }
    }

    // The SDK's hidden object: the frame loop updates it, and it hands out the answers of the frame before.
    class Answers : MonoBehaviour
    {
        static readonly List<Action> pending = new List<Action>();
        static Answers component;

        internal static void Later(Action answer)
        {
            if (component == null)
            {
                pending.Clear();
                var go = new GameObject("UnityFacebookSDKPlugin");
                DontDestroyOnLoad(go);
                component = go.AddComponent<Answers>();
            }
            pending.Add(answer);
        }

        void Update()
        {
            Action[] answers = pending.ToArray();
            pending.Clear();
            foreach (Action answer in answers) answer();
        }
    }

    // One app request to one addressee, as kept in the shared file.
    class StoredRequest
    {
        public string request { get; set; }
        public string app { get; set; }
        public string from { get; set; }
        public string to { get; set; }
        public string message { get; set; }
        public string data { get; set; }
        public string created { get; set; }

        // The Graph API names a received request "<request id>_<addressee id>".
        public string Id
        {
            get { return request + "_" + to; }
        }

        public Dictionary<string, object> ToGraph()
        {
            return new Dictionary<string, object>
            {
                { "id", Id },
                { "application", new Dictionary<string, object> { { "id", app } } },
                { "from", new Dictionary<string, object> { { "id", from } } },
                { "to", new Dictionary<string, object> { { "id", to } } },
                { "message", message },
                { "data", data },
                { "created_time", created },
            };
        }
    }

    // A user who logged in, as kept in the shared file.
    class StoredUser
    {
        public string id { get; set; }
        public string token { get; set; }
        public string name { get; set; }
        public List<string> friends { get; set; }
    }

    // The shared file: the users who logged in and the app requests.
    class SharedFile
    {
        public List<StoredUser> users { get; set; } = new List<StoredUser>();
        public List<StoredRequest> requests { get; set; } = new List<StoredRequest>();
    }

    static class Shared
    {
        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("FB_REQUESTS_FILE");
                if (!string.IsNullOrEmpty(path)) return path;
                string data = UnityEngine.Application.persistentDataPath;
                string dir = string.IsNullOrEmpty(data) ? Path.GetTempPath() : Path.GetDirectoryName(Path.GetFullPath(data).TrimEnd('/', '\\'));
                return Path.Combine(dir, "facebook-apprequests.json");
            }
        }

        internal static SharedFile Load()
        {
            SharedFile copy = null;
            Update(file => copy = file);
            return copy;
        }

        // Reads, changes and writes the file under an exclusive lock, so two players and the server can share it.
        internal static void Update(Action<SharedFile> change)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (var fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        var file = fs.Length == 0 ? new SharedFile() : JsonSerializer.Deserialize<SharedFile>(fs);
                        change(file);
                        fs.SetLength(0);
                        JsonSerializer.Serialize(fs, file);
                        return;
                    }
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(20);
                }
            }
        }
    }
}
