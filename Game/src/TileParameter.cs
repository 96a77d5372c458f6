/*
 * Sets the RectTransform width to tileWidth times level and keeps its height. Level 3 with the
 * default tileWidth of 10 gives a width of 30.
 */
using UnityEngine;

public class TileParameter : UIParameter
{
    public float tileWidth = 10f;
    public override void ChangeParameterLevel(int level)
    {
        var rt = GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(tileWidth * level, rt.sizeDelta.y);
    }
}
