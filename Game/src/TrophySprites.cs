/*
 * Looks up the cup sprite for a trophy type by name in a given sprite collection.
 */
using UnityEngine;

public class TrophySprites
{
    SpriteCollection res;
    public TrophySprites(SpriteCollection trophySpriteCollection)
    {
        res = trophySpriteCollection;
    }

    /// <summary>
    /// Six trophy types each map to an "Image_Cup-" sprite name. Any other value throws, rather
    /// than returning null.
    /// </summary>
    public Sprite GetSprite(TrophyType trophyType)
    {
        switch (trophyType)
        {
            case TrophyType.SINGAPORE:
                return res.GetSpriteByName("Image_Cup-Singapore");
            case TrophyType.LONDON:
                return res.GetSpriteByName("Image_Cup-London");
            case TrophyType.BERLIN:
                return res.GetSpriteByName("Image_Cup-Berlin");
            case TrophyType.TOKYO:
                return res.GetSpriteByName("Image_Cup-Tokyo");
            case TrophyType.SHANGHAI:
                return res.GetSpriteByName("Image_Cup-Shanghai");
            case TrophyType.CHICAGO:
                return res.GetSpriteByName("Image_Cup-Chicago");
        }

        throw new System.Exception("Unknown trophy type " + trophyType);
    }
}
