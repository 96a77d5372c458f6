/*
 * Banner that shows text by starting its animator and destroys itself when AnimEnd runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvpPanelMiddlePrompt : MonoBehaviour
{
    public Text promptText;
    public Animator promptAnim;
    public void Show(string text)
    {
        promptAnim.enabled = true;
        promptText.text = text;
    }

    public void AnimEnd()
    {
        Destroy(gameObject);
    }
}
