using System;
using System.IO;
using ProtoBuf;
using PVPSdk.PVP;

namespace PVPSdk
{
    /// <summary>
    /// 协议:前4字节为错误码,读取后的字节数据转换成pb的Stream
    /// </summary>
    internal class HttpProtocol<T1, T2> : AbstractHttpProtocol 
        where T1 : IExtensible
        where T2 : IExtensible
    {
        /// <summary>
        /// Prefix for log output from this class.
        /// </summary>
        private const string TAG = "[Protocol]";

        /// <summary>
        /// Derives the endpoint from the request type's full name. The part after the first dot is
        /// split on underscores: the first piece becomes objName and the second becomes method. For
        /// example, "PVPProtobuf.Lobby_GetLobbyList_Request" gives "Lobby" and "GetLobbyList".
        /// Request types must therefore be named Object_Method_Suffix.
        /// </summary>
        internal HttpProtocol()
        {
            string name = typeof(T1).ToString();
            if(!string.IsNullOrEmpty(name))
            {
                var startIndex = name.IndexOf(".");
                var body = name.Substring(startIndex+1);
                var pieces = body.Split('_');
                if(pieces != null && pieces.Length > 0)
                {
                    // Only the first two pieces are used, so the "_Request" suffix never reaches
                    // the URL.
                    this.objName = pieces[0];
                    this.method = pieces[1];
                }
                else
                {
                    //下划线分割必有2个参数
                }
            }
            else
            {
                //证明没找到名字
            }
            // Timestamp from Toolkit.GetUnixTime, taken once when this protocol object is built,
            // not when the request is sent.
            timestamp = Toolkit.GetUnixTime().ToString();
        }

        /// <summary>
        /// Serializes the request into protobufBytes. This replaces any bytes from an earlier call.
        /// </summary>
        internal void SetReqMsg(T1 request)
        {
            MemoryStream stream = new MemoryStream();
            Serializer.Serialize(stream, request);
            // Rewind after serializing, or the read below would start at the end and copy nothing.
            stream.Position = 0;
            protobufBytes = new byte[stream.Length];
            stream.Read(protobufBytes,0,(int)stream.Length);
        }

        /// <summary>
        /// With the example above, this yields Config.HttpUri + "Lobby/GetLobbyList".
        /// Config.HttpUri must end with a separator.
        /// </summary>
        internal override string GetRequestUrl()
        {
            return Config.HttpUri+objName+"/"+method;
        }

        /// <summary>
        /// Returns null when no reply was kept. SetResMsg(Stream) keeps none for a reply of only the
        /// 4-byte status code; SetResMsg(byte[]) keeps it, and its empty body reads as an empty message.
        /// </summary>
        internal T2 GetResMsg()
        {
            if(resStream != null && resStream.Length > 0)
            {
                // Skip the leading 4-byte status code; the protobuf body starts at offset 4.
                resStream.Position = 4;
                return Serializer.Deserialize<T2>(resStream);
            }
            return default(T2);
        }

        /// <summary>
        /// Copies the first length bytes of the buffer. length must not exceed buffer.Length. A
        /// reply shorter than 4 bytes leaves error_code unchanged.
        /// </summary>
        internal override void SetResMsg(byte[] buffer, long length)
        {
            // Drop the previous reply so a reused protocol object never mixes two responses.
            if(resStream != null)
            {
                resStream.Close();
                resStream = null;
            }
            resStream = new MemoryStream();
            resStream.Write(buffer, 0, (int)length);
            if(length >= 4)
            {
                 // BitConverter reads in the machine's byte order, so the server's status code
                 // must match that order (little-endian on common platforms).
                 error_code = BitConverter.ToInt32(buffer, 0);
            }
        }

        /// <summary>
        /// Reads up to length bytes from a network stream. A single Read may return fewer bytes
        /// than asked, so it loops until all arrive or the stream ends.
        /// </summary>
        internal override void SetResMsg(Stream stream, long length)
        {
            if(resStream != null)
            {
                resStream.Close();
                resStream = null;
            }
            resStream = new MemoryStream();
            byte[] netResult = new byte[length];
            int remaining = (int)length;
            int bytesSum = 0;
            // remaining is the number of bytes still missing and bytesSum is the write offset. For
            // example, with length 100 and a first read of 60, the next read asks for 40 at offset
            // 60.
            do{
                int read = stream.Read(netResult, bytesSum, remaining);
                // A zero or negative read means the stream ended early; the bytes received so far
                // are kept.
                if(read <= 0)
                {
                    break;
                }
                bytesSum += read;
                remaining -= read;
            }while(remaining > 0);
            if(bytesSum >= 4)
            {
                 error_code = BitConverter.ToInt32(netResult, 0);
            }
            // The body is kept only when there is payload past the status code. An exactly 4-byte
            // reply leaves resStream empty, so GetResMsg returns null.
            if(bytesSum > 4)
            {
                resStream.Write(netResult, 0, bytesSum);
            }
        }
    }
}
