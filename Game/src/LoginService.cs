/*
 * Runs the login flow for guest and Facebook accounts on top of the PVP SDK and, once it succeeds,
 * routes the player into the first UI panel and hands out one-off rewards. A login starts with
 * InitiateLoginAsGuest or InitiateLoginAsFacebook, which end in OpLoginOrRegister. The SDK then
 * answers through loginOrRegisterResponse, which on success asks to connect to the game server.
 * connectedToGameServerEvent then calls LoginSuccess. Any error along the way calls loginFail. The
 * static serverTime and serverTicks estimate server time from the time recorded at the last
 * successful login.
 */
using UnityEngine;

using Facebook.Unity;

using PVP = PVPSdk.PVP;

public class LoginService
{
    /// <summary>
    /// Both callbacks may be left null and are checked before each call. loginSuccess fires from
    /// LoginSuccess after server time is recorded and before analytics and panel routing. loginFail
    /// fires on every error path, including SDK network errors.
    /// </summary>
    public System.Action loginSuccess;
    public System.Action loginFail;

    /// <summary>
    /// Set true only at the end of LoginSuccess and set false only in LogOut.
    /// </summary>
    public static bool loggedIn = false;

    /// <summary>
    /// Each new instance adds its own three SDK handlers, so Dispose must be called when it is
    /// dropped. Otherwise the SDK keeps the old instance alive, and every live instance reacts to
    /// the same login events.
    /// </summary>
    public LoginService()
    {
        PVPSdk.PVPGlobal.handlerRegister.loginOrRegisterResponseHandler += loginOrRegisterResponse;
        PVPSdk.PVPGlobal.handlerRegister.connectedToGameServerEventHandler += connectedToGameServerEvent;
        PVPSdk.PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler += networkError;
    }

    public void Dispose()
    {
        PVPSdk.PVPGlobal.handlerRegister.loginOrRegisterResponseHandler -= loginOrRegisterResponse;
        PVPSdk.PVPGlobal.handlerRegister.connectedToGameServerEventHandler -= connectedToGameServerEvent;
        PVPSdk.PVPGlobal.handlerRegister.gameServerNetworkErrorEventHandler -= networkError;
    }

    public void InitiateLoginAsGuest()
    {
        GameAnalytics.instance.CustomEvent("Login", new System.Collections.Generic.Dictionary<string, object> { { "Type", "JaneDoe" } });

        PVPSdk.Player.OpLoginOrRegister(PVP.LoginType.Guest, string.Empty, string.Empty, string.Empty, 0, 5);
    }

    public void InitiateLoginAsFacebook()
    {
        GameAnalytics.instance.CustomEvent("Login", new System.Collections.Generic.Dictionary<string, object> { { "Type", "Facebook" } });

        // On the first Facebook login the SDK is initialized first, and facebookInitializeComplete
        // requests the same user_friends permission. Later calls ask for it directly.
        if (!FB.IsInitialized)
        {
            FB.Init(facebookInitializeComplete);
        }
        else
        {
            System.Collections.Generic.List<string> permissions = new System.Collections.Generic.List<string>();
            permissions.Add("user_friends");

            FB.LogInWithReadPermissions(permissions, facebookLoginFinished);
        }
    }

    /// <summary>
    /// Base moment that serverTicks adds the server's second count to.
    /// </summary>
    private static System.DateTime server2ClientTime = new System.DateTime(1970, 1, 1, 8, 0, 0);
    private static int _getServerTime, _getServerTimeSinceStart;
    public static int serverTime
    {
        // Server seconds at login plus whole seconds elapsed since then. For example, a login
        // value of 1000 recorded at startup second 50, read at second 80, gives 1030. Before any
        // login both fields are 0, so this is just seconds since startup.
        get { return _getServerTime + ((int)Time.realtimeSinceStartup - _getServerTimeSinceStart); }
    }
    public static long serverTicks
    {
        // A DateTime tick is 100 ns, so 10,000,000 ticks make one second. The result can be passed
        // to new DateTime(ticks).
        get { return server2ClientTime.Ticks + serverTime * 10000000L; }
    }

    private void SetServerTime()
    {
        // Captures the SDK's login time and the local clock together, so serverTime can advance
        // from them without asking the server again.
        _getServerTime = (int)PVPSdk.PVPGlobal.lastLoginSuccessTime;
        _getServerTimeSinceStart = (int)Time.realtimeSinceStartup;
    }

