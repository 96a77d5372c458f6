using System;
using UnityEngine;

/// <summary>
/// One ball on the table. Its ID is its index in MatchResource.moveBallList; the physics thread
/// reports contacts here and the renderer pockets it.
/// </summary>
public class MoveBall : MonoBehaviour
{
    // ballID, hole index.
    public static event Action<int, int> ballInBagEvent;

    public int ballID { get; private set; }
    public bool isOnTable { get; private set; }

    // The ball or cushion (-1) touched last.
    public int lastTouchID { get; set; }
    // Physics frame at which the ball dropped, -1 while it has not.
    public int inHoleUpdateIndex { get; set; }
    public Vector2 inHoleVelocity { get; set; }
    public int inHoleID { get; set; }

    public Vector2 ballPlanePosition
    {
        get { return ColliderMgr.WorldToBallPlane(transform.localPosition); }
    }

    public void Initialize(int ballID)
    {
        this.ballID = ballID;
        Clear();
    }

    // Back on the table, as after ball in hand.
    public void Clear()
    {
        isOnTable = true;
        lastTouchID = -1;
        inHoleUpdateIndex = -1;
        inHoleID = -1;
        inHoleVelocity = Vector2.zero;
        gameObject.SetActive(true);
    }

    public void SetLocalPos(Vector3 localPosition)
    {
        transform.localPosition = localPosition;
    }

    public void SetLocalPos(Vector2 planePosition)
    {
        transform.localPosition = ColliderMgr.BallPlaneToWorld(planePosition);
    }

    // Called on the physics thread.
    public void BallCollision(MoveBall other)
    {
        lastTouchID = other.ballID;
        SingleClass<BallOneHit>.GetInstance().BallTouch(ballID, other.ballID);
    }

    // Called on the physics thread.
    public void TouchEdge()
    {
        SingleClass<BallOneHit>.GetInstance().EdgeTouch(ballID);
    }

    public void RotateBall1(BallPosParam pos)
    {
        transform.localRotation = pos.rotation;
    }

    public void BallInBag()
    {
        isOnTable = false;
        gameObject.SetActive(false);
        if (ballInBagEvent != null)
        {
            ballInBagEvent(ballID, inHoleID);
        }
    }
}
