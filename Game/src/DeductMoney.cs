/*
 * Shows a "- amount" popup for chip and gold costs through one persistent shared instance. Awake
 * registers that instance, and static Display fills it in and restarts its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeductMoney : MonoBehaviour
{
    public GameObject goldRoot;
    public GameObject chipRoot;
    public Text chipNumber;
    public Text goldNumber;

    private static DeductMoney instance = null;
    /// <summary>
    /// Needs an instance from an earlier Awake. A cost of 200 chips and 0 gold shows only the chip
    /// row, reading "- 200".
    /// </summary>
    public static void Display(GameMoney cost)
    {
        if (cost.chip != 0)
        {
            instance.chipRoot.SetActive(true);
            instance.chipNumber.text = "- " + cost.chip;
        }
        else
        {
            instance.chipRoot.SetActive(false);
        }
        if (cost.gold != 0)
        {
            instance.goldRoot.SetActive(true);
            instance.goldNumber.text = "- " + cost.gold;
        }
        else
        {
            instance.goldRoot.SetActive(false);
        }
        instance.gameObject.SetActive(true);
        // Rebind resets the Animator so the popup animation replays from the start on each call.
        instance.GetComponent<Animator>().Rebind();
    }

    private void Awake()
    {
        // Only the first instance registers and survives scene loads. Later copies leave the
        // static field unchanged.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            gameObject.SetActive(false);
        }
    }
}
