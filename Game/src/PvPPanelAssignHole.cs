using System;
using JALRERA.Logic.Framework;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Hole-call buttons. Only one call is accepted per ShowHoles, and the power slider stays locked
/// until a hole is chosen.
/// </summary>
public class PvPPanelAssignHole : MonoBehaviour
{
    public Button[] holeBtns;
    private bool hasInit;
    public bool selectEnd = true;
    public bool assignHolePanelCloseEnd = true;

    private string[] animNames = new string[] { "Anim_SelectHole-In", "Anim_SelectHole-Red-In",
                                                    "Anim_SelectHole-Out", "Anim_SelectHole-Red-Out"};

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void ShowHoles()
    {
        gameObject.SetActive(true);
        selectEnd = false;
        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelPowerSlider.SetPowerSlideEnable(false);

        // Button positions are worked out once, on first show, because the hole centres come from
        // the match resources.
        if(!hasInit)
        {
            InitBtnPos();
        }

        btnPlayAnim(-1, animNames[0]);
    }

    private void InitBtnPos()
    {
        List<Vector3> holeCenters = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.holeCenterPosList;

        Vector3 screenPoint = Vector3.zero;
        Vector3 pos = Vector3.zero;
        Camera uiCamera = SingleClass<UIMgr>.GetInstance().GetUICamera();

        // Assumes holeBtns has at least as many entries as holeCenterPosList.
        for (int i = 0; i < holeCenters.Count; i++)
        {
            screenPoint = Camera.main.WorldToScreenPoint(holeCenters[i]);
            pos = uiCamera.ScreenToWorldPoint(screenPoint);
            holeBtns[i].transform.localPosition = transform.parent.worldToLocalMatrix.MultiplyPoint3x4(pos);
        }

        hasInit = true;
    }

    /// <summary>
    /// The hole id comes from the button name after the first '_'. For example, "Hole_3" gives 3,
    /// which must match the button's index.
    /// </summary>
    public void ClickHolesBtn(UnityEngine.Object holeButton)
    {
        // Clicks after a hole is chosen are ignored until the next ShowHoles.
        if (selectEnd)
        {
            return;
        }

        int holeID = int.Parse(holeButton.name.Split('_')[1]);

        SingleClass<BallOneHit>.GetInstance().callHoleID = holeID;
        SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendSelectHoleMessage();

        // The chosen button keeps its current state while the others play the red-in animation.
        btnPlayAnim(holeID, animNames[1]);

        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelPowerSlider.SetPowerSlideEnable(true);

        selectEnd = true;
        // Keeps table touch blocked until the next touch start clears the flag.
        assignHolePanelCloseEnd = false;
    }

    /// <summary>
    /// Out-of-range indices are ignored. The chosen hole plays the normal-in animation and the
    /// others play red-in.
    /// </summary>
    public void SelectOneHole(int holeIndex)
    {
        if (holeIndex < 0 || holeIndex >= holeBtns.Length)
        {
            return;
        }

        gameObject.SetActive(true);
        if (!hasInit)
        {
            InitBtnPos();
        }
        holeBtns[holeIndex].GetComponent<Animator>().Play(animNames[0]);
        btnPlayAnim(holeIndex, animNames[1]);
    }

    public void ShowHitEndAnim()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        if (!hasInit)
        {
            InitBtnPos();
        }

        // callHoleID may be out of range. btnPlayAnim then animates every button, and the bounds
        // check skips the single one.
        int holeID = SingleClass<BallOneHit>.GetInstance().callHoleID;

        btnPlayAnim(holeID, animNames[3]);
        if (holeID >= 0 && holeID < holeBtns.Length)
        {
            holeBtns[holeID].GetComponent<Animator>().Play(animNames[2]);
        }
    }

    /// <summary>
    /// A negative exceptID animates every button.
    /// </summary>
    private void btnPlayAnim(int exceptID, string animName)
    {
        for (int i = 0; i < holeBtns.Length; i++)
        {
            if (exceptID == i)
            {
                continue;
            }
            holeBtns[i].GetComponent<Animator>().Play(animName);
        }
    }

}
