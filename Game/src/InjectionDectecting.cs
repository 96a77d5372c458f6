/*
 * On Start, begins injection detection; when it fires, logs an error and quits.
 */
using UnityEngine;
using CodeStage.AntiCheat.Detectors;

// demo code for dll injection dectecting.
public class InjectionDectecting : MonoBehaviour
{
    void Start()
    {
        InjectionDetector.StartDetection(OnInjectionDetected);
    }

    void OnInjectionDetected()
    {
        Debug.LogError("dll injection detected!");
        Application.Quit();
    }
}
