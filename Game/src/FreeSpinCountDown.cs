/*
 * Shows a countdown to the next free wheel spin and hides itself while a free spin is available.
 * refreshUI runs on enable and on every SDK player custom-data update. It reads the remaining time
 * from WheelSpin and restarts a coroutine that ticks about once a second. Each tick subtracts the
 * wall-clock time that actually passed, not a fixed second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using PVPSdk;
using PVPSdk.PVP;


public class FreeSpinCountDown : MonoBehaviour {
    public Text leftTimeText;
    System.TimeSpan leftTime;
    System.DateTime timeTap;

    // Use this for initialization
    void Awake()
    {
        // Registered in Awake and removed only in OnDestroy, so updates still reach refreshUI
        // while the object is inactive and can switch it back on.
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler += userCustomDataChanged;
    }

    void OnEnable()
    {
        refreshUI();
    }

    void OnDestroy()
    {
        PVPGlobal.handlerRegister.appPlayerUpdateCustomDataResponseHandler -= userCustomDataChanged;
    }

    void userCustomDataChanged(int errorCode, NewCustomData data)
    {
        refreshUI();
    }

    void refreshUI()
    {
        if (!WheelSpin.HaveFreeSpin())
        {
            gameObject.SetActive(true);
            leftTime = WheelSpin.NextFreeSpinInTime();
            timeTap = System.DateTime.Now;
            // Stops any earlier countdown first, so two coroutines never subtract from leftTime at
            // the same time.
            StopAllCoroutines();
            StartCoroutine(countDown());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator countDown()
    {
        WaitForSeconds wait = new WaitForSeconds(1);
        while(leftTime.TotalSeconds > 0)
        {
            refreshText();
            yield return wait;

            // Subtracting measured time keeps the display accurate when frames stall: if the wait
            // really took 1.3 s, 1.3 s is removed, not 1.
            leftTime -= System.DateTime.Now - timeTap;
            timeTap = System.DateTime.Now;
        }
        // Only hides the object when time reaches zero; availability is not rechecked here.
        gameObject.SetActive(false);
    }

    void refreshText()
    {
        // Days are not shown: a span of 1 day 2 hours displays as "2h …".
        leftTimeText.text = string.Format("{0}h {1}m {2}s", leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
    }
}
