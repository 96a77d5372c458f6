/*
 * Shows the local player's flag as soon as the component starts.
 */
using UnityEngine;

public class LocalUserCountryCodeIcon : CountryCodeIcon {

	void Start () {
		Change (PVPSdk.PVPGlobal.player.countryCode);
	}
}
