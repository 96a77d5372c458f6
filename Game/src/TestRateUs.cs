/*
 * Opens the rate-us panel one second after doTest starts the pop coroutine.
 */
using UnityEngine;

public class TestRateUs : MonoBehaviour
{
    private void Start()
    {

    }

    private void doTest()
    {
        StartCoroutine(pop());
    }

    private System.Collections.IEnumerator pop()
    {
        yield return new WaitForSeconds(1f);
        RateUsPanel.Display();
    }
}
