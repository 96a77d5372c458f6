/*
 * Closing just deactivates this page's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameInfoPage : MonoBehaviour
{
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
