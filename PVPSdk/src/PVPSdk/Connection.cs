using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf;
using PVPSdk.PVP;

namespace PVPSdk
{
    /// <summary>
    /// The transport. HTTP requests run on the thread pool, the socket is read by its own thread;
    /// both only queue what they receive, and the hidden PVPUpdater runs the queue on the main
    /// thread, so every handler fires there. All state below is touched on the main thread only.
    /// </summary>
    internal static class Connection
    {
        // Client-side codes the game's handlers know: no reply in time, and no connection.
        internal const int TIMEOUT = 90000;
        internal const int NETWORK_ERROR = 90001;
        private const float CHECK_TOKEN_TIMEOUT = 10f;

        internal static SocketClientState state = SocketClientState.None;
        internal static ReceivedProtoEventHandler received;
        internal static NetworkErrorEventHandler networkError;

        private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        private static readonly HttpClient http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static readonly object writeLock = new object();
        private static readonly List<KeyValuePair<string, double>> pendings = new List<KeyValuePair<string, double>>();
        // Replies that came too late: their handlers already had the timeout.
        private static readonly Dictionary<string, int> lateReplies = new Dictionary<string, int>();
        private static int generation;
        private static TcpClient client;
        private static NetworkStream stream;

        internal static bool TryDequeue(out Action action)
        {
            return queue.TryDequeue(out action);
        }

