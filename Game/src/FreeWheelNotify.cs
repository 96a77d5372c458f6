/*
 * Shows the notify marker when the panel is enabled, and only if a free wheel spin is available;
 * it is not refreshed while the panel stays enabled.
 */
using UnityEngine;

public class FreeWheelNotify : MonoBehaviour {
    public GameObject notifyObject;
    void OnEnable()
    {
        notifyObject.SetActive(WheelSpin.HaveFreeSpin());
    }
}
