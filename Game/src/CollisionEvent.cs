using UnityEngine;

/// <summary>
/// A contact of two balls at collisionTime, a fraction of the current physics frame.
/// </summary>
public class CollisionEvent
{
    public CollisionEvent(PhysicsBall ball1, PhysicsBall ball2, float collisionTime)
    {
        this.ball1 = ball1;
        this.ball2 = ball2;
        this.collisionTime = collisionTime;
    }

    public PhysicsBall ball1 { get; private set; }
    public PhysicsBall ball2 { get; private set; }
    public float collisionTime { get; private set; }

    public PhysicsBall biggerIDBall { get { return ball1.ball.ballID > ball2.ball.ballID ? ball1 : ball2; } }
    public PhysicsBall smallerIDBall { get { return ball1.ball.ballID > ball2.ball.ballID ? ball2 : ball1; } }

    public bool containsWhiteBall
    {
        get { return MatchResource.IsWhiteBall(ball1.ball.ballID) || MatchResource.IsWhiteBall(ball2.ball.ballID); }
    }

    // The same two balls, in either order.
    public bool EqualsTo(CollisionEvent other)
    {
        return (ball1 == other.ball1 && ball2 == other.ball2) || (ball1 == other.ball2 && ball2 == other.ball1);
    }

    // Shares a ball with other.
    public bool RelatedTo(CollisionEvent other)
    {
        return ball1 == other.ball1 || ball1 == other.ball2 || ball2 == other.ball1 || ball2 == other.ball2;
    }

    /// <summary>
    /// Moves both balls to their contact positions and exchanges the velocity along the line of
    /// centres, as for two equal masses in an elastic collision.
    /// </summary>
    public GameSoundType Resolve()
    {
        Vector2 position1 = ball1.thisFramePos + ball1.framePositionDelta * collisionTime;
        Vector2 position2 = ball2.thisFramePos + ball2.framePositionDelta * collisionTime;
        Vector2 normal = (position2 - position1).normalized;

        ball1.BallCollision(ball2);

        Vector2 impulse = Vector2.Dot(ball1.velocity - ball2.velocity, normal) * normal;
        ball1.nextFramePos = position1;
        ball2.nextFramePos = position2;
        // Balls already moving apart keep their velocities.
        if (Vector2.Dot(impulse, normal) <= 0f)
        {
            return ColliderMgr.GetBallCollideSound(Vector2.zero);
        }

        ball1.UpdateVelocityAdjustment(position2);
        ball2.UpdateVelocityAdjustment(position1);
        ball1.velocity -= impulse;
        ball2.velocity += impulse;
        ball1.CaculateVelocityAxle();
        ball2.CaculateVelocityAxle();

        return ColliderMgr.GetBallCollideSound(impulse);
    }
}
