/*
 * Forwards EventSystem press, drag and release events to the match's ball operation handlers.
 * Begin and end drag do nothing; dragged is reset on enable and press and set on drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OperationObj : MonoBehaviour
{
    private bool dragged;

    public void Drag(BaseEventData data)
    {
        FightMgr.GetInstance().ballLogic.ballOperation.OnDrag();
        dragged = true;
    }

    public void BeginDrag(BaseEventData data)
    {

    }

    public void EndDrag(BaseEventData data)
    {

    }

    public void PointerUp(BaseEventData data)
    {
        FightMgr.GetInstance().ballLogic.ballOperation.OnPointerUp();
    }

    public void PointerDown(BaseEventData data)
    {
        FightMgr.GetInstance().ballLogic.ballOperation.OnPointerDown();
        dragged = false;
    }

    void OnEnable()
    {
        dragged = false;
    }
}
