using System.Collections.Generic;
using PVPSdk;
using PVP = PVPSdk.PVP;

/// <summary>
/// Shows an SDK player (another player's AppPlayerInfo or the LocalAppPlayer) as an
/// IAppPlayerInfo. Every value is read through from the wrapped player, so it follows its updates.
/// </summary>
public class AppPlayerInfoAdapter : IAppPlayerInfo
{
    private AppPlayerInfo info;

    public AppPlayerInfoAdapter(AppPlayerInfo info)
    {
        this.info = info;
    }

    public ulong playerId { get { return info.playerId; } }
    public string name { get { return info.name; } }
    public string avatar { get { return info.avatar; } }
    public string countryCode { get { return info.countryCode; } }
    public int level { get { return info.level; } }
    public Dictionary<string, byte[]> customData { get { return info.customData; } }
    public PVP.LoginType loginType { get { return info.loginType; } }
}
