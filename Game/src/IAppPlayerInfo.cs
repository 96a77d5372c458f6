using System.Collections.Generic;

/// <summary>
/// A player as the UI shows it: the local or a remote player (AppPlayerInfoAdapter) or a robot (RobotInfo).
/// </summary>
public interface IAppPlayerInfo
{
	ulong playerId { get; }
	string name { get; }
	string avatar { get; }
	string countryCode { get; }
	int level { get; }
	Dictionary<string, byte[]> customData { get; }
	PVPSdk.PVP.LoginType loginType { get; }
}
