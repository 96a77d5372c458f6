using PVPSdk;

/// <summary>
/// Whether the game server connection is up, as the SDK's events last told: a network error
/// drops it, a successful (re)connect restores it.
/// </summary>
public class NetworkStatus
{
    private static NetworkStatus _instance;

    public static NetworkStatus instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NetworkStatus();
            }
            return _instance;
        }
    }

    public bool connected { get; private set; }

    private NetworkStatus()
    {
        connected = PVPGlobal.connectedToGameServer;
        PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler += networkError;
        PVPGlobal.handlerRegister.connectedToGameServerEventHandler += connectedToGameServer;
    }

    /// <summary>
    /// Called after a login succeeds: the connection is up again.
    /// </summary>
    public void Reset()
    {
        connected = true;
    }

    private void networkError()
    {
        connected = false;
    }

    private void connectedToGameServer(int errorCode)
    {
        connected = errorCode == 0;
    }
}
