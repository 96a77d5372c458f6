/*
 * Routes the local player's touch input during a match to either white-ball placement or shot
 * aiming, and keeps the on-screen guide line in step with the aim point. The constructor wires the
 * parts together. Sight-position changes redraw the guide, a ball hit stops aiming and placement
 * and hides the guide, placement start hides it and placement end shows it, and each next hit
 * clears the shown flag. A press decides the route: putWhiteBallActive is set in OnPointerDown and
 * then read by OnDrag and OnPointerUp. Update advances both operations each frame and streams the
 * aim point over the network while aiming runs. HitBall starts the shot.
 */
using UnityEngine;
using Pvp;

public class MatchOperation
{
    /// <summary>
    /// Bit mask that selects only physics layer 8, so the press raycast in OnPointerDown ignores
    /// balls and colliders on every other layer.
    /// </summary>
    int clickableBallLayer = 1 << 8;
    SightLine sightLine;
    SightOperation sightOperation;
    TutorialOperation tutorialOperation;

    /// <summary>
    /// Construction order matters: sightLine must exist before sightOperation, and the placement
    /// operation before tutorialOperation, since each is passed to the next.
    /// </summary>
    public MatchOperation()
    {
        putWhiteBallOperation = new PutWhiteBallOperation();

        sightLine = new SightLine();
        sightOperation = new SightOperation(sightLine);
        tutorialOperation = new TutorialOperation(this, putWhiteBallOperation, sightOperation, sightLine);

        sightLine.sightPositionChanged += UpdateSightLine;
        
        SingleClass<BallOneMatch>.GetInstance().nextHitEvent += cleanSightLineShowFlag;
        SingleClass<BallOneHit>.GetInstance().hitBallEvent += disableSightOperation;
        SingleClass<BallOneHit>.GetInstance().hitBallEvent += disableSightLine;

        putWhiteBallOperation.putWhiteBallBeginEvent += beginPutWhiteBall;
        putWhiteBallOperation.putWhiteBallEndEvent += enableSightLine;
    }

    /// <summary>
    /// Set true by ShowSightLine and false whenever the match raises its next-hit event.
    /// </summary>
    public bool isSightLineShown
    {
        get;
        private set;
    }

    /// <summary>
    /// Toggled only by EnableLocalPlayerHitBall and DisableLocalPlayerHitBall.
    /// </summary>
    public bool iHitBall
    {
        get;
        private set;
    }

    public PutWhiteBallOperation putWhiteBallOperation
    {
        get;
        private set;
    }

    public Vector3 sightPosition
    {
        get
        {
            return sightLine.sightPosition;
        }
    }

    /// <summary>
    /// Written only when the guide spherecast misses, so Update keeps drawing the failing ray in
    /// the scene view after the miss.
    /// </summary>
    private Vector3 problemRayPoint;
    private Vector3 problemRayDirection;

    public void Update()
    {
        sightLine.Update();
        putWhiteBallOperation.Update();

        // The aim point is sent every frame while aiming is in progress, not only when it changes.
        if(sightOperation.processing)
        {
            FightMgr.GetInstance().ballLogic.matchNetwork.SendSightPosition(sightLine.sightPosition, false);
        }

        Debug.DrawRay(problemRayPoint, problemRayDirection, Color.green);
    }

    public void EnableLocalPlayerHitBall()
    {
        iHitBall = true;
    }

    public void DisableLocalPlayerHitBall()
    {
        iHitBall = false;
    }

    /// <summary>
    /// In a tutorial only aiming starts, with no placement and no auto-aim. Otherwise placement
    /// begins, aiming starts as the local player via ShowSightLine, and the AI helper picks an
    /// initial aim, which differs on beginner tables.
    /// </summary>
    public void EnablePutWhiteBall()
    {
        if (FightMgr.GetInstance().matchInformation.isTutorial)
        {
            sightOperation.Begin();
        }
        else
        {
            putWhiteBallOperation.Begin(false);
            // Reset so a flag left by an earlier press cannot send the next drag to placement.
            putWhiteBallActive = false;

            ShowSightLine(Vector3.zero, true);
            if (FightMgr.GetInstance().battleConfig.IsBeginnerTable())
            {
                AIBrain.AutoAimInBag(5);
            }
            else
            {
                AIBrain.AutoAimNonInBag();
            }
        }
    }

