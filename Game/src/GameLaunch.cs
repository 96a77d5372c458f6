/*
 * Boots the game in Start and then drives per-frame work: fight updates, the back key and delayed
 * tasks. Start applies input, frame-rate and sleep settings, registers server-response handlers,
 * loads UI and sprite resources, shows the login panel (and the update panel if needed), and
 * finally initializes the PVP SDK. Focus and quit hooks report analytics during a match, and a
 * long absence from an AI match ends it.
 */
using System;
using UnityEngine;
using PVPSdk;

public class GameLaunch : MonoBehaviour
{
    public static GameLaunch instance;

    public NonMatchNetworkProblemHandler nonMatchNetworkProblemHandler { get; private set; }

    void Start()
    {
        Input.multiTouchEnabled = false;

        nonMatchNetworkProblemHandler = new NonMatchNetworkProblemHandler();
        instance = this;
        Application.targetFrameRate = 60;
        Application.runInBackground = true;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Handlers are attached to the SDK's register here, before PVPGlobal.Init runs at the end
        // of Start.
        SingleClass<ServerResponse>.GetInstance().RegisterAction();

        SingleClass<UIMgr>.GetInstance().InitUIRes();
        
        SingleClass<CacheMgr>.GetInstance().InitSprite();
        EnterGame();

        PVPGlobal.Init("YOUR_PVP_APP_KEY");
    }

    void Update()
    {
        SingleClass<FightMgr>.GetInstance().Update();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            var manager = SingleClass<UIMgr>.GetInstance();
            // UIMgr gets the first chance to consume the back key; only when it reports false does
            // the SDK integration handle it.
            if (!manager.HandleBackButton())
            {
                SDKIntergration.BackButtonPressed();
            }
        }

        DelayTaskList.instance.Update();
    }

    float loseFocusTime;
    void OnApplicationFocus(bool focus)
    {
        var match = SingleClass<BallOneMatch>.GetInstance();

        // Everything below applies only to an AI match that has started; in any other state focus
        // changes are ignored.
        if (!(match.gameStart && match.isAIMatch))
        {
            return;
        }

        if (focus)
        {
            // A zero time means focus was never lost. Example: focus lost at 30 s and regained at
            // 200 s gives 170 s, over 120, so the match is ended with GameSet(false).
            if (loseFocusTime != 0f && Time.realtimeSinceStartup - loseFocusTime > 120f)
            {
                match.GameSet(false);
            }
        }
        else
        {
            loseFocusTime = Time.realtimeSinceStartup;

            if (match.inMatch)
            {
                GameAnalytics.instance.CustomEvent("GameLoseFocus");
            }
        }
    }

    void OnApplicationQuit()
    {
        if (SingleClass<BallOneMatch>.GetInstance().inMatch)
        {
            GameAnalytics.instance.CustomEvent("ShutDownInMatch");
        }
    }

    private void EnterGame()
    {
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel, null);

        if (versionLessThan(Application.version, SDKIntergration.LatestGameVersion()))
        {
            SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.UpdatePanel, null);
        }
    }

    /// <summary>
    /// Compares dot-separated numeric parts left to right, treating missing trailing parts as 0.
    /// Examples: 1.2 vs 1.2.1 reaches the extra part, 0 &lt; 1, and returns true; 1.10 vs 1.9
    /// returns false because 10 &gt; 9; equal versions return false. A part that fails to parse
    /// logs a warning and yields false, so the update panel is not shown.
    /// </summary>
    private bool versionLessThan(string version1, string version2)
    {
        Debug.Log(string.Format("Compare version1: {0}, version2: {1}", version1, version2));
        try
        {
            var nums1 = version1.Split('.');
            var nums2 = version2.Split('.');

            var len = Mathf.Min(nums1.Length, nums2.Length);
            for (int i = 0; i < len; i++)
            {
                int num1 = int.Parse(nums1[i]);
                int num2 = int.Parse(nums2[i]);
                if (num1 != num2)
                {
                    return num1 < num2;
                }
            }
            
            var maxLength = Mathf.Max(nums1.Length, nums2.Length);
            if (maxLength != len)
            {
                for (int i = len; i < maxLength; i++)
                {
                    int num1 = 0;
                    int num2 = 0;
                    if (i < nums1.Length)
                    {
                        num1 = int.Parse(nums1[i]);
                    }
                    if (i < nums2.Length)
                    {
                        num2 = int.Parse(nums2[i]);
                    }

                    if (num1 != num2)
                    {
                        return num1 < num2;
                    }
                }
            }
        }
        catch (Exception)
        {
            Debug.LogWarning("Compare version end with exception.");
        }

        return false;
    }
}
