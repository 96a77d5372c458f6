/*
 * Language settings: a flag lookup asset, per-language toggles, a display of the current language
 * and the panel's close handling. Confirming a different language logs out, stores the new
 * language and restarts the UI at the login panel.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "LanguageCountryFrag", menuName = "LanguageCountryFrag")]
public class LanguageCountryFragConvertion : ScriptableObject
{
    public Sprite english;
    public Sprite spanish;
    public Sprite portuguese;
    public Sprite portuguese_brazil;
    public Sprite simplifiedChinese;
    public Sprite traditionalChinese;

    /// <summary>
    /// Throws for any language not listed, so every language that can be current needs a flag here
    /// before LanguageSettingInfo is enabled.
    /// </summary>
    public Sprite LanguageToCountryFlag(GameLanguage language)
    {
        switch (language)
        {
            case GameLanguage.ENGLISH:
                return english;
            case GameLanguage.SPANISH:
                return spanish;
            case GameLanguage.PORTUGUESE:
                return portuguese;
            case GameLanguage.PORTUGUESE_BRAZIL:
                return portuguese_brazil;
            case GameLanguage.CHINESE_TRADITIONAL:
                return traditionalChinese;
            case GameLanguage.CHINESE_SIMPLIFIED:
                return simplifiedChinese;
            default:
                throw new System.Exception("Unsupport language type " + language);
        }
    }
}

[RequireComponent(typeof(Toggle))]
public class LanguageOption : MonoBehaviour
{
    public GameLanguage language;

    private void OnEnable()
    {
        // Only the option matching the current language starts ticked.
        GetComponent<Toggle>().isOn = (LanguageData.currentLanguage == language);
    }

    public void ConfirmChange()
    {
        // Called on each option; only the ticked one whose language differs from the current one
        // acts, so confirming the current language changes nothing.
        if (GetComponent<Toggle>().isOn)
        {
            if(LanguageData.currentLanguage != language)
            {
                // Logout runs before the language is stored, and the panel stack is then emptied
                // so only the login panel remains.
                LoginService.LogOut();
                LanguageData.currentLanguage = language;

                UIMgr.GetInstance().ClearPanels();
                UIMgr.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel);
            }    
        }
    }
}

public class LanguageSettingInfo : MonoBehaviour
{
    public Text title;
    public Image flag;
    public LanguageCountryFragConvertion languageFrags;

    private void OnEnable()
    {
        // The title is optional; the flag image and lookup asset are required.
        if(title != null)
            title.text = LanguageData.currentLanguageName;

        flag.sprite = languageFrags.LanguageToCountryFlag(LanguageData.currentLanguage);
    }
}

public class LanguageSettingPanel : MonoBehaviour
{
    void Start()
    {
        // The back button plays the fade; FadeOutAnimEnd then pops the panel.
        GetComponent<BackButtonHandler>().SetHandler(Close);
    }

    public void Close()
    {
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    public void FadeOutAnimEnd()
    {
        UIMgr.GetInstance().PopPanel();
    }
}
