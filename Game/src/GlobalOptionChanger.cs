/*
 * Vibrates the device once when the vibration option is switched on; all other option changes are
 * ignored.
 */
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
public class GlobalOptionChanger : BaseGameOptionListener {
    public override void VibrationChanged(bool newValue) {
        if (newValue) {
            Handheld.Vibrate();
        }
    }
}
