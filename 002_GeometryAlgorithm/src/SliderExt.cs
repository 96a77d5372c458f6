using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slider that also tells when it is pressed and released (the power slider strikes on release).
/// </summary>
public class SliderExt : Slider
{
    public Action<object> onPointerUp;
    public Action<object> onPointerDown;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (onPointerDown != null)
        {
            onPointerDown(eventData);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (onPointerUp != null)
        {
            onPointerUp(eventData);
        }
    }
}
