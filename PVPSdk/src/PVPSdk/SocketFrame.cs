using System;
using System.IO;
using System.Text;

namespace PVPSdk
{
    /// <summary>
    /// One message on the game server's socket, used by the SDK and by the server stand-in alike.
    /// Layout (little-endian): int32 length of the rest | int32 error code | uint16 name length |
    /// name (UTF-8, the protobuf class name, e.g. "Socket_CheckToken_Request") | protobuf body.
    /// </summary>
    internal class SocketFrame
    {
        internal int errorCode;
        internal string name;
        internal byte[] body;

        internal SocketFrame(string name, byte[] body, int errorCode = 0)
        {
            this.name = name;
            this.body = body ?? new byte[0];
            this.errorCode = errorCode;
        }

        internal void Write(Stream stream)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(4 + 2 + nameBytes.Length + body.Length);
            w.Write(errorCode);
            w.Write((ushort)nameBytes.Length);
            w.Write(nameBytes);
            w.Write(body);
            w.Flush();
            byte[] all = ms.ToArray();
            stream.Write(all, 0, all.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame; null when the stream has ended.
        /// </summary>
        internal static SocketFrame Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            if (head == null)
                return null;
            byte[] rest = ReadExactly(stream, BitConverter.ToInt32(head, 0));
            if (rest == null)
                return null;
            int errorCode = BitConverter.ToInt32(rest, 0);
            int nameLength = BitConverter.ToUInt16(rest, 4);
            string name = Encoding.UTF8.GetString(rest, 6, nameLength);
            byte[] body = new byte[rest.Length - 6 - nameLength];
            Array.Copy(rest, 6 + nameLength, body, 0, body.Length);
            return new SocketFrame(name, body, errorCode);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }
}
