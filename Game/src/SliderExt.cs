using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A slider that also tells when it is pressed and released (the power slider strikes on release).
/// The event system calls OnPointerDown and OnPointerUp.
/// </summary>
public class SliderExt : Slider
{
    public Action<object> onPointerUp;
    public Action<object> onPointerDown;

    public void OnPointerDown(BaseEventData eventData)
    {
        if (onPointerDown != null)
        {
            onPointerDown(eventData);
        }
    }

    public void OnPointerUp(BaseEventData eventData)
    {
        if (onPointerUp != null)
        {
            onPointerUp(eventData);
        }
    }
}
