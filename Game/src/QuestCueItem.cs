/*
 * Fills one reward-cue card in the quest panel from a CueConfig and turns a tap on it into a jump
 * to the shop. Init sets the name, the cue sprite and the quality sprite, then appends the quest
 * manager's time limit to the info text. ClickCue acts only once the player's active value has
 * reached the cue's threshold. It then closes the quest panel and, half a second later, rebuilds
 * the panel stack as the main panel with the shop on top, opened on that cue.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class QuestCueItem : MonoBehaviour
{
    public QuestPanel questPanel;
    public Text txtInfo;
    public Text txtName;
    public Image imgCue;
    public Image imgQuality;

    public UIParameter force;
    public UIParameter spin;
    public UIParameter aim;
    public SpriteCollection cueSprites;
    public SpriteCollection qualitySprites;


    // Use this for initialization
    void Start ()
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Init(CueConfig config)
    {
        txtName.text = config.displayName;
        imgCue.sprite = cueSprites.GetSpriteByName(config.spriteName);
        // The quality sprite is found by matching part of each sprite's name, not by a direct
        // lookup; see GetQualitySprite.
        imgQuality.sprite = GetQualitySprite(config.quality);
        ShowTimeLimitHour();
    }

    private void ShowTimeLimitHour()
    {
        QuestCueInfo info = FrontEndUserData.questManager.questCueInfo;
        // With no positive limit, txtInfo is left as it was.
        if (info.timeLimitHour > 0)
        {
            // The limit is turned into seconds and back, so hour equals timeLimitHour and min and
            // second are zero. TimeSpan then folds hours past 24 into days: 30 gives 1 day 6 hours
            // and the text "1d 6h 0m 0s".
            int hour = info.timeLimitHour * 3600 / 3600;
            int min = info.timeLimitHour * 3600 % 3600 / 60;
            int second = info.timeLimitHour * 3600 % 3600 % 60;

            TimeSpan ts = new TimeSpan(hour, min, second);
            txtInfo.text = RuntimeGameConfigs.instance.text.GetText(1269);
            if (ts.Days > 0)
            {
                txtInfo.text += string.Format("{0}d {1}h {2}m {3}s", ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
            }
            else if (ts.Hours > 0)
            {
                txtInfo.text += string.Format("{0}h {1}m {2}s", ts.Hours, ts.Minutes, ts.Seconds);
            }
            else
            {
                txtInfo.text += string.Format("{0}m {1}s", ts.Minutes, ts.Seconds);
            }
        }
    }

    private Sprite GetQualitySprite(string qualityName)
    {
        foreach (Sprite sprite in qualitySprites.sprites)
        {
            // Each sprite name must split on '_' or '-' into at least three pieces. The third
            // piece is compared with qualityName, the first match is returned, and null is
            // returned when nothing matches.
            string[] splitArray = sprite.name.Split(new char[] { '_', '-' });
            if( qualityName.Equals(splitArray[2]))
            {
                return sprite;
            }
        }
        return null;
    }

    public void ClickCue()
    {
        QuestManager questMgr = FrontEndUserData.questManager;
        if (questMgr.actiateVale >= questMgr.questCueInfo.activeValue)
        {
            StartCoroutine(OpenLinkPage());
        }
    }

    private IEnumerator OpenLinkPage()
    {
        // Detach the end-of-animation callback before closing, then wait 0.5 s before the panels
        // are replaced.
        questPanel.animationExt.onAniamtionEnd = null;
        questPanel.CloseWnd();
        yield return new WaitForSeconds(0.5f);
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null) as MainPanel;
        ShopPanel shop = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
        shop.GoToCuePage(FrontEndUserData.questManager.questCueInfo.cue);
    }
}
