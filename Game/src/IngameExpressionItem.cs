/*
 * Shows one emotion's sprite and, when sent, passes its id to any ancestor component with a
 * SendExpression method.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameExpressionItem : MonoBehaviour {
    public Image img;
    public SpriteCollection emotionSprites;
    private EmotionConfig config;

    public void Initialize(EmotionConfig config)
    {
        this.config = config;
        img.sprite = emotionSprites.GetSpriteByName(config.imageName);
    }

    public void Send()
    {
        SendMessageUpwards("SendExpression",config.id);
    }
}
