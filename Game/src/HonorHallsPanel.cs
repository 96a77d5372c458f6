/*
 * Switches between an achievement page and a trophy page through two toggles, and shows unlocked
 * counts for both when enabled. Leaving the panel by closing or by jumping to a battle plays two
 * sounds, clears the Animator's "fade" flag, waits half a second, and pops this panel. Closing
 * then pushes the local player's personal data panel. A jump instead opens the battle view on the
 * main panel and recommends the given battle config.
 */
using UnityEngine;
using UnityEngine.UI;

public class HonorHallsPanel : MonoBehaviour
{
    public GameObject achievementPage;
    public GameObject trophyPage;
    public Text achievementCount;
    public Text trophyCount;
    public Toggle trophyToggle;

    public void AchievementToggle(bool isOn)
    {
        // Only the switch-on call acts, because the other toggle's on call already sets both
        // pages.
        if (isOn)
        {
            achievementPage.SetActive(true);
            trophyPage.SetActive(false);
        }
    }

    public void TrophyToggle(bool isOn)
    {
        if (isOn)
        {
            achievementPage.SetActive(false);
            trophyPage.SetActive(true);
        }
    }

    public void ClosePanel()
    {
        StartCoroutine(closePanel());
    }

    public void JumpBattleUI(int battleConfigID)
    {
        StartCoroutine(jumpBattle(battleConfigID));
    }

    public void FocusTrophyPage()
    {
        trophyToggle.isOn = true;
    }

    void Awake()
    {
        // The back button runs the same delayed close.
        GetComponent<BackButtonHandler>().SetHandler(ClosePanel);
    }

    void OnEnable()
    {
        var achievementMgr = FrontEndUserData.achievementManager;
        achievementCount.text = string.Format("{0}/{1}", achievementMgr.GetUnlockedAchievementNumber(), RuntimeGameConfigs.instance.achievement.configNumber);
        var trophyMgr = FrontEndUserData.trophyManager;
        // The trophy total is the literal 6 rather than a config count.
        trophyCount.text = string.Format("{0}/{1}", trophyMgr.unlockTrophyCount, 6);
    }

    System.Collections.IEnumerator closePanel()
    {
        GameSound.Play(GameSoundType.Tap, GameSoundType.Change);
        GetComponent<Animator>().SetBool("fade", false);
        // The half-second wait gives the fade time to play before the panel is popped.
        yield return new WaitForSeconds(0.5f);

        UIMgr.GetInstance().PopPanel();
        BasePanel panel = UIMgr.GetInstance().PushPanel(UIMgr.PanelType.PersonalDataPanel, null);
        panel.panel.GetComponent<PersonalDataPanel>().InitializeAsLocalUserInformation(false);
    }

    System.Collections.IEnumerator jumpBattle(int battleConfigID)
    {
        GameSound.Play(GameSoundType.Tap, GameSoundType.Change);
        GetComponent<Animator>().SetBool("fade", false);
        yield return new WaitForSeconds(0.5f);

        UIMgr.GetInstance().PopPanel();
        var mainPanel = UIMgr.GetInstance().GetPanel(UIMgr.PanelType.MainPanel) as MainPanel;
        // The battle view is opened before the recommendation is applied to it.
        mainPanel.ClickBattleBtn();
        mainPanel.RecommandBattle(battleConfigID);
    }
}
