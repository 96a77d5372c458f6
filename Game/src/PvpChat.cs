/*
 * Opens and closes the in-match chat window and fills its phrase and emotion pages from the local
 * user's unlocked lists. Choosing an item shows it on the PvP panel on this side, sends it through
 * the match network and closes the window. openFlag holds the window state, and every open or
 * close goes through WindowSwitch. In offline matches the lists are not built and the object turns
 * itself off when enabled.
 */
using UnityEngine;

/// <summary>
/// 控制聊天的窗口开关，以及界面数据更新
/// </summary>
public class PvpChat : MonoBehaviour
{
    public GameObject chatInputWindow;
    public GameObject sentencePage;
    public GameObject expressionPage;
    public GameObject closeBg;
    public GameObject pvpMenuPanel;
    public GameObject sentenceItemPrefab;
    public GameObject expressionItemPrefab;

    /// <summary>
    /// True while the chat input window is open.
    /// </summary>
    bool openFlag;

    /// <summary>
    /// 主界面按键调用，切换打开状态
    /// </summary>
    public void WindowSwitch()
    {
        openFlag = !openFlag;
        chatInputWindow.SetActive(openFlag);

        if (openFlag)
        {
            ShowUnlockItems();
        }

        // On close, closeBg is hidden only when the menu panel is inactive, so the backdrop stays
        // up for an open menu.
        if (openFlag || !pvpMenuPanel.activeSelf)
        {
            closeBg.SetActive(openFlag);
        }
    }

    /// <summary>
    /// 显示表情，传输表情信息
    /// </summary>
    public void SendExpression(int index)
    {
        showExpression(index);
        // -1 in the sentence slot means the message carries only an expression.
        SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendExpressionMessage(index, -1);
        WindowSwitch();
    }

    /// <summary>
    /// 显示句子，传输句子信息
    /// </summary>
    public void SendSentence(int index)
    {
        showSentence(index);
        // -1 in the expression slot means the message carries only a sentence.
        SingleClass<FightMgr>.GetInstance().ballLogic.matchNetwork.SendExpressionMessage(-1, index);
        WindowSwitch();
    }

    public void SentenceSubPage(bool isOn)
    {
        // Acts only when this toggle turns on, because switching away is handled by the other
        // page's toggle turning on.
        if (isOn)
        {
            sentencePage.SetActive(true);
            expressionPage.SetActive(false);
        }
    }

    public void ExpressionSubPage(bool isOn)
    {
        if (isOn)
        {
            sentencePage.SetActive(false);
            expressionPage.SetActive(true);
        }
    }

    public void CloseWindow()
    {
        // The guard keeps a close request on a window that is already closed from opening it.
        if (openFlag)
        {
            WindowSwitch();
        }
    }

    public void ClickBg()
    {
        if (openFlag)
        {
            WindowSwitch();
        }
    }

    public void ShowUnlockItems()
    {
		if (SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
		{
			return;
		}
        ChatDataManager chatData = UserCustomDataGetter.LocalUser().chatData;
        var phrases = chatData.GetAllUnlockedPhrases();
        Transform sentencePageItems = sentencePage.transform.GetChild(0);
        // Sizes the child list to the phrase count, then child i gets phrase i, so the code relies
        // on child order.
        sentencePageItems.GetComponent<ChildNumberArrangement>().ArrangeChildren(phrases.Count, sentenceItemPrefab, null);
        for (int i = 0; i < phrases.Count; i++)
        {
            sentencePageItems.GetChild(i).GetComponent<IngameSentenceItem>().Initialize(phrases[i]);
        }

        var emotions = chatData.GetAllUnlockedEmotions();
        Transform expressionPageItems = expressionPage.transform.GetChild(0);
        expressionPageItems.GetComponent<ChildNumberArrangement>().ArrangeChildren(emotions.Count, expressionItemPrefab, null);
        for (int i = 0; i < emotions.Count; i++)
        {
            expressionPageItems.GetChild(i).GetComponent<IngameExpressionItem>().Initialize(emotions[i]);
        }
    }

    private void OnEnable()
    {
        // Each enable starts with the window closed.
        openFlag = false;
        chatInputWindow.SetActive(openFlag);
        ShowUnlockItems();
		if (SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
		{
			gameObject.SetActive(false);
		}
    }

    private void showExpression(int id)
    {
        var pvp = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvp != null)
        {
            pvp.ShowExpression(true, RuntimeGameConfigs.instance.emotion.GetConfig(id));
        }
    }

    private void showSentence(int id)
    {
        var pvp = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel;
        if (pvp != null)
        {
            // The text is passed through as rich text.
            string htmlText = RuntimeGameConfigs.instance.praise.GetConfig(id).textContent;
            pvp.ShowSentence(true, htmlText);
        }
    }
}
