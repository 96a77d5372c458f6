/*
 * On Start, begins speed-hack detection; when the game clock runs at a wrong rate, logs an error
 * and quits.
 */
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

public class SpeedHackDectecting : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
        SpeedHackDetector.StartDetection(OnSpeedHackDetected);
    }

    void OnSpeedHackDetected()
    {
        Debug.LogError("detected game run faster or slower than it should!");
        Application.Quit();
    }
}
