/*
 * Keeps per-player tutorial flags in ObscuredPrefs under keys built from the local player's id, so
 * each account on a device has its own flags.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PVPSdk;

public class TutorialData {
  public static bool wheelSpin {
    get { return getFlag("wheelSpin"); }
    set { setFlag("wheelSpin", value); }
  }

  public static bool achievement {
    get { return getFlag("achievement"); }
    set { setFlag("achievement", value); }
  }

  private static bool getFlag(string key) {
    string fullKey = string.Format("{0}_Tutorial_{1}", PVPGlobal.localAppPlayer.playerId, key);
    // A key never written reads as 1, so each flag is true until set to false.
    return ObscuredPrefs.GetInt(fullKey, 1) == 1;
  }

  private static void setFlag(string key, bool flag) {
    string fullKey = string.Format("{0}_Tutorial_{1}", PVPGlobal.localAppPlayer.playerId, key);
    ObscuredPrefs.SetInt(fullKey, flag ? 1 : 0);
  }
}
