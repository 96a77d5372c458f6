/*
 * Holds the sprite collection that AchievementTip uses to look up achievement icons by image name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementTipCom : MonoBehaviour
{

	public SpriteCollection achievementIcons;
    
    private void Start()
    {
    }
    
    private void Update()
    {
    }
}
