/*
 * Plays the Rolling game sound through GameSound when PlayRolling is called.
 */
using UnityEngine;

public class MainPanelSound : MonoBehaviour 
{

    public void PlayRolling()
    {
        GameSound.Play(GameSoundType.Rolling);
    }

}
