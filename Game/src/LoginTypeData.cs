/*
 * Remembers which login method was used last, under the PlayerPrefs key "LastLoginType". Before
 * any login, or after ClearLoginData, both checks return false because the stored value is "none".
 */
using UnityEngine;

public static class LoginTypeData {
    public static bool IsFacebook() {
        return getLoginType() == "facebook";
    }

    public static bool IsGuest() {
        return getLoginType() == "daltaLin";
    }

    public static void LogFacebookLogin() {
        PlayerPrefs.SetString("LastLoginType", "facebook");
    }

    public static void LogGuestLogin() {
        PlayerPrefs.SetString("LastLoginType", "daltaLin");
    }

    public static void ClearLoginData() {
        PlayerPrefs.SetString("LastLoginType", "none");
    }

    private static string getLoginType() {
        return PlayerPrefs.GetString("LastLoginType", "none");
    }
}
