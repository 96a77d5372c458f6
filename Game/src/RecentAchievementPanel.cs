/*
 * Fills the personal data panel's achievement strip with up to four recent achievement icons and
 * hides unused slots. When there are none, it shows the no-achievement marks. In battle, the view
 * button is disabled and grayed, and the reward red dot is suppressed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class RecentAchievementPanel : BasePersonalDataPanel {
    public GameObject[] achievementGameObjects;
    public Image[] achievementImages;
    public GameObject[] noAchievementMark;
    public Button viewButton;
    public Image notifyRedDot;
    public SpriteCollection achievementIcons;

    bool inBattle
    {
        get
        {
            return GetComponentInParent<PersonalDataPanel>().inBattle;
        }
    }

    public override void Initialize(IAppPlayerInfo data)
    {
        initialize(new UserCustomDataGetter(data).achievement);
    }

    public override void InitializeAsLocal()
    {
        initialize(FrontEndUserData.achievementManager);
    }

    private void initialize(AchievementManager mgr)
    {
        Queue<int> achievements = mgr.GetRecentAchievements(4);
        int i = 0;
        // len is read before the loop because each Dequeue shrinks the queue.
        int len = achievements.Count;
        for (; i < len; i++)
        {
            achievementGameObjects[i].SetActive(true);
            string imageName = RuntimeGameConfigs.instance.achievement.GetConfigByID(achievements.Dequeue()).imageName;
            achievementImages[i].sprite = achievementIcons.GetSpriteByName(imageName);
        }
        // i continues from the filled count, so only the remaining slots are hidden.
        for(; i < achievementGameObjects.Length; i++)
        {
            achievementGameObjects[i].SetActive(false);
        }

        foreach(GameObject go in noAchievementMark)
        {
            go.SetActive(len == 0);
        }

        viewButton.interactable = !inBattle;
        Color color = inBattle ? Color.grey : Color.white;
        // Every graphic under the button, the button's own included, gets the same tint.
        foreach (Graphic graphic in viewButton.GetComponentsInChildren<Graphic>())
        {
            graphic.color = color;
        }

        notifyRedDot.enabled = mgr.IsAnyUnreceivedAchievementReward() && !inBattle;
    }

    public void JumpToAchievementPanel()
    {
        if (inBattle) return;
        GameSound.Play(GameSoundType.Tap,GameSoundType.Change);
        GetComponentInParent<PersonalDataPanel>().SwitchPanel(UIMgr.PanelType.HonorHallsPanel, null);
    }
}
