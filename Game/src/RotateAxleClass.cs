using UnityEngine;

/// <summary>
/// A spin of a ball: the world axis it turns about and its rate in radians per physics frame.
/// The up axle is the vertical side-spin axis and keeps Vector3.up.
/// </summary>
public class RotateAxleClass
{
    private bool isUpAxle;

    public RotateAxleClass(bool isUpAxle)
    {
        this.isUpAxle = isUpAxle;
        Clear();
    }

    public float value { get; private set; }
    public Vector3 rotateAxle { get; private set; }
    public bool haveRotation { get { return value != 0f; } }

    /// <summary>
    /// The turn this spin makes in one frame.
    /// </summary>
    public Quaternion rotation
    {
        get
        {
            if (!haveRotation || rotateAxle == Vector3.zero)
            {
                return Quaternion.identity;
            }
            return Quaternion.AngleAxis(value * Mathf.Rad2Deg, rotateAxle);
        }
    }

    public void Clear()
    {
        value = 0f;
        rotateAxle = isUpAxle ? Vector3.up : Vector3.zero;
    }

    public void SetValue(float value)
    {
        this.value = value;
    }

    public RotateAxleClass SetAxle(Vector3 axle)
    {
        if (!isUpAxle)
        {
            rotateAxle = axle.normalized;
        }
        return this;
    }

    public Vector3 GetAxle()
    {
        return rotateAxle * value;
    }

    // A NaN or infinite rate from a degenerate collision stops the spin instead of spreading.
    public void MakeSureValueValid()
    {
        if (float.IsNaN(value) || float.IsInfinity(value))
        {
            value = 0f;
        }
    }

    public static RotateAxleClass operator *(RotateAxleClass axle, float rate)
    {
        axle.SetValue(axle.value * rate);
        return axle;
    }

    public static RotateAxleClass operator +(RotateAxleClass axle, float delta)
    {
        axle.SetValue(axle.value + delta);
        return axle;
    }

    public static RotateAxleClass operator -(RotateAxleClass axle, float delta)
    {
        axle.SetValue(axle.value - delta);
        return axle;
    }
}
