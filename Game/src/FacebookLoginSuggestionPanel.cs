/*
 * Lets the player choose Facebook or guest login. Each button plays a sound, stores which login to
 * run and triggers FadeOut. The animation then calls FadeOutAnimationEnd, which runs the stored
 * action. That action waits for the end of the frame, shows loading, starts the login through the
 * LoginService given to Initialize, and pops the panel. The back button maps to guest login.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// This is presenter for the FacebookLoginPanel (game object)
/// </summary>
public class FacebookLoginSuggestionPanel : MonoBehaviour
{

    private Action fadeoutEndAction;
    private LoginService loginService;

    public void Initialize(LoginService loginService)
    {
        this.loginService = loginService;
    }

    public void LoginFacebook()
    {
        GameSound.Play(default(GameSoundType));
        this.fadeoutEndAction = loginFacebook;
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    public void LoginAsGuest()
    {
        GameSound.Play(default(GameSoundType));
        this.fadeoutEndAction = loginAsGuest;
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    /// <summary>
    /// This method is called by Animator
    /// </summary>
    public void FadeOutAnimationEnd()
    {
        // This is null until a button is pressed, so an animation end reached earlier does
        // nothing; if both buttons are pressed, the last one wins.
        if (this.fadeoutEndAction != null)
        {
            this.fadeoutEndAction();
        }
    }

    private void loginAsGuest()
    {
        // Initialize must be called before the fade ends, or this throws.
        if (this.loginService == null)
        {
            throw new System.Exception("LoginService object is missing!");
        }

        StartCoroutine(this._loginAsGuest());
    }

    IEnumerator _loginAsGuest()
    {
        yield return new WaitForEndOfFrame();
        Loading.Start();
        loginService.InitiateLoginAsGuest();
        SingleClass<UIMgr>.GetInstance().PopPanel();
    }

    private void loginFacebook()
    {
        if (this.loginService == null)
        {
            throw new System.Exception("LoginService object is missing!");
        }

        StartCoroutine(this._loginFacebook());
    }

    IEnumerator _loginFacebook()
    {
        yield return new WaitForEndOfFrame();
        Loading.Start();
        loginService.InitiateLoginAsFacebook();
        SingleClass<UIMgr>.GetInstance().PopPanel();
    }

    void Awake()
    {
        this.GetComponent<BackButtonHandler>().SetHandler(LoginAsGuest);
    }
}
