/*
 * Each time the page is enabled, every assigned item is initialized with the front-end trophy
 * manager.
 */
using UnityEngine;

public class TrophyPage : MonoBehaviour
{
    public TrophyPageItem[] items;

    private void OnEnable()
    {
        TrophyManager trophyManager = FrontEndUserData.trophyManager;

        foreach (TrophyPageItem item in items)
        {
            item.Initialize(trophyManager);
        }
    }
}
