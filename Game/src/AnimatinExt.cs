using System;
using UnityEngine;

/// <summary>
/// Relays the animation event at the end of a clip to whoever set onAniamtionEnd.
/// </summary>
public class AnimatinExt : MonoBehaviour
{
    public Action onAniamtionEnd;

    // Bound to the animation event at the end of the clip.
    public void OnAnimationEnd()
    {
        if (onAniamtionEnd != null)
        {
            onAniamtionEnd();
        }
    }
}
