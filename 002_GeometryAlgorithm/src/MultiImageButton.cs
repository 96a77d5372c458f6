using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button that tints every graphic under it, not only its target graphic, as its state changes.
/// </summary>
public class MultiImageButton : Button
{
    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        Color tint;
        switch (state)
        {
            case SelectionState.Disabled:
                tint = colors.disabledColor;
                break;
            case SelectionState.Pressed:
                tint = colors.pressedColor;
                break;
            case SelectionState.Highlighted:
                tint = colors.highlightedColor;
                break;
            default:
                tint = colors.normalColor;
                break;
        }

        foreach (Graphic graphic in GetComponentsInChildren<Graphic>())
        {
            graphic.CrossFadeColor(tint * colors.colorMultiplier, instant ? 0f : colors.fadeDuration, true, true);
        }
    }
}
