// Game server stand-in: the Facebook friend graph, read from the file the Facebook stand-in (stubs/Facebook/FB.cs)
// shares. That stand-in records there each user who logs in (id, token, name, friends); the server, pointed at the
// same file (--facebook FILE or FB_REQUESTS_FILE), resolves a Facebook login's token to its user and reads that
// user's friends. Without the file no token resolves and a Facebook player has no Facebook friends.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    internal static class FacebookGraph
    {
        internal static string file;

        internal class User
        {
            public string id { get; set; }
            public string token { get; set; }
            public string name { get; set; }
            public List<string> friends { get; set; }
        }

        private class SharedFile
        {
            public List<User> users { get; set; }
        }

        /// <summary>
        /// The users recorded so far; the file is read each time, as players log in while the server runs.
        /// </summary>
        private static List<User> users()
        {
            if (file == null || !File.Exists(file))
                return new List<User>();
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    // The Facebook stand-in writes under an exclusive lock: a read waits for it.
                    using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                        return (fs.Length == 0 ? null : JsonSerializer.Deserialize<SharedFile>(fs))?.users ?? new List<User>();
                }
                catch (IOException) when (attempt < 50)
                {
                    Thread.Sleep(20);
                }
            }
        }

        internal static User ByToken(string token)
        {
            return users().FindLast(u => u.token == token);
        }

        /// <summary>
        /// The friends of a Facebook user (none for an unknown one): those recorded with their names, the others with
        /// their ids as names.
        /// </summary>
        internal static List<User> FriendsOf(string facebookUid)
        {
            List<User> all = users();
            User user = all.Find(u => u.id == facebookUid);
            List<User> friends = new List<User>();
            foreach (string id in user == null ? new List<string>() : user.friends)
                friends.Add(all.Find(u => u.id == id) ?? new User { id = id, name = id });
            return friends;
        }
    }
}
