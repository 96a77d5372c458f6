/*
 * Shows the most recent trophy on the personal data panel with its image, name and remaining time.
 * When the manager reports TrophyType.INVALID, it shows the no-trophy marks and tip instead. The
 * view button is grayed and disabled in battle. Otherwise it switches the panel to the honor hall,
 * passing afterPanelPop, which focuses the hall's trophy page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RecentTrophy : BasePersonalDataPanel {
    public SpriteCollection trophySprites;
    public Image trophyImg;
    public Text trophyName;
    public Text leftTime;
    public GameObject[] noTrophyMark;
    public GameObject noTrophyTip;
    public Button viewButton;
    public GameObject lightCup;

    bool isInBattle
    {
        get
        {
            return GetComponentInParent<PersonalDataPanel>().inBattle;
        }
    }

    public void JumptoTrophyPage()
    {
        if (isInBattle) return;
        GameSound.Play(GameSoundType.Tap);
        GetComponentInParent<PersonalDataPanel>().SwitchPanel(UIMgr.PanelType.HonorHallsPanel,afterPanelPop);
    }

    public override void Initialize(IAppPlayerInfo data)
    {
        initialize(new UserCustomDataGetter(data).trophy);
    }

    public override void InitializeAsLocal()
    {
        initialize(FrontEndUserData.trophyManager);
    }

    private void initialize(TrophyManager mgr)
    {
        TrophyType recentTrophy = mgr.recentTrophy;
        // The image and both texts are grouped so that the collection's enabled flag toggles them
        // together.
        MonoBehaviourCollection collection = new MonoBehaviourCollection();
        collection.Add(trophyImg, trophyName, leftTime);
        if (recentTrophy != TrophyType.INVALID)
        {
            collection.enabled = true;
            TrophySprites sprites = new TrophySprites(trophySprites);
            trophyImg.sprite = sprites.GetSprite(recentTrophy);
            trophyName.text = TrophyManager.GetTrophyName(recentTrophy);
            TimeSpan span = mgr.GetTrophyLeftTime(recentTrophy);
            // Only whole days and hours are shown, e.g. 2 days 5 hours 40 minutes reads "2 d 5 h".
            leftTime.text = string.Format("{0} d {1} h",span.Days,span.Hours);

            foreach(GameObject go in noTrophyMark)
            {
                go.SetActive(false);
            }
            noTrophyTip.SetActive(false);
        }
        else
        {
            collection.enabled = false;
            // With no trophy, the marks are hidden in battle, but the tip is still shown.
            bool enableFlag = !isInBattle;
            Debug.Log("enableFlag " + enableFlag);
            foreach (GameObject go in noTrophyMark)
            {
                go.SetActive(enableFlag);
            }
            noTrophyTip.SetActive(true);
        }

        lightCup.SetActive(recentTrophy != TrophyType.INVALID);
        viewButton.interactable = !isInBattle;
        Color color = isInBattle ? Color.grey : Color.white;
        foreach(Graphic graphic in viewButton.GetComponentsInChildren<Graphic>())
        {
            graphic.color = color;
        }
    }

    void afterPanelPop(Transform panelTransform)
    {
        panelTransform.GetComponent<HonorHallsPanel>().FocusTrophyPage();
    }
}
