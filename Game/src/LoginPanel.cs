/*
 * Drives the login screen. Each time the panel is enabled, it creates a fresh LoginService and
 * resets the manual-login flag. On first launch it hides the offline button. After a short wait,
 * it picks an automatic route based on the stored login type, unless the user has already clicked
 * a login button.
 */
using System;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using PVPSdk;
using UnityEngine;
using UnityEngine.UI;

public class LoginPanel : MonoBehaviour
{
    public GameObject offlineButton;
    bool manualLogin;
    LoginService loginService;

    /// <summary>
    /// Opens the Facebook suggestion window and passes it this panel's current LoginService.
    /// </summary>
    public void ClickLoginBtn()
    {
        manualLogin = true;
        GameSound.Play(GameSoundType.Btn);
        BasePanel fbPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FacebookWindowPanel, null);
        fbPanel.panel.GetComponent<FacebookLoginSuggestionPanel>().Initialize(loginService);
    }

    public void LoginFacebook()
    {
        manualLogin = true;
        GameSound.Play(GameSoundType.Btn);
        Loading.Start();
        Player.OpAutoLogin();
    }

    public void ClickEnterOffline()
    {
        SingleClass<FightMgr>.GetInstance().BeginPracticeOffline();
        GameSound.Play(GameSoundType.Btn);
    }

    /// <summary>
    /// Runs on the service's loginFail event. It closes the loading overlay and replays the login
    /// animation.
    /// </summary>
    void reset()
    {
        Loading.End();
        GetComponent<Animator>().SetTrigger("StartLogin");
    }

    void OnEnable()
    {
        loginService = new LoginService();
        loginService.loginFail += reset;

        manualLogin = false;

        // The flag defaults to 1, so the offline button is hidden only on the first enable ever.
        // After that the flag is stored as 0.
        bool firstLogin = ObscuredPrefs.GetInt("FirstLogin", 1) == 1;
        if(firstLogin)
        {
            offlineButton.SetActive(false);
            ObscuredPrefs.SetInt("FirstLogin", 0);
        }

        StartCoroutine(AutoLogin());

        GameLaunch.instance.nonMatchNetworkProblemHandler.Disable();
    }

    void OnDisable()
    {
        // The service is disposed here, and OnEnable creates a new one.
        loginService.Dispose();
    }

    /// <summary>
    /// Waits 0.5s, then polls every 0.5s until the login panel is on top. It then stops if a manual
    /// login has already started. Guests see the Facebook window, Facebook users log in
    /// automatically, and any other case or exception plays the login sound and animation.
    /// </summary>
    IEnumerator AutoLogin()
    {
        yield return new WaitForSeconds(0.5f);

        while (!SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.LoginPanel))
        {
            yield return new WaitForSeconds(0.5f);
        }

        if(manualLogin) yield break;

        try
        {
            if (LoginTypeData.IsGuest())
            {
                BasePanel fbPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FacebookWindowPanel, null);
                fbPanel.panel.GetComponent<FacebookLoginSuggestionPanel>().Initialize(loginService);
            }
            else if (LoginTypeData.IsFacebook())
            {
                LoginFacebook();
            }
            else
            {
                GameSound.Play(GameSoundType.Login);
                GetComponent<Animator>().SetTrigger("StartLogin");
            }
        }
        catch (Exception)
        {
            GameSound.Play(GameSoundType.Login);
            GetComponent<Animator>().SetTrigger("StartLogin");
        }
    }

    void AutoLoginFacebook()
    {
        Player.OpAutoLogin();
    }

    /// <summary>
    /// Destroys the panel two seconds after it starts.
    /// </summary>
    IEnumerator AnimatorEnd()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }
}
