/*
 * Settings panel that writes each toggle straight into GameOptions and offers logout, language,
 * tutorial and feedback entry points. Two static openers push the same settings panel and show
 * either the normal or the in-game set of content objects. On enable, four toggles are loaded from
 * GameOptions, and the tutorial button is greyed out when FrontEndUserData.guide is false. Closing
 * plays a sound and a fade-out first; ClosePanel pops the panel afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOptionPanel : MonoBehaviour
{
    public GameObject[] normalContent;
    public GameObject[] ingameContent;

    public Toggle chat;
    public Toggle sound;
    public Toggle bgm;
    public Toggle vibration;

    public GameObject infoPage;
    public ToggleSound toggleSound;

    public MultiImageButton tutorialBtn;

    public static void OpenNormalOption()
    {
        BasePanel basePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.SettingsPanel);
        GameOptionPanel panel = basePanel.panel.GetComponent<GameOptionPanel>();

        // The other set is hidden before this one is shown, so an object listed in both sets ends
        // up active.
        foreach (var ingameContent in panel.ingameContent)
            ingameContent.SetActive(false);

        foreach (var content in panel.normalContent)
            content.SetActive(true);
    }

    public static void OpenIngameOption()
    {
        BasePanel basePanel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.SettingsPanel);
        GameOptionPanel panel = basePanel.panel.GetComponent<GameOptionPanel>();

        foreach (var normalContent in panel.normalContent)
            normalContent.SetActive(false);

        foreach (var ingameContent in panel.ingameContent)
            ingameContent.SetActive(true);
    }

    public void StartClosePanel()
    {
        GameSound.Play(GameSoundType.Tap, GameSoundType.Change);
        GetComponent<Animator>().SetTrigger("FadeOut");
    }

    /// <summary>
    /// The session is logged out and stored login data cleared before the panel stack is emptied,
    /// leaving only the login panel.
    /// </summary>
    public void Logout()
    {
        LoginService.LogOut();
        LoginTypeData.ClearLoginData();
        UIMgr.GetInstance().ClearPanels();
        UIMgr.GetInstance().PushPanel(UIMgr.PanelType.LoginPanel);
    }

    public void ChangeLanguage()
    {
        UIMgr.GetInstance().PushPanel(UIMgr.PanelType.LanguagePanel);
    }

    public void OpenTutorial()
    {
        FightMgr.GetInstance().BeginToturialFight();
    }

    public void OpenInfoPage()
    {
        UIMgr.GetInstance().PushPanel(UIMgr.PanelType.FeedbackPanel);
    }

    public void ToggleChat(bool isOn)
    {
        GameOptions.chat = isOn;
    }

    public void ToggleBGM(bool isOn)
    {
        GameOptions.bgm = isOn;
    }

    public void ToggleSound(bool isOn)
    {
        GameOptions.sound = isOn;
    }

    public void ToggleVibration(bool isOn)
    {
        GameOptions.vibration = isOn;
    }

    public void ToggleNotification(bool isOn)
    {
        GameOptions.notification = isOn;
    }

    public void ToggleAllowAddFriend(bool isOn)
    {
        GameOptions.allowAddFriend = isOn;
    }

    public void ToggleDisplayRivalCountry(bool isOn)
    {
        GameOptions.displayRivalCountry = isOn;
    }

    public void ToggleDisplayAimLine(bool isOn)
    {
        GameOptions.displayAimLine = isOn;
    }

    public void ClosePanel()
    {
        UIMgr.GetInstance().PopPanel();
    }

    void Awake()
    {
        // The back button runs the animated close rather than popping straight away.
        GetComponent<BackButtonHandler>().SetHandler(StartClosePanel);
    }

    void OnEnable()
    {
        // Reloads the stored settings into the toggles each time the panel opens, so values
        // changed elsewhere show up.
        chat.isOn = GameOptions.chat;
        sound.isOn = GameOptions.sound;
        bgm.isOn = GameOptions.bgm;
        vibration.isOn = GameOptions.vibration;

        if (!FrontEndUserData.guide)
            SetBtnDisable(tutorialBtn);

        // to play the on event sound
        GameSound.Play( GameSoundType.Change);
    }

    void SetBtnDisable(MultiImageButton button) 
    {
        var graphics = button.GetComponentsInChildren<Graphic>();
        var grayColor = Color.gray;

        foreach(var graphic in graphics)
        {
            // Keeps each graphic's own alpha and replaces only its RGB with grey: a white graphic
            // at alpha 0.5 becomes (0.5, 0.5, 0.5, 0.5).
            grayColor.a = graphic.color.a;
            graphic.color = grayColor;
        }
            
        button.interactable = false;
    }
}
