using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Break-shot helper: the rack balls nearly touch, so the push of the struck ball is passed on
/// through the rack at once instead of one contact per frame.
/// </summary>
public static class NeighborBall
{
    // Rack balls are 0.32 apart for a 0.3 diameter, so anything closer than this is a neighbour.
    private const float NEIGHBOR_DISTANCE = ColliderMgr.BALL_DIAMETER * 1.2f;

    public static void ResolveNeighborHit(PhysicsBall hitBall, List<PhysicsBall> allBalls)
    {
        var resolved = new List<PhysicsBall>();
        var queue = new Queue<PhysicsBall>();
        // The cue ball has already given its push, so it is never pushed again.
        foreach (var ball in allBalls)
        {
            if (MatchResource.IsWhiteBall(ball.ball.ballID))
            {
                resolved.Add(ball);
            }
        }
        resolved.Add(hitBall);
        queue.Enqueue(hitBall);

        while (queue.Count != 0)
        {
            var pusher = queue.Dequeue();
            var velocity = pusher.velocity;
            if (velocity == Vector2.zero)
            {
                continue;
            }

            // Each still neighbour ahead of the pusher takes the part of its velocity along the
            // line of centres; the shares are scaled so that together they carry no more than the
            // pusher had in its direction of travel.
            var neighbors = new List<PhysicsBall>();
            var shares = new List<Vector2>();
            float forward = 0f;
            foreach (var ball in allBalls)
            {
                if (resolved.Contains(ball) || ball.velocity != Vector2.zero)
                {
                    continue;
                }
                Vector2 offset = ball.thisFramePos - pusher.thisFramePos;
                if (offset.sqrMagnitude > NEIGHBOR_DISTANCE * NEIGHBOR_DISTANCE)
                {
                    continue;
                }
                Vector2 normal = offset.normalized;
                float along = Vector2.Dot(velocity, normal);
                if (along <= 0f)
                {
                    continue;
                }
                neighbors.Add(ball);
                shares.Add(normal * along);
                forward += Vector2.Dot(normal * along, velocity.normalized);
            }

            if (neighbors.Count == 0)
            {
                continue;
            }

            float scale = forward > velocity.magnitude ? velocity.magnitude / forward : 1f;
            Vector2 given = Vector2.zero;
            for (int i = 0; i < neighbors.Count; i++)
            {
                neighbors[i].velocity = shares[i] * scale;
                neighbors[i].CaculateVelocityAxle();
                pusher.BallCollision(neighbors[i]);
                given += shares[i] * scale;
                resolved.Add(neighbors[i]);
                queue.Enqueue(neighbors[i]);
            }
            pusher.velocity = velocity - given;
            pusher.CaculateVelocityAxle();
        }
    }
}
