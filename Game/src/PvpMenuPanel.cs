/*
 * Runs the in-match menu: one open flag drives the menu and its close background together, and
 * each toggle also closes the chat window. Buttons open the cue shop, the options panel, or a
 * leave confirmation whose confirm callback, WantLeave, stops the tutorial animation when
 * relevant, interrupts the match, leaves the room and reports the abandoned level to analytics.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PvpMenuPanel : MonoBehaviour {

    private bool openFlag = false;

    public GameObject menuPanel;
    public GameObject closeBg;

    public PvpChat chatWindow;

    public bool shown
    {
        get
        {
            return openFlag;
        }
    }

    /// <summary>
    /// The menu and its background always take the same state, so the background can close the menu
    /// through ClickClose.
    /// </summary>
    public void Toggle()
    {
        openFlag = !openFlag;

        menuPanel.SetActive(openFlag);
        closeBg.SetActive(openFlag);

        chatWindow.CloseWindow();
    }

    /// <summary>
    /// Nothing happens when the match is marked as offline outside a match, not even the tap sound.
    /// </summary>
    public void ClickCues()
    {
        if (!BallOneMatch.GetInstance().isOfflineOutsideMatch)
        {
            var shopPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null);
            shopPanel.panel.GetComponent<ShopPanel>().GoToCuePage();
            shopPanel.panel.GetComponent<ShopPanel>().DisableFreeChipButton();
            GameSound.Play(GameSoundType.Tap);
        }
    }

    public void ClickOption()
    {
        GameOptionPanel.OpenIngameOption();

        GameSound.Play(GameSoundType.Tap);
    }

    public void ClickLeave()
    {
        GameSound.Play(GameSoundType.Tap);
        TextConfigTable txtTable = RuntimeGameConfigs.instance.text;
        // WantLeave is passed as the confirm callback; the last callback is empty, so the dialog
        // closing leaves the menu as it is.
        ConfirmPanel.ShowConfirmMsg(txtTable.GetText(1127), txtTable.GetText(1242), txtTable.GetText(1198), WantLeave, null, obj => { });
    }

    void WantLeave(object param)
    {
        if (FightMgr.GetInstance().matchInformation.isTutorial)
        {
            ToturialPanel.reEnter = false;
            var pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
            pvpPanel.StopToturialAnim();
        }
        GameSound.Play(GameSoundType.BGM);
        GameSound.Stop(GameSoundType.Clock);
        // The match is interrupted before the room is left, and the analytics below read match and
        // battle state after both calls.
        BallOneMatch.GetInstance().Interrupt();
        FightMgr.GetInstance().LeaveRoom();


        if (BallOneMatch.GetInstance().isOfflineMatch)
        {
            GameAnalytics.instance.FailLevel("Pratice");
        }
        else
        {
            string level;
            // The level name is fixed for the first-singapore case and otherwise taken from the
            // battle config's name.
            if (FightMgr.GetInstance().firstSingapore)
            {
                level = "First-singapore";
            }
            else
            {
                level = FightMgr.GetInstance().battleConfig.name;
            }


            GameAnalytics.instance.FailLevel(level);
            GameAnalytics.instance.CustomEvent("AbortLevel", new Dictionary<string, object>()
            {{"Type", level}});
        }

        // This is reported in addition to the level events above, only for AI matches flagged as
        // tutorial.
        if (BallOneMatch.GetInstance().isAIMatch && AiMgr.GetInstance().isTutorial)
        {
            GameAnalytics.instance.CustomEvent("Tutorial", new Dictionary<string, object>()
            {
                {"Battle","AbortLevel"}
            });
        }
    }

    public void ClickClose()
    {
        Toggle();
    }

    /// <summary>
    /// Setting the flag to true before toggling makes every enable start with the menu and
    /// background closed and the chat window shut.
    /// </summary>
    void OnEnable()
    {
        openFlag = true;
        this.Toggle();
    }
}
