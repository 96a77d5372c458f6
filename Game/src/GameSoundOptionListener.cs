/*
 * Mutes or unmutes the AudioSource on this object when the sound or background-music option
 * changes, reacting only to the option that matches its type.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class GameSoundOptionListener : BaseGameOptionListener
{
    public enum AudioType
    {
        Sound,
        BGM
    }

    public AudioType type;

    private AudioSource source;

    protected void Awake()
    {
        source = GetComponent<AudioSource>();
        // Applies the current option values once at startup, so the source starts in the right
        // state before any change callback arrives.
        SoundChanged(GameOptions.sound);
        BGMChanged(GameOptions.bgm);
    }

    public override void SoundChanged(bool isOn)
    {
        if (type == AudioType.Sound)
        {
            source.mute = !isOn;
        }
    }

    public override void BGMChanged(bool isOn)
    {
        if (type == AudioType.BGM)
        {
            source.mute = !isOn;
        }
    }

    private void logChangeMessage()
    {
        Debug.Log(string.Format("{0} {1}", source.clip.name, source.mute ? "mute" : "unmute"));
    }
}
