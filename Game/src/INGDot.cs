/*
 * Animates a row of dots on a Text for as long as the object is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class INGDot : MonoBehaviour
{
    private int dotNumber = 0;
    public int maxDotNumber = 3;

    public float updateStepTime = 0.7f;

    private Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        StartCoroutine(doUpdate());
    }

    /// <summary>
    /// The dot count cycles through 0 to maxDotNumber. With the default of 3 it shows 1, 2, 3, then
    /// 0 dots, one step per updateStepTime.
    /// </summary>
    IEnumerator doUpdate()
    {
        // The wait is created once, so changing updateStepTime later has no effect on a running
        // loop.
        var wait = new WaitForSeconds(updateStepTime);
        while (true)
        {
            yield return wait;

            dotNumber += 1;
            if (dotNumber > maxDotNumber)
            {
                dotNumber = 0;
            }

            updateText();
        }
    }

    void updateText()
    {
        var s = string.Empty;
        for (int i = 0; i < dotNumber; i++)
        {
            s += '.';
        }
        text.text = s;
    }
}