        /// <summary>
        /// POSTs the request to Config.HttpUri + "Obj/Method", with the logged-in player's token in
        /// the "Token" header; done gets the error code and the reply (null unless the code is 0). A
        /// timeout of 0 waits as long as the server takes.
        /// </summary>
        internal static void Post<T1, T2>(T1 request, float timeout, Action<int, T2> done)
            where T1 : IExtensible
            where T2 : IExtensible
        {
            HttpProtocol<T1, T2> protocol = new HttpProtocol<T1, T2>();
            protocol.SetReqMsg(request);
            ByteArrayContent content = new ByteArrayContent(protocol.protobufBytes);
            if (PVPGlobal.player != null)
                content.Headers.Add("Token", PVPGlobal.player.token);
            Task.Run(async () =>
            {
                int code;
                try
                {
                    using (CancellationTokenSource cts = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
                    {
                        HttpResponseMessage response = await http.PostAsync(protocol.GetRequestUrl(), content, cts.Token);
                        byte[] bytes = await response.Content.ReadAsByteArrayAsync(cts.Token);
                        protocol.SetResMsg(bytes, bytes.Length);
                        code = response.IsSuccessStatusCode && bytes.Length >= 4 ? protocol.error_code : NETWORK_ERROR;
                    }
                }
                catch (OperationCanceledException)
                {
                    code = TIMEOUT;
                }
                catch (Exception)
                {
                    code = NETWORK_ERROR;
                }
                queue.Enqueue(() => done(code, code == 0 ? protocol.GetResMsg() : default(T2)));
            });
        }

        /// <summary>
        /// Drops any connection (its waiting requests get NETWORK_ERROR) and opens a new one;
        /// opened runs on the main thread once the socket is up. A Socket_CheckToken_Response is
        /// expected within CHECK_TOKEN_TIMEOUT from now.
        /// </summary>
        internal static void Connect(string ip, int port, Action opened)
        {
            Close();
            int gen = generation;
            state = SocketClientState.waitForConnectThread;
            Expect("Socket_CheckToken_Response", CHECK_TOKEN_TIMEOUT);
            Thread thread = new Thread(() => run(gen, ip, port, opened));
            thread.IsBackground = true;
            thread.Start();
        }

        internal static void Close()
        {
            generation++;
            if (client != null)
                client.Close();
            client = null;
            stream = null;
            if (state != SocketClientState.None)
                state = SocketClientState.Closed;
            failAll(NETWORK_ERROR);
        }

        /// <summary>
        /// Sends one message named after its protobuf class. A reply named responseName is
        /// awaited; when it does not come within timeout seconds (0: no limit) or the connection
        /// is lost, the handlers get a made-up reply with TIMEOUT or NETWORK_ERROR.
        /// </summary>
        internal static void Send<T>(T message, string responseName, float timeout) where T : IExtensible
        {
            MemoryStream body = new MemoryStream();
            Serializer.Serialize(body, message);
            Send(typeof(T).Name, body.ToArray(), responseName, timeout);
        }

        internal static void Send(string name, byte[] body, string responseName, float timeout)
        {
            if (state != SocketClientState.CheckTokened && name != "Socket_CheckToken_Request")
            {
                if (responseName != null)
                    fail(responseName, NETWORK_ERROR);
                return;
            }
            if (responseName != null)
                Expect(responseName, timeout);
            try
            {
                lock (writeLock)
                    new SocketFrame(name, body).Write(stream);
            }
            catch (Exception)
            {
                // The reading thread sees the closed socket and reports the lost connection.
                client.Close();
            }
        }

        private static void Expect(string responseName, float timeout)
        {
            pendings.Add(new KeyValuePair<string, double>(responseName, timeout > 0 ? clock.Elapsed.TotalSeconds + timeout : double.MaxValue));
        }

        /// <summary>
        /// Called every frame before the queue is run.
        /// </summary>
        internal static void CheckTimeouts()
        {
            double now = clock.Elapsed.TotalSeconds;
            for (int i = pendings.Count - 1; i >= 0; i--)
            {
                if (pendings[i].Value < now)
                {
                    string name = pendings[i].Key;
                    pendings.RemoveAt(i);
                    int late;
                    lateReplies.TryGetValue(name, out late);
                    lateReplies[name] = late + 1;
                    fail(name, TIMEOUT);
                }
            }
        }

        private static void failAll(int code)
        {
            foreach (var pending in pendings)
                fail(pending.Key, code);
            pendings.Clear();
            lateReplies.Clear();
        }

        private static void fail(string responseName, int code)
        {
            ReceivedProtoEventArgs e = new ReceivedProtoEventArgs(responseName, code, null);
            queue.Enqueue(() => received(e));
        }

        // The connection's own thread: connect, then read frames until the socket ends.
        private static void run(int gen, string ip, int port, Action opened)
        {
            TcpClient c = new TcpClient();
            NetworkStream s;
            try
            {
                c.NoDelay = true;
                c.Connect(ip, port);
                s = c.GetStream();
            }
            catch (Exception)
            {
                c.Close();
                queue.Enqueue(() => lost(gen));
                return;
            }
            queue.Enqueue(() =>
            {
                if (gen != generation)
                {
                    c.Close();
                    return;
                }
                client = c;
                stream = s;
                state = SocketClientState.Connected;
                opened();
            });
            try
            {
                SocketFrame frame;
                while ((frame = SocketFrame.Read(s)) != null)
                {
                    ReceivedProtoEventArgs e = new ReceivedProtoEventArgs(frame.name, frame.errorCode, frame.body);
                    queue.Enqueue(() => receive(gen, e));
                }
            }
            catch (Exception)
            {
            }
            queue.Enqueue(() => lost(gen));
        }

        private static void receive(int gen, ReceivedProtoEventArgs e)
        {
            if (gen != generation)
                return;
            int index = pendings.FindIndex(p => p.Key == e.name);
            if (index >= 0)
            {
                pendings.RemoveAt(index);
            }
            else
            {
                int late;
                if (lateReplies.TryGetValue(e.name, out late) && late > 0)
                {
                    lateReplies[e.name] = late - 1;
                    return;
                }
            }
            received(e);
        }

        private static void lost(int gen)
        {
            if (gen != generation)
                return;
            bool wasChecked = state == SocketClientState.CheckTokened;
            Close();
            if (wasChecked && networkError != null)
                networkError();
        }
    }
}
