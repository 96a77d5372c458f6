/*
 * Stores each player option in ObscuredPrefs under its own key and passes every change on to
 * registered IGameOptionListener instances. Boolean options are saved as 1 or 0 and read as true
 * when the key is missing, while language defaults to "enUS". Each setter writes the value first
 * and then calls the matching handler on every listener, in the order they were added, before
 * returning. Listeners join through AddListener, as BaseGameOptionListener does in Start.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public static class GameOptions {
    /// <summary>
    /// There is no duplicate check: a listener added twice receives each change twice, and
    /// RemoveListener drops one entry per call.
    /// </summary>
    private static List<IGameOptionListener> listeners = new List<IGameOptionListener>();

    public static bool chat {
        get {
            // Any stored value other than 0 reads as true.
            return ObscuredPrefs.GetInt("chat", 1) != 0;
        }
        set {
            // Listeners are notified even when the new value equals the stored one.
            ObscuredPrefs.SetInt("chat", value ? 1 : 0);
            listeners.ForEach(x => x.ChatChanged(value));
        }
    }
    
    public static bool bgm {
        get {
            return ObscuredPrefs.GetInt("bgm", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("bgm", value ? 1 : 0);
            listeners.ForEach(x => x.BGMChanged(value));
        }
    }
    
    public static bool sound {
        get {
            return ObscuredPrefs.GetInt("sound", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("sound", value ? 1 : 0);
            listeners.ForEach(x => x.SoundChanged(value));
        }
    }
    
    public static bool vibration {
        get {
            return ObscuredPrefs.GetInt("vibration", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("vibration", value ? 1 : 0);
            listeners.ForEach(x => x.VibrationChanged(value));
        }
    }
    
    public static bool notification {
        get {
            return ObscuredPrefs.GetInt("notification", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("notification", value ? 1 : 0);
            listeners.ForEach(x => x.NotificationChanged(value));
        }
    }

    public static bool allowAddFriend {
        get {
            return ObscuredPrefs.GetInt("allowAddFriend", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("allowAddFriend", value ? 1 : 0);
            listeners.ForEach(x => x.AllowAddFriendChanged(value));
        }
    }
    
    public static bool displayRivalCountry {
        get {
            return ObscuredPrefs.GetInt("displayRivalCountry", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("displayRivalCountry", value ? 1 : 0);
            listeners.ForEach(x => x.DisplayRivalCountryChanged(value));
        }
    }

    public static bool displayAimLine {
        get {
            return ObscuredPrefs.GetInt("displayAimLine", 1) != 0;
        }
        set {
            ObscuredPrefs.SetInt("displayAimLine", value ? 1 : 0);
            listeners.ForEach(x => x.DisplayAimLineChanged(value));
        }
    }

    public static string language {
        get {
            return ObscuredPrefs.GetString("language", "enUS");
        }
        set {
            ObscuredPrefs.SetString("language", value);
            listeners.ForEach(x => x.LanguageChanged(value));
        }
    }

    /// <summary>
    /// The list holds listeners until RemoveListener is called, so a destroyed component that never
    /// removes itself is still called.
    /// </summary>
    public static void AddListener(IGameOptionListener listener) {
        listeners.Add(listener);
    }

    public static void RemoveListener(IGameOptionListener listener) {
        listeners.Remove(listener);
    }
}
