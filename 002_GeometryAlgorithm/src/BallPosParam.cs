using UnityEngine;

/// <summary>
/// One ball in one physics frame: table-plane position and orientation.
/// </summary>
public struct BallPosParam
{
    public float x;
    public float y;
    public Quaternion rotation;

    public BallPosParam(float x, float y, Quaternion rotation)
    {
        this.x = x;
        this.y = y;
        this.rotation = rotation;
    }

    public static BallPosParam Lerp(BallPosParam a, BallPosParam b, float t)
    {
        return new BallPosParam(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Quaternion.Slerp(a.rotation, b.rotation, t));
    }
}
