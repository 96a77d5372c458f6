/*
 * Shows one praise line's text and, when sent, passes its id to ancestors' SendSentence method.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameSentenceItem : MonoBehaviour {
    public Text text;
    PraiseConfig config;

    public void Initialize(PraiseConfig config)
    {
        this.config = config;
        text.text = config.textContent;
    }

    public void Send()
    {
        SendMessageUpwards("SendSentence",config.id);
    }
}