    private void LoginSuccess()
    {
        SetServerTime();

        if (loginSuccess != null)
            loginSuccess();

        // Login types other than the three listed get no type log or "-ok" analytics event.
        switch (PVPSdk.PVPGlobal.player.loginType)
        {
            case (PVPSdk.PVP.LoginType.Facebook):
            case (PVPSdk.PVP.LoginType.FACEBOOK_2):
                LoginTypeData.LogFacebookLogin();
                GameAnalytics.instance.CustomEvent("Login", new System.Collections.Generic.Dictionary<string, object> { { "Type", "Facebook-ok" } });
                break;
            case (PVPSdk.PVP.LoginType.Guest):
                LoginTypeData.LogGuestLogin();
                GameAnalytics.instance.CustomEvent("Login", new System.Collections.Generic.Dictionary<string, object> { { "Type", "Guest-ok" } });
                break;
        }

        // The guide flag decides between the normal main-panel route and the tutorial welcome
        // panel.
        if (FrontEndUserData.guide)
            LoginEnterMainPanel();
        else
            TutorialEnterWelcomePanel();

        Loading.End();

        // In case of reconnecting from queueing
        if (PVPSdk.PVPGlobal.isInRoom)
        {
            PVPSdk.PVPGlobal.room.OpLeaveRoom(5f);
        }

        GameLaunch.instance.nonMatchNetworkProblemHandler.Enable();

        NetworkStatus.instance.Reset();

        // Set last, after all UI routing and network resets are done.
        loggedIn = true;
    }

    private static void TutorialEnterWelcomePanel()
    {
        UIMgr.GetInstance().ClearCachedShopPanel();
        UIMgr.GetInstance().ClearPanels();

        UIMgr.GetInstance().PushPanel(UIMgr.PanelType.WelcomePanel);
    }

