/*
 * Frame opcodes stored as bytes with the values RFC 6455 assigns, plus an interface for objects
 * that report an opcode and produce a byte array.
 */
namespace BestHTTP.WebSocket.Frames
{
    internal interface IWebSocketFrameWriter
    {
        WebSocketFrameTypes Type { get; }

        byte[] Get();
    }

    internal enum WebSocketFrameTypes : byte
    {
        Continuation = 0,
        Text = 1,
        Binary = 2,
        ConnectionClose = 8,
        Ping = 9,
        Pong = 10,
    }
}
