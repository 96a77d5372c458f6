/*
 * State enums for HTTP connections and requests, the request methods, and the protocol a
 * connection speaks.
 */
namespace BestHTTP
{
    /// <summary>
    /// Initial is 0, so a fresh or default connection state reads as Initial.
    /// </summary>
    internal enum HTTPConnectionStates
    {
        Initial = 0,
        Processing = 1,
        Redirected = 2,
        Upgraded = 3,
        WaitForProtocolShutdown = 4,
        WaitForRecycle = 5,
        Free = 6,
        AbortRequested = 7,
        TimedOut = 8,
        Closed = 9,
    }

    /// <summary>
    /// Get is 0, so a default HTTPMethods value is Get.
    /// </summary>
    internal enum HTTPMethods
    {
        Get = 0,
        Head = 1,
        Post = 2,
        Put = 3,
        Delete = 4,
        Patch = 5,
    }

    /// <summary>
    /// Initial is 0 here too, so a request state that was never set reads as Initial.
    /// </summary>
    internal enum HTTPRequestStates
    {
        Initial = 0,
        Queued = 1,
        Processing = 2,
        Finished = 3,
        Error = 4,
        Aborted = 5,
        ConnectionTimedOut = 6,
        TimedOut = 7,
    }

    internal enum SupportedProtocols
    {
        HTTP = 0,
        WebSocket = 1,
    }
}
