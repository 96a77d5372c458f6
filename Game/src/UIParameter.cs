/*
 * Base for components that adjust a UI element from an integer level.
 */
using UnityEngine;

public abstract class UIParameter : MonoBehaviour
{
    public abstract void ChangeParameterLevel(int level);
}
