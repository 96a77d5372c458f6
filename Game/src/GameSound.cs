/*
 * Keeps one persistent registry of the AudioSources on this object's children and plays or stops
 * them by GameSoundType through static calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSound : MonoBehaviour
{
    #region ctor & singleton
    private static GameSound instance = null;
    #endregion
    
    // key is the lower-case name of the child audio source
    private Dictionary<string, AudioSource> sources;
    
    public static void Play(params GameSoundType[] types)
    {
        foreach (var t in types)
        {
            // The enum name is lower-cased to match the registry key, so a type with no child of
            // that name, in any case, throws KeyNotFoundException.
            instance.sources[t.ToString().ToLower()].Play();
        }
    }
    
    public static void Stop(params GameSoundType[] types)
    {
        foreach (var t in types)
        {
            instance.sources[t.ToString().ToLower()].Stop();
        }

    }

    void Awake()
    {
        // Only the first instance fills the registry; later copies are not destroyed but are never
        // used by the static calls.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            sources = new Dictionary<string, AudioSource>();
            for (int i = 0; i < transform.childCount; i++)
            {
                var source = transform.GetChild(i).GetComponent<AudioSource>();
                sources[source.name.ToLower()] = source;
            }
        }
    }

}
