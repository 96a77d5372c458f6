/*
 * Holds the sprites the matchmaking panel uses: head sprites by index, and cue and cue-quality
 * sprites by name.
 */
using UnityEngine;

public class BattleMatchingResource : MonoBehaviour {
    public Sprite[] headSprites;
    public SpriteCollection cueSprites;
    public SpriteCollection cueQualitySprites;
    
    public Sprite GetHeadSprite(int index)
    {
        return headSprites[index];
    }
}
