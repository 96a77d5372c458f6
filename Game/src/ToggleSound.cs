using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays an on or off sound for a toggle change when sound is enabled. With enableMuteTime above
/// zero, both sources are muted for that many seconds after each enable, so changes in that window
/// are silent; the default -1 skips this.
/// </summary>
public class ToggleSound : MonoBehaviour
{
    public AudioSource onSound;
    public AudioSource offSound;
    public float enableMuteTime = -1;

    public void ToggleChanged(bool isOn)
    {
        if (!GameOptions.sound)
            return;

        if (isOn)
            onSound.Play();
        else
            offSound.Play();
    }

    void OnEnable()
    {
        if (enableMuteTime > 0)
            StartCoroutine(muteOnEnable());
    }

    IEnumerator muteOnEnable()
    {
        onSound.mute = true;
        offSound.mute = true;

        yield return new WaitForSeconds(enableMuteTime);

        onSound.mute = false;
        offSound.mute = false;
    }
}
