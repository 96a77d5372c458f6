using UnityEngine;

/// <summary>
/// Aiming by touch: while it runs, a tap or a drag on the table turns the aim to that point.
/// </summary>
public class SightOperation
{
    private SightLine sightLine;

    public SightOperation(SightLine sightLine)
    {
        this.sightLine = sightLine;
    }

    public bool processing { get; private set; }

    public void Begin()
    {
        processing = true;
    }

    public void Stop()
    {
        processing = false;
    }

    public void OnPointerDown()
    {
    }

    public void OnDrag(Vector3 hitPosition)
    {
        aim(hitPosition);
    }

    public void OnPointerUp(Vector3 hitPosition)
    {
        aim(hitPosition);
    }

    // A touch on no collider (zero) or one the HUD holds (spin, pocket call, slider, menu) is ignored.
    private void aim(Vector3 hitPosition)
    {
        if (!processing || hitPosition == Vector3.zero)
        {
            return;
        }
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null && !pvpPanel.EasyTouchCanUse())
        {
            return;
        }
        sightLine.DirectChange(hitPosition);
    }
}
