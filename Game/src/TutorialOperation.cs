/*
 * Moves the tutorial forward by listening to player input and to events from the ball-placement
 * and sight-line objects it is given. Step 0 ends when the white ball is moved once. Step 1 ends
 * on a click without a drag inside the allowed area, which shows the aim and guide lines and
 * starts aiming. Step 2 ends when the aim points within one degree of the tutorial's target ball.
 * The dragged flag is shared across input calls, so OnPointerDown must run before OnDrag and
 * OnPointerUp for each touch.
 */
using System;
using UnityEngine;

public class TutorialOperation
{
    MatchOperation matchOperation;
    PutWhiteBallOperation putWhiteBallOperation;
    SightOperation sightOperation;
    SightLine sightLine;

    // For in tutorial, return false if not in tutorial
    bool inTutorial => SingleClass<FightMgr>.GetInstance().matchInformation.isTutorial;
    /// <summary>
    /// Cosine of 1 degree, about 0.99985. A dot product of two unit vectors at or above this means
    /// they are at most 1 degree apart, while 2 degrees gives about 0.99939 and fails.
    /// </summary>
    static float cos1Degree = Mathf.Cos(1f *Mathf.Deg2Rad);


    /// <summary>
    /// Reset on pointer down and set by any drag, so a press that moved the pointer does not count
    /// as a tutorial click.
    /// </summary>
    bool dragged;

    public TutorialOperation( MatchOperation matchOperation, PutWhiteBallOperation putWhiteBallOperation, SightOperation sightOperation, SightLine sightLine)
    {
        this.matchOperation = matchOperation;
        this.putWhiteBallOperation = putWhiteBallOperation;
        this.sightOperation = sightOperation;
        this.sightLine = sightLine;
        // These handlers are attached for the whole life of this object and check the tutorial
        // step themselves before acting.
        putWhiteBallOperation.moveOnceEvent += whiteBallMoved;
        sightLine.sightPositionChanged += sightLineMoved;
    }
    public void OnPointerDown()
    {
        dragged = false;
    }
    public void OnDrag()
    {
        dragged = true;
    }
    public void OnPointerUp(Vector3 hitPosition)
    {
        // Only a plain click during tutorial step 1 is handled; drags and clicks in other steps
        // are ignored.
        if (!inTutorial || ToturialPanel.toturialStep != 1 || dragged)
            return;
        if (ToturialPanel.IsClickInLegalArea(hitPosition))
        {
            PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
            pvpPanel.NextAnim();
            matchOperation.ShowSightLine(ToturialPanel.clickPos, false);

            var targetPos = ToturialPanel.clickBallPos;
            var matchResource = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
            // The first entry of moveBallList is used as the cue ball, and a missing hit is
            // treated as impossible, so it throws.
            if (!MatchOperation.getBallPathHit(matchResource.moveBallList[0], targetPos - matchResource.moveBallList[0].transform.position, out var hit))
                throw new Exception("Guide line not hit a thing, should never happen.");
            // The hit point is the ball position plus the unit direction times the hit distance,
            // for example a ball at (0,0,0), a target at (3,0,4) and distance 2 give (1.2,0,1.6).
            var hitPoint = (targetPos - matchResource.moveBallList[0].transform.position).normalized * hit.distance + matchResource.moveBallList[0].transform.position;
            (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelTutorialGuideline.ShowGuideLines(true);
            (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelTutorialGuideline.Sight(matchResource.moveBallList[0].transform.position, hitPoint, hit, SingleClass<BallOneMatch>.GetInstance().GetCurrCueConfig().aimPercentage);
            sightOperation.Begin();
        }
    }
    /// <summary>
    /// Repeats the guide-line steps of OnPointerUp as a static call, without any tutorial-step or
    /// drag checks.
    /// </summary>
    public static void EnableTutorialGuideLine(Vector3 hitPosition)
    {
        var matchResource = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
        if (!MatchOperation.getBallPathHit(matchResource.moveBallList[0], hitPosition - matchResource.moveBallList[0].transform.position, out var hit))
            throw new Exception("Guide line not hit a thing, should never happen.");
        var hitPoint = (hitPosition - matchResource.moveBallList[0].transform.position).normalized * hit.distance + matchResource.moveBallList[0].transform.position;
        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelTutorialGuideline.ShowGuideLines(true);
        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).pvpPanelTutorialGuideline.Sight(matchResource.moveBallList[0].transform.position, hitPoint, hit, SingleClass<BallOneMatch>.GetInstance().GetCurrCueConfig().aimPercentage);
    }
    void whiteBallMoved()
    {
        if (!inTutorial || ToturialPanel.toturialStep != 0)
            return;
        PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        pvpPanel.NextAnim();
        putWhiteBallOperation.Stop();
    }
    void sightLineMoved(Vector3 sightPosition)
    {
        if (!inTutorial || ToturialPanel.toturialStep != 2)
            return;

        var matchResource = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource;
        // Both directions are normalized, so their dot product is the cosine of the angle between
        // them.
        Vector3 nowSightLineDirection = (sightPosition - matchResource.whiteBallPosition).normalized;
        Vector3 correctSightLineDirection = (ToturialPanel.clickBallPos - matchResource.whiteBallPosition).normalized;
        if (cos1Degree <= Vector3.Dot(nowSightLineDirection, correctSightLineDirection))
        {
            PvPPanel pvpPanel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
            pvpPanel.NextAnim();
            pvpPanel.pvpPanelPowerSlider.SetPowerSlideEnable(true);

            pvpPanel.pvpPanelTutorialGuideline.ShowGuideLines(false);
            sightOperation.Stop();
            // The sight line is moved to the target ball one frame later, after this handler has
            // returned, rather than while the sight-position event is still being handled.
            CoroutineRunner.RunCoroutine(moveSightLineToCorrectPosition());
        }
    }
    System.Collections.IEnumerator moveSightLineToCorrectPosition()
    {
        yield return null;
        sightLine.DirectChange(ToturialPanel.clickBallPos);
    }
}
