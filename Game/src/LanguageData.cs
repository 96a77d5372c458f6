/*
 * Keeps the game's display language in a lazily created singleton backed by the PlayerPrefs key
 * "LanguageSetting". On first access the stored value is used if present; otherwise the device's
 * system language is mapped to a supported GameLanguage and saved at once, so later launches skip
 * the detection.
 */
using UnityEngine;
using PVPSdk;

public class LanguageData {
    //should always initial instance first!
    private static LanguageData _instance;

    private LanguageData() {
        if (PlayerPrefs.HasKey("LanguageSetting")) {
            languageSetting = (GameLanguage)PlayerPrefs.GetInt("LanguageSetting");
        } else {
            switch (Application.systemLanguage) {
                case SystemLanguage.ChineseTraditional:
                // Generic Chinese is treated as Traditional, and any language without a case, such
                // as French, falls to ENGLISH.
                case SystemLanguage.Chinese:
                    languageSetting = GameLanguage.CHINESE_TRADITIONAL;
                    break;
                case SystemLanguage.ChineseSimplified:
                    languageSetting = GameLanguage.CHINESE_SIMPLIFIED;
                    break;
                case SystemLanguage.Portuguese:
                    languageSetting = GameLanguage.PORTUGUESE;
                    break;
                case SystemLanguage.Spanish:
                    languageSetting = GameLanguage.SPANISH;
                    break;
                case SystemLanguage.English:
                default:
                    languageSetting = GameLanguage.ENGLISH;
                    break;
            }
            PlayerPrefs.SetInt("LanguageSetting", (int)languageSetting);
        }
    }

    private GameLanguage languageSetting;
    public static GameLanguage currentLanguage {
        get {
            return instance.languageSetting;
        } 
        // Writes through to PlayerPrefs immediately, so the choice survives restarts.
        set {
            instance.languageSetting = value;
            PlayerPrefs.SetInt("LanguageSetting", (int)value);
        }
    }

    public static string currentLanguageName {
        get {
            switch (currentLanguage) {
                case GameLanguage.ENGLISH:
                // Any value without its own case, including ints outside the enum, is shown as
                // "English".
                default:
                    return "English";
                case GameLanguage.SPANISH:
                    return "Español";
                case GameLanguage.PORTUGUESE:
                    return "Português";
                case GameLanguage.PORTUGUESE_BRAZIL:
                    return "Português-Brasil";
                case GameLanguage.CHINESE_TRADITIONAL:
                    return "繁體中文";
                case GameLanguage.CHINESE_SIMPLIFIED:
                    return "简体中文";
            }
        }
    }

    /// <summary>
    /// Created on first use of any static member, so reading currentLanguage alone triggers the
    /// detection.
    /// </summary>
    private static LanguageData instance {
        get {
            if (_instance == null) {
                _instance = new LanguageData();
            }
            return _instance;
        }
    }
}
