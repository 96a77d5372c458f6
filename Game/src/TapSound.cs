/*
 * Plays the tap sound through GameSound whenever Play is called.
 */
using UnityEngine;

public class TapSound : MonoBehaviour
{
    public void Play()
    {
        GameSound.Play(GameSoundType.Tap);
    }
}
