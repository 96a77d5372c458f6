using System;
using UnityEngine;

/// <summary>
/// The aim point: the world point the cue ball is shot towards. It jumps on DirectChange and
/// glides on MoveTo (a rival's aim arriving over the network).
/// </summary>
public class SightLine
{
    // Part of the remaining distance a glide covers per frame.
    private const float MOVE_RATE = 0.3f;

    public event Action<Vector3> sightPositionChanged;

    private Vector3 targetPosition;
    private bool moving;

    public Vector3 sightPosition { get; private set; }

    public void Update()
    {
        if (!moving)
        {
            return;
        }

        if ((targetPosition - sightPosition).sqrMagnitude < 0.0001f)
        {
            moving = false;
            sightPosition = targetPosition;
        }
        else
        {
            sightPosition += (targetPosition - sightPosition) * MOVE_RATE;
        }
        TriggerUpdate();
    }

    public void DirectChange(Vector3 position)
    {
        moving = false;
        sightPosition = position;
        TriggerUpdate();
    }

    public void MoveTo(Vector3 position)
    {
        targetPosition = position;
        moving = true;
    }

    public void TriggerUpdate()
    {
        if (sightPositionChanged != null)
        {
            sightPositionChanged(sightPosition);
        }
    }
}
