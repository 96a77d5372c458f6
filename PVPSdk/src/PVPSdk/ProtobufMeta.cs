/*
 * Pairs a server error code with a decoded protobuf message of type T.
 */
using UnityEngine;
using ProtoBuf;


namespace PVPSdk
{
    internal class ProtobufMeta<T> : AbstractProtobufMeta where T : IExtensible
    {
        internal int error_code;
        internal T protbufMeta;
    }
    
}