    /// <summary>
    /// True only when a press during placement landed on the clickable ball layer; it picks who
    /// gets the drag and release, and is cleared on release.
    /// </summary>
    bool putWhiteBallActive;
    public void OnPointerDown()
    {
        PvPPanel pvpPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.EasyTouchStart();
        }

        // when put ball operation, only handle ball zone, then the PutWhiteBallOperation will deal with table zone, or nothing will do.
        if (putWhiteBallOperation.processing)
        {
            // A press that misses layer 8 leaves this false, so the gesture aims the cue even
            // while placement is running.
            putWhiteBallActive = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), Mathf.Infinity, clickableBallLayer);
        }

        // Input is dispatched only while aiming is processing, so placement drags also depend on
        // sightOperation running.
        if (sightOperation.processing)
        {
            if (putWhiteBallActive)
            {
                putWhiteBallOperation.OnPointerDown();
            }
            else
            {
                sightOperation.OnPointerDown();
            }
        }

        // The tutorial sees every press, whichever operation handled it.
        tutorialOperation.OnPointerDown();
    }

    public void OnPointerUp()
    {
        // When the camera ray hits nothing, hitName stays null and the position is Vector3.zero;
        // both are passed on unchanged.
        string hitName = null;
        Vector3 screenHitPos = getMainCameraHitPos(ref hitName);
        if (sightOperation.processing)
        {
            if (putWhiteBallActive)
            {
                // Cleared before forwarding so the next press tests the ball layer again.
                putWhiteBallActive = false;
                putWhiteBallOperation.OnPointerUp(hitName, screenHitPos);
            }
            else
            {
                sightOperation.OnPointerUp(screenHitPos);
            }
        }

        tutorialOperation.OnPointerUp(screenHitPos);
    }

    public void OnDrag()
    {
        string hitName = null;
        Vector3 screenHitPos = getMainCameraHitPos(ref hitName);
        if (sightOperation.processing)
        {
            if (putWhiteBallActive)
            {
                putWhiteBallOperation.OnDrag(hitName, screenHitPos);
            }
            else
            {
                sightOperation.OnDrag(screenHitPos);
            }
        }

        tutorialOperation.OnDrag();
    }

    // remove opponent's sight line
    void cleanSightLineShowFlag(int round)
    {
        isSightLineShown = false;
    }

    /// <summary>
    /// Shows the guide lines and draws them toward hitPosition, then snaps sightLine straight to
    /// that point. The power slider's flag and the start of aiming both follow
    /// localPlayerOperation, so an opponent's line is shown without taking local input.
    /// </summary>
    public void ShowSightLine(Vector3 hitPosition, bool localPlayerOperation)
    {
        isSightLineShown = true;

        PvPPanel pvpPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.pvpPanelGuideline.ShowGuideLines(true);
        }

        UpdateSightLine(hitPosition);

        if (pvpPanel != null)
        {
            pvpPanel.pvpPanelPowerSlider.ShowPowerSlider(localPlayerOperation);
        }

        sightLine.DirectChange(hitPosition);

        if (localPlayerOperation)
        {
            sightOperation.Begin();
        }
    }

    /// <summary>
    /// Subscribed to the placement-end event, so guide lines come back once the white ball is put
    /// down.
    /// </summary>
    void enableSightLine()
    {
        PvPPanel pvpPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        pvpPanel.pvpPanelGuideline.ShowGuideLines(true);
    }

    void disableSightLine()
    {
        PvPPanel pvpPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        pvpPanel.pvpPanelGuideline.ShowGuideLines(false);
    }

    /// <summary>
    /// The ball position argument is ignored; starting placement only hides the guide lines.
    /// </summary>
    void beginPutWhiteBall(Vector2 whiteBallPosition)
    {
        disableSightLine();
    }

    /// <summary>
    /// Does nothing before the balls exist, since moveBallList is null until InitFightRes and after
    /// Clear. Slot 0 is the white ball. On a miss it logs, records the ray for Update to draw, and
    /// leaves the guide as it was.
    /// </summary>
    public void UpdateSightLine(Vector3 worldHitPos)
    {
        MatchResource res = FightMgr.GetInstance().ballLogic.matchResource;
        if (res.moveBallList == null)
        {
            return;
        }

        // Flattens the target to ball-centre height so the sweep runs level with the table.
        worldHitPos.y = ColliderMgr.BALL_RADIUS;
        RaycastHit hit;
        if (!getBallPathHit(res.moveBallList[0], worldHitPos - res.moveBallList[0].transform.position, out hit))
        {
            Debug.LogWarning("Guide line not hit a thing, should never happen.");
            problemRayPoint = res.moveBallList[0].transform.position;
            problemRayDirection = worldHitPos - res.moveBallList[0].transform.position;

            Debug.Log(string.Format("Problem ray point {0}, direction {1}", problemRayPoint, problemRayDirection));
            return;
        }

        // Point along the aim where the white ball's centre sits at first contact. Example: cue at
        // (0, r, 0), target (2, r, 0), hit.distance 1.5 gives (1.5, r, 0).
        Vector3 worldHit = (worldHitPos - res.moveBallList[0].transform.position).normalized * hit.distance + res.moveBallList[0].transform.position;
        PvPPanel pvpPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvpPanel != null)
        {
            pvpPanel.pvpPanelGuideline.Sight(res.moveBallList[0].transform.position, worldHit, hit, BallOneMatch.GetInstance().GetCurrCueConfig().aimPercentage);
        }
    }

    public void RefreshSightLine()
    {
        sightLine.TriggerUpdate();
    }

    public void MoveSightLine(Vector3 newPosition)
    {
        sightLine.MoveTo(newPosition);
    }

    public void ChangeSightLine(Vector3 newPosition)
    {
        sightLine.DirectChange(newPosition);
    }

    /// <summary>
    /// Returns without shooting when the white ball is missing or hitPosition is Vector3.zero, the
    /// value getMainCameraHitPos gives on a miss. Otherwise it sets up pot tracking and power,
    /// stops placement, and then starts the physics run.
    /// </summary>
    public void HitBall(float power, Vector3 hitPosition)
    {
        MatchResource res = FightMgr.GetInstance().ballLogic.matchResource;
        if (res.moveBallList[0] == null ||
           hitPosition == Vector3.zero)
        {
            return;
        }

        Debug.Log("power = " + power);
        BallOneHit.GetInstance().BeginCalcOnePot();
        BallOneHit.GetInstance().AfterBallHit();
        BallOneMatch.GetInstance().SetPower(power);

        // Expand whiteline
        res.ExpandWhiteLineXToTableRightside();

        // not allow use put ball again after hit ball
        putWhiteBallOperation.Stop();

        // count ball pot info
        if (BallOneMatch.GetInstance().isLocalPlayerTurn && !BallOneMatch.GetInstance().isOfflineMatch)
        {
            GameStatistic.localStatistic.ballPotCount = GameStatistic.localStatistic.ballPotCount + 1;
        }

        ColliderMgr.GetInstance().BallCaculateBegin(power, hitPosition);
        GameSound.Play(GameSoundType.ShootHigh);
    }

    public void Stop()
    {
        putWhiteBallOperation.Stop();
        sightOperation.Stop();
    }

    /// <summary>
    /// Raycasts against all layers; on a miss hitName keeps its incoming value.
    /// </summary>
    Vector3 getMainCameraHitPos(ref string hitName)
    {
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        if (Physics.Raycast(camRay, out hit))
        {
            hitName = hit.transform.name;
            return hit.point;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Subscribed to the ball-hit event, so no touch is routed to aiming or placement while balls
    /// are moving.
    /// </summary>
    void disableSightOperation()
    {
        sightOperation.Stop();
        putWhiteBallOperation.Stop();
    }

    /// <summary>
    /// Sweeps a sphere of ball radius from the ball's centre, up to 20 units along direction; also
    /// used statically outside an instance.
    /// </summary>
    public static bool getBallPathHit(MoveBall ball, Vector3 direction, out RaycastHit hit)
    {
        return Physics.SphereCast(ball.transform.position, ColliderMgr.BALL_RADIUS, direction, out hit, 20f);
    }
}
