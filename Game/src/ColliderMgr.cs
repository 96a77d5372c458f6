using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The physics of a shot: maps the table plane (x, z of the table) to the world and back, runs the
/// simulation on its thread and then plays its frames back on the balls.
/// </summary>
public class ColliderMgr : SingleClass<ColliderMgr>
{
    public const float BALL_RADIUS = 0.15f;
    public const float BALL_DIAMETER = BALL_RADIUS * 2f;
    public const float SQR_BALL_RADIUS = BALL_RADIUS * BALL_RADIUS;
    // Seconds of play per simulated frame.
    public const float PHYSICS_FRAME_TIME = 0.02f;

    // Raised once the last frame of a shot has been shown.
    public Action simulationEndEvent;

    private PhysicsSimulator simulator;
    private PhysicsRenderer physicsRenderer;
    private List<PhysicsFrame> renderingFrames;

    public ColliderMgr()
    {
        physicsRenderer = new PhysicsRenderer(this);
        // First handler, so the shot is judged on the simulated end positions.
        simulationEndEvent += placeBallsAtSimulationEnd;
    }

    public void Initialize()
    {
        simulator = null;
        renderingFrames = null;
        physicsRenderer.Clear();
    }

    public void BallCaculateBegin(float power, Vector3 hitPosition)
    {
        simulator = new PhysicsSimulator(SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.tableLogicPoints);
        simulator.BeginSimulation(power, hitPosition, SingleClass<BallOneMatch>.GetInstance().isFirstRound);
    }

    // Hands a finished simulation to the renderer, then renders.
    public void Update()
    {
        if (simulator != null && simulator.simulationFinished)
        {
            renderingFrames = simulator.simulationResult;
            simulator = null;
            physicsRenderer.Begin(renderingFrames);
        }
        physicsRenderer.Update();
    }

    /// <summary>
    /// Playback interpolates between frames and may skip the last frame a ball moved in, so every
    /// ball is put where the simulation left it; both devices of an online match then agree.
    /// </summary>
    private void placeBallsAtSimulationEnd()
    {
        var balls = SingleClass<FightMgr>.GetInstance().ballLogic.matchResource.moveBallList;
        if (renderingFrames == null || balls == null)
        {
            return;
        }
        for (int i = 0; i < balls.Length; i++)
        {
            for (int f = renderingFrames.Count - 1; f >= 0; f--)
            {
                if (renderingFrames[f].IsBallMoved(i))
                {
                    BallPosParam pos = renderingFrames[f].GetBallPosition(i);
                    balls[i].transform.localPosition = BallPlaneToWorld(new Vector2(pos.x, pos.y));
                    balls[i].RotateBall1(pos);
                    break;
                }
            }
        }
        renderingFrames = null;
    }

    public static Vector3 BallPlaneToWorld(Vector2 planePosition)
    {
        return new Vector3(planePosition.x, BALL_RADIUS, planePosition.y);
    }

    public static Vector2 WorldToBallPlane(Vector3 worldPosition)
    {
        return new Vector2(worldPosition.x, worldPosition.z);
    }

    public static Vector3 BallPlaneToWorldDirection(Vector2 planeDirection)
    {
        return new Vector3(planeDirection.x, 0f, planeDirection.y);
    }

    public static Vector2 WorldToBallPlaneDirection(Vector3 worldDirection)
    {
        return new Vector2(worldDirection.x, worldDirection.z);
    }

    // Same speed steps as the cushion sounds.
    public static GameSoundType GetBallCollideSound(Vector2 velocity)
    {
        float v = velocity.sqrMagnitude;
        if (v > 0.09f)
        {
            return GameSoundType.CollideBallHigh;
        }
        else if (v > 0.040000003f)
        {
            return GameSoundType.CollideBallMedium;
        }
        else if (v > 0.010000001f)
        {
            return GameSoundType.CollideBallLow;
        }
        return GameSoundType.CollideBallTiny;
    }
}
