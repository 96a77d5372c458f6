using System;
using System.IO;
using ProtoBuf;

namespace PVPSdk
{
    /// <summary>
    /// Server address. HttpUri is read from the setting PVP_HTTP_URI (environment) unless the start
    /// or a test sets it; it must end with "/". The socket address comes with the login reply.
    /// </summary>
    public static class Config
    {
        private static string httpUri;

        public static string HttpUri
        {
            get { return httpUri ?? Environment.GetEnvironmentVariable("PVP_HTTP_URI"); }
            set { httpUri = value; }
        }
    }

    internal static class Toolkit
    {
        /// <summary>
        /// Seconds since 1970-01-01 UTC.
        /// </summary>
        internal static long GetUnixTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }

    /// <summary>
    /// One HTTP exchange: the request body and the reply (4-byte error code, then the protobuf body).
    /// </summary>
    internal abstract class AbstractHttpProtocol
    {
        internal string objName;
        internal string method;
        internal string timestamp;
        internal byte[] protobufBytes;
        internal MemoryStream resStream;
        internal int error_code;

        internal abstract string GetRequestUrl();
        internal abstract void SetResMsg(byte[] buffer, long length);
        internal abstract void SetResMsg(Stream stream, long length);
    }

    internal abstract class AbstractProtobufMeta
    {
    }

    /// <summary>
    /// One message from the game server's socket, or one the client makes up for a reply that did
    /// not come (timeout, lost connection) so the handlers see the error code.
    /// </summary>
    internal class ReceivedProtoEventArgs : EventArgs
    {
        internal string name;
        internal int errorCode;
        internal byte[] body;

        internal ReceivedProtoEventArgs(string name, int errorCode, byte[] body)
        {
            this.name = name;
            this.errorCode = errorCode;
            this.body = body ?? new byte[0];
        }

        /// <summary>
        /// protbufMeta stays null when an error reply carries no body.
        /// </summary>
        internal ProtobufMeta<T> Meta<T>() where T : IExtensible
        {
            ProtobufMeta<T> meta = new ProtobufMeta<T>();
            meta.error_code = errorCode;
            if (errorCode == 0 || body.Length > 0)
                meta.protbufMeta = Serializer.Deserialize<T>(new MemoryStream(body));
            return meta;
        }
    }
}

namespace PVPEvent
{
}
