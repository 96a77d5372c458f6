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
        return new BallPosParam(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), lerp(a.rotation, b.rotation, t));
    }

    // Normalised linear blend, along the shorter way; close enough to a slerp between two frames.
    private static Quaternion lerp(Quaternion a, Quaternion b, float t)
    {
        if (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0f)
        {
            b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
        }
        float x = Mathf.Lerp(a.x, b.x, t), y = Mathf.Lerp(a.y, b.y, t), z = Mathf.Lerp(a.z, b.z, t), w = Mathf.Lerp(a.w, b.w, t);
        float length = Mathf.Sqrt(x * x + y * y + z * z + w * w);
        return length == 0f ? b : new Quaternion(x / length, y / length, z / length, w / length);
    }
}
