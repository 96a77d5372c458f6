/*
 * One row of the quest list, recycled by the EnhancedScroller through QuestPage. Init shows a
 * quest's text, progress and reward, sets the button label and records whether the quest is
 * complete. OnClickBtn branches on that flag. A completed quest pays out and the page reloads.
 * Otherwise the row closes the quest panel and, after half a second, opens the main panel plus the
 * page named by linkPage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class QuestItem : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
{
    public QuestPage questPage;
    public Text txtName;
    public Text txtContent;
    public Text txtProgress;
    public Image imgProgress;
    public Text btnText;

    private QuestInfo _questInfo;

    public Sprite[] moneySprites;
    public Image imgPoints;
    public Text txtPoint;
    public Image imgMoney;
    public Text txtMoney;


	// Use this for initialization
	void Start ()
    {
    
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public QuestManager questMgr
    {
        get { return FrontEndUserData.questManager; }
    }

    private bool _bCompleted = false;

    public void Init(QuestInfo questInfo)
    {
        _questInfo = questInfo;
        // The quest's content is a format string whose {0} is filled with the target number.
        txtContent.text = string.Format(_questInfo.content, _questInfo.number);

        int curValue = questMgr.GetQuestValue(_questInfo);
        _bCompleted = questMgr.IsQuestComplete(_questInfo);

        string strCompleted = RuntimeGameConfigs.instance.text.GetText(1201);
        // Progress reads as current value over target, such as "3/5", until the quest counts as
        // complete; then it shows the completion text instead.
        txtProgress.text = _bCompleted ? strCompleted : curValue + "/" + questInfo.number;

        txtName.text = _questInfo.name;
        // Chips take priority over gold. When both are zero neither branch runs, so a recycled row
        // keeps the money sprite and amount of the quest it showed before.
        if (questInfo.chips > 0)
        {
            imgMoney.sprite = moneySprites[0];
            txtMoney.text = questInfo.chips + "";
        }
        else if (questInfo.gold > 0)
        {
            imgMoney.sprite = moneySprites[1];
            txtMoney.text = questInfo.gold + "";
        }

        btnText.text = _bCompleted ? RuntimeGameConfigs.instance.text.GetText(1728) : RuntimeGameConfigs.instance.text.GetText(1927);

        // Once the active value reaches the cue threshold, the points badge is hidden and the
        // money icon moves up to y -2. Otherwise the badge shows this quest's active value and the
        // icon sits lower, at y -26.
        if (questMgr.actiateVale >= questMgr.questCueInfo.activeValue)
        {
            imgPoints.gameObject.SetActive(false);
            imgMoney.rectTransform.localPosition = new Vector3(185, -2, 0);
        }
        else
        {
            txtPoint.text = questInfo.activeValue.ToString();
            imgPoints.gameObject.SetActive(true);
            imgMoney.rectTransform.localPosition = new Vector3(185, -26, 0);
        }
    }

    public void OnClickBtn()
    {
        if (_bCompleted)
        {
            FrontEndUserData.questManager.TakePrize(_questInfo);
            // Reload the page so every row is rebuilt from the quest manager's updated state.
            questPage.Init(true);
        }
        else
        {
            StartCoroutine(OpenLinkPage());
        }
    }

    

    private IEnumerator OpenLinkPage()
    {
        questPage.questPanel.animationExt.onAniamtionEnd = null;
        questPage.questPanel.CloseWnd();
        yield return new WaitForSeconds(0.5f);
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        MainPanel mainPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null) as MainPanel;
        if (_questInfo.linkPage == QuestLinkPage.Shop)
        {
            ShopPanel shop = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
            // key1 picks the shop page: 1 for chips, 2 for gold, 3 for the cue page with -1. Any
            // other value leaves the shop on the page it opens with.
            if (  _questInfo.key1 == 1)
            {
                shop.GoToBuyChipPage();
            }
            else if (_questInfo.key1 == 2)
            {
                shop.GoToBuyGoldPage();
            }
            else  if ( _questInfo.key1 == 3)
            {
                shop.GoToCuePage(-1);
            }

        }
        else if (_questInfo.linkPage == QuestLinkPage.Battle)
        {
            mainPanel.ClickBattleBtn();
        }
        else if (_questInfo.linkPage == QuestLinkPage.Spin)
        {
            mainPanel.OpenWheelSpin();
        }
        else if (_questInfo.linkPage == QuestLinkPage.WatchVideo)
        {
            // The free-chip panel is pushed only when the main panel's tutorial check allows it;
            // otherwise the player is left on the main panel.
            if(mainPanel.TutorialCanOpenUI())
            {
                SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.FreeChipPanel, null);
            }
        }
    }
}
