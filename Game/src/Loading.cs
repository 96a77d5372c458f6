/*
 * A global loading overlay, toggled by static Start and End. Both act on whichever instance ran
 * Awake most recently.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private static Loading instance = null;
    public static void Start()
    {
        instance.gameObject.SetActive(true);
    }
    public static void End()
    {
        instance.gameObject.SetActive(false);
    }

    private void Awake()
    {
        instance = this;
        gameObject.SetActive(false);
    }
}
