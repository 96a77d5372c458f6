/*
 * Runs the ball-in-hand step. Begin puts a dropped cue ball back and can show the hand, pointer
 * calls mark a drag, and Update moves the ball to the latest valid touch. Each move is clamped to
 * the table's inside region, cut at the white line, and is refused with a prohibit icon where the
 * ball would overlap another ball. Events report the start of a drag, each accepted move, whether
 * a drag moved the ball at all, and its end, so other parts such as the network side can follow.
 */
using System;
using UnityEngine;

/// <summary>
/// Ball in hand: while it runs, the cue ball can be dragged to any free spot left of the white
/// line (the whole table once the break is made).
/// </summary>
public class PutWhiteBallOperation
{
    public event Action<Vector2> putWhiteBallBeginEvent;
    public event Action putWhiteBallEndEvent;
    public event Action<Vector2> whiteBallMoveEvent;
    // The first move of one drag.
    public event Action moveOnceEvent;

    private bool dragging;
    /// <summary>
    /// Cleared at pointer down and set by each accepted move; it decides whether moveOnceEvent
    /// fires at pointer up.
    /// </summary>
    private bool moved;
    /// <summary>
    /// Only the latest drag point is kept between updates; Update clears this flag when it applies
    /// the point.
    /// </summary>
    private bool haveDragPosition;
    private Vector3 dragPosition;

    public bool processing { get; private set; }

    private MatchResource matchResource
    {
        get { return SingleClass<FightMgr>.GetInstance().ballLogic.matchResource; }
    }

    public void Begin(bool showHand)
    {
        // processing is set first; OnPointerDown does nothing until it is true.
        processing = true;
        PutBackWhiteBall();
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (showHand && pvpPanel != null)
        {
            pvpPanel.ShowPutBallHand(true, matchResource.whiteBall.transform.position);
        }
    }

    public void Stop()
    {
        processing = false;
        dragging = false;
        showProhibit(false, Vector2.zero);
    }

    // Drags are applied once per frame.
    public void Update()
    {
        if (!dragging || !haveDragPosition)
        {
            return;
        }
        haveDragPosition = false;
        moveTo(ColliderMgr.WorldToBallPlane(dragPosition));
    }

    public void OnPointerDown()
    {
        if (!processing)
        {
            return;
        }
        dragging = true;
        moved = false;
        if (putWhiteBallBeginEvent != null)
        {
            putWhiteBallBeginEvent(matchResource.whiteBall.ballPlanePosition);
        }
    }

    public void OnDrag(string hitName, Vector3 hitPosition)
    {
        // A touch off the table, or through it to the floor, is ignored.
        if (!dragging || hitName == null || matchResource.IsPointUnderTable(hitPosition) ||
            matchResource.IsPointOutsideTable(ColliderMgr.WorldToBallPlane(hitPosition)))
        {
            return;
        }
        dragPosition = hitPosition;
        haveDragPosition = true;
    }

    public void OnPointerUp(string hitName, Vector3 hitPosition)
    {
        if (!dragging)
        {
            return;
        }
        // The release point counts as a last drag and is applied now, not on a later update,
        // before dragging ends.
        OnDrag(hitName, hitPosition);
        Update();
        dragging = false;
        showProhibit(false, Vector2.zero);
        // moveOnceEvent fires at most once per drag and only if the ball moved;
        // putWhiteBallEndEvent fires after every drag that began.
        if (moved && moveOnceEvent != null)
        {
            moveOnceEvent();
        }
        if (putWhiteBallEndEvent != null)
        {
            putWhiteBallEndEvent();
        }
    }

    /// <summary>
    /// A cue ball that dropped comes back at its starting spot, or the nearest free spot behind it.
    /// </summary>
    public void PutBackWhiteBall()
    {
        var res = matchResource;
        // A ball still on the table keeps its spot.
        if (res.whiteBall.isOnTable)
        {
            return;
        }
        Rect region = placeRegion();
        // The search starts at the white line, or at the region's right edge if that is smaller,
        // on putBallPoint's row. It then steps left one diameter at a time while the spot overlaps
        // a ball. Example: diameter 1, start 10, xMin 2 tries 10, 9 and so on down to 3, and the
        // loop ends at 3 whether or not that spot is free.
        Vector2 pos = new Vector2(Mathf.Min(res.whiteLineX, region.xMax), res.putBallPoint.y);
        while (res.IsOverlapAnyNonWhiteBall(pos) && pos.x - ColliderMgr.BALL_DIAMETER > region.xMin)
        {
            pos.x -= ColliderMgr.BALL_DIAMETER;
        }
        res.ChangeWhiteBallPosition(ColliderMgr.BallPlaneToWorld(pos));
    }

    private Rect placeRegion()
    {
        var res = matchResource;
        Rect inside = res.tableLogicPoints.tableInsideRegion;
        // The table's inside, cut on the right at whiteLineX: the area where the cue ball may be
        // placed.
        return Rect.MinMaxRect(inside.xMin, inside.yMin, Mathf.Min(inside.xMax, res.whiteLineX), inside.yMax);
    }

    private void moveTo(Vector2 pos)
    {
        var res = matchResource;
        Rect region = placeRegion();
        // Clamping first means a drag past the line or an edge slides the ball along it rather
        // than being ignored.
        pos.x = Mathf.Clamp(pos.x, region.xMin, region.xMax);
        pos.y = Mathf.Clamp(pos.y, region.yMin, region.yMax);
        // On an overlapping spot the icon is shown there and the ball stays where it was.
        if (res.IsOverlapAnyNonWhiteBall(pos))
        {
            showProhibit(true, pos);
            return;
        }
        showProhibit(false, pos);

        res.ChangeWhiteBallPosition(ColliderMgr.BallPlaneToWorld(pos));
        moved = true;
        if (whiteBallMoveEvent != null)
        {
            whiteBallMoveEvent(pos);
        }
        // The sight line is redrawn from the new cue ball spot.
        SingleClass<FightMgr>.GetInstance().ballLogic.ballOperation.RefreshSightLine();
    }

    private void showProhibit(bool show, Vector2 pos)
    {
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.ShowProhibitIcon(show, true, ColliderMgr.BallPlaneToWorld(pos));
        }
    }
}
