using UnityEngine.UI;

/// <summary>
/// A button drawn with several images. It behaves as a Button; whoever disables it tints all of
/// its graphics (GameOptionPanel.SetBtnDisable) rather than the target graphic alone.
/// </summary>
public class MultiImageButton : Button
{
}