    public static void TutorialEnterMainPanel()
    {
        FrontEndUserData.ReinitializeData();

        UIMgr.GetInstance().ClearCachedShopPanel();
        UIMgr.GetInstance().ClearPanels();

        UIMgr.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);
    }

    public static void LoginEnterMainPanel()
    {
        FrontEndUserData.ReinitializeData();

        UIMgr.GetInstance().ClearCachedShopPanel();
        UIMgr.GetInstance().ClearPanels();

        // When a free spin is available, the wheel panel is pushed instead of the main panel. The
        // whole daily-login, lastLoginTime and reward block is then skipped for this login.
        if (WheelSpin.HaveFreeSpin())
        {
            var basePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.WheelOfFortunePanel);
            basePanel.panel.GetComponent<WheelSpinPanel>().loginAutoPopup = true;
        }
        else
        {
            UIMgr.GetInstance().PushPanel(UIMgr.PanelType.MainPanel);

            // Compares local calendar dates, so only the first login of a new local day triggers
            // the daily-login handling.
            if (System.DateTime.Now.Date != FrontEndUserData.lastLoginTime.Date)
            {
                FrontEndUserData.statusData.LoginDateChange();

                // Players who have not paid go straight to the daily-login call. Paying players
                // see the current activity panel first when one is configured, and the daily-login
                // call runs as that panel's callback.
                if (!FrontEndUserData.chargedPlayer)
                {
                    Advertising.DailyLogin();
                }
                else
                {
					if (ActivityPanel.GetCurrActivityConfig() != null)
					{
						ActivityPanel.Show(() => { Advertising.DailyLogin(); });
					}
					else
					{
						Advertising.DailyLogin();
					}
                }
            }

            // Updated after the date check, so further logins on the same day skip the block
            // above.
            FrontEndUserData.lastLoginTime = System.DateTime.Now;

            deliverFacebookLoginReward();
            deliverVersionUpdateReward();
        }
    }

    public static void LogOut()
    {
        loggedIn = false;
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
        }
    }

    private static void deliverFacebookLoginReward()
    {
        // A one-time grant of 1000 chips and 5 gold. The flag is set after granting, so later
        // logins skip it.
        if (FB.IsLoggedIn && !FrontEndUserData.ownFacebookReward)
        {
            var chipReward = new GameMoney(1000, 0);
            var goldReward = new GameMoney(0, 5);

            GameCurrency.GetInstance().AddCurrency(chipReward + goldReward);

            NotifyPopper.GetCurrency(chipReward, RuntimeGameConfigs.instance.text.GetText(1788));
            NotifyPopper.GetCurrency(goldReward, RuntimeGameConfigs.instance.text.GetText(1788));

            FrontEndUserData.ownFacebookReward = true;
        }
    }

    private static void deliverVersionUpdateReward()
    {
        var versionLog = UserCustomDataGetter.LocalUser().loginVersionLog;

        // The reward needs an earlier version entry, so a first install logs its version without a
        // prize. After an update, the first login on the new version gets the configured
        // "UpdatePrize" amount of chips.
        if (versionLog.haveAnyVersionLog && !versionLog.currentVersionLoggedIn)
        {
            var moneyReward = new GameMoney(RuntimeGameConfigs.instance.constant.GetConstantIntValue("UpdatePrize"), 0);

            GameCurrency.GetInstance().AddCurrency(moneyReward);
            NotifyPopper.GetCurrency(moneyReward, RuntimeGameConfigs.instance.text.GetText(1789));
        }

        // Logging and uploading the current version makes the reward above happen once per
        // version.
        if (!versionLog.currentVersionLoggedIn)
        {
            versionLog.LogCurrentVersion();
            versionLog.Upload();
        }
    }

    // Configure callback delegates ////

    private void loginOrRegisterResponse(int errorCode)
    {
        // A nonzero code shows a message for the codes dealErrorCode knows, then reports failure
        // and stops the flow.
        if (errorCode != 0)
        {
            dealErrorCode(errorCode);

            if (loginFail != null)
                loginFail();

            return;
        }

        // Login success alone is not enough; the flow continues only through the game-server
        // connection, whose result arrives in connectedToGameServerEvent.
        if (PVPSdk.PVPGlobal.player != null)
        {
            Debug.Log("LOGIN: Player playerId " + PVPSdk.PVPGlobal.player.playerId);

            // Connect to game server
            PVPSdk.PVPGlobal.player.OpConnectGameServer();
        }
        else
        {
            Debug.LogWarning("LOGIN: LoginOrRegisterResponse success but player is null.");

            if (loginFail != null)
                loginFail();
        }
    }

    private void connectedToGameServerEvent(int errorCode)
    {
        if (errorCode != 0)
        {
            dealErrorCode(errorCode);

            if (loginFail != null)
                loginFail();

            return;
        }

        Debug.Log("LOGIN: Connected to game server.");

        // LoginSuccess runs only when the SDK has a local player after connecting.
        if (PVPSdk.PVPGlobal.localAppPlayer != null)
        {
            Debug.Log("LOGIN: localAppUser playerId " + PVPSdk.PVPGlobal.localAppPlayer.playerId + "\t" + UIMgr.GetInstance().currPanel);

            LoginSuccess();
        }
        else
        {
            Debug.LogWarning("LOGIN: Connected to game server but localAppPlayer is null.");

            if (loginFail != null)
                loginFail();
        }
    }

    private void dealErrorCode(int code)
    {
        TextConfigTable textConfigs = RuntimeGameConfigs.instance.text;

        // Only these two codes show a dialog. Any other error code fails with no message from
        // here.
        switch (code)
        {
            case 90001:
                ConfirmPanel.ShowConfirmMsg(textConfigs.GetText(1127), textConfigs.GetText(1014), textConfigs.GetText(1314), null, null, null, null);
                break;
            case 90000: ConfirmPanel.ShowConfirmMsg(textConfigs.GetText(1127), textConfigs.GetText(1009), textConfigs.GetText(1314), null, null, null, null);
                break;
        }
    }

    private void facebookInitializeComplete()
    {
        FB.ActivateApp();

        System.Collections.Generic.List<string> permissions = new System.Collections.Generic.List<string>();
        permissions.Add("user_friends");
        FB.LogInWithReadPermissions(permissions, facebookLoginFinished);
    }

    /// <summary>
    /// A non-empty error and a cancelled login both report failure. Only a logged-in result passes
    /// its access token on to the SDK.
    /// </summary>
    private void facebookLoginFinished(ILoginResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            Debug.LogWarning("LOGIN: Facebook login finished with error: " + result.Error);

            if (loginFail != null)
                loginFail();
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("LOGIN: Facebook login cancelled. Mod JaneDoe");

            if (loginFail != null)
                loginFail();
        }
        else
        {
            Debug.Log("Mod By JaneDoe. mods.example");
            // Facebook logins use the FACEBOOK_2 type with the token in the fourth argument, and
            // that type is handled alongside Facebook in LoginSuccess.
            PVPSdk.Player.OpLoginOrRegister(PVP.LoginType.FACEBOOK_2, string.Empty, string.Empty, result.AccessToken.TokenString, 0, 5);
        }
    }

    /// <summary>
    /// Called for any game-server network error, so loginFail can also fire after a login has
    /// already succeeded.
    /// </summary>
    private void networkError()
    {
        if (loginFail != null)
            loginFail();
    }
}
