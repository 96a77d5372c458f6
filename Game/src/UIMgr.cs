/*
 * Keeps UI panels on a stack. PushPanel creates a BasePanel wrapper for the type and places its
 * prefab, or a preloaded copy, under FunctionPanel. It stretches the panel, initialises and shows
 * it, then records it in panelDic and on the stack. PopPanel and ClearPanels remove panels from
 * the top. The generateType panels are created once under GeneralPanel and found through GetPanel,
 * never stacked. The shop panel is hidden on pop and reused on the next push. InitUIRes must run
 * before any push, because it finds the parent transforms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game.Account.Db;

public class UIMgr : SingleClass<UIMgr>
{
    public GameObject normalUIBg;
    /// <summary>
    /// The wrapper being pushed. ShowPanelCallback reads it, so it is assigned before the prefab is
    /// shown.
    /// </summary>
    public BasePanel currPanel;
    private GameObject canvas;
    private Transform functionPanel;
    private Transform generatePanel;
    /// <summary>
    /// Latest wrapper for each pushed type. Pops leave entries in place and only ClearPanels
    /// empties it, so GetPanel can return a popped panel.
    /// </summary>
    private Dictionary<PanelType, BasePanel> panelDic = new Dictionary<PanelType, BasePanel>();
    private Stack<PanelTarget> panelStack = new Stack<PanelTarget>();
    private Dictionary<PanelType, BasePanel> generatePanelDic = new Dictionary<PanelType, BasePanel>();
    /// <summary>
    /// Preloaded inactive instances by type. PushPanel uses one instead of instantiating, and
    /// ClearPreLoadPanel only forgets the references.
    /// </summary>
    private Dictionary<PanelType, GameObject> resDic = new Dictionary<PanelType, GameObject>();
    /// <summary>
    /// These four types are instantiated once at init under GeneralPanel and kept in
    /// generatePanelDic.
    /// </summary>
    PanelType[] generateType = new PanelType[] { PanelType.ChallengeFriendPanel, PanelType.HintPanel, PanelType.ConfirmationPanel, PanelType.AchievementRow };
    private Action popUpCallback;
    /// <summary>
    /// Pops still to go before popUpCallback fires; see PopPanel.
    /// </summary>
    private int popUpCountCallback;

    public enum PanelType : int {
        NONE = -1,
        LoginPanel,
        MainPanel,
        BattleMatchingPanel,
        PvPPanel,
        HintPanel,
        SettlementPanel,
        OfflineSettlementPanel,
        PersonalDataPanel,
        RankPanel,
        ShopPanel,
        ConfirmationPanel,
        HonorHallsPanel,
        WheelOfFortunePanel,
        WheelSpinRewardPanel,
        FreeChipPanel,
        SettingsPanel,
        CelebratePanel,
        AdvertisingPanel,
        LevelUpPanel,
        GetAchievementPanel,
        FeedbackPanel,
        FriendsListPanel,
        FacebookWindowPanel,
        UpdatePanel,
        TutorialConfirmationPanel,
        EncourageConfirmationPanel,
        FreePrizeConfirmationPanel,
        ChallengeFriendPanel,
        EvaluationConfirmationPanel,
        LanguagePanel,
        ActivityPanel,
        WelcomePanel,
        AchievementRow,
        TaskPanel,
    };

    /// <summary>
    /// The shop wrapper, kept across pops so its object is hidden instead of destroyed.
    /// </summary>
    private BasePanel cachedShopPanel;
    /// <summary>
    /// Destroys the kept shop object and forgets it, so the next shop push builds a new one.
    /// </summary>
    public void ClearCachedShopPanel()
    {
        if (cachedShopPanel != null)
        {
            UnityEngine.Object.Destroy(cachedShopPanel.panel.gameObject);
            cachedShopPanel = null;
        }
    }

    /// <summary>
    /// 初始化Canvas及通用面板；
    /// </summary>
    public void InitUIRes()
    {
        // Found by name, so the scene needs a "Canvas" object with FunctionPanel, GeneralPanel and
        // FunctionPanel/Bg children.
        canvas = GameObject.Find("Canvas");
        functionPanel = canvas.transform.FindChild("FunctionPanel");
        generatePanel = canvas.transform.FindChild("GeneralPanel");
        normalUIBg = canvas.transform.FindChild("FunctionPanel/Bg").gameObject;
        InitGeneratePanel();
    }

    public BasePanel GetPanel(PanelType panelType)
    {
        // Pushed panels are checked before generated ones, so a type present in both returns the
        // pushed wrapper.
        if (panelDic.ContainsKey(panelType))
        {
            return panelDic[panelType];
        }
        else if (generatePanelDic.ContainsKey(panelType))
        {
            return generatePanelDic[panelType];
        }
        return null;
    }

    public Camera GetUICamera()
    {
        // Searched again on every call; nothing is cached.
        return canvas.transform.FindChild("UICamera").GetComponent<Camera>();
    }

    /// <summary>
    /// Replaces any earlier pending callback. With count 2, the callback runs on the second
    /// PopPanel and is then cleared.
    /// </summary>
    public void SetPopupCallback(Action popUpCallback, int count)
    {
        this.popUpCallback = popUpCallback;
        this.popUpCountCallback = count;
    }

    public bool CurrentPanelIsType(PanelType type)
    {
        if (0 == panelStack.Count)
        {
            return false;
        }
        else
        {
            // Only the top of the stack is compared.
            return panelStack.Peek().type == type;
        }
    }

    private void InitGeneratePanel()
    {
        for (int i = 0; i < generateType.Length; i++)
        {
            InitPanelCallback(UIPrefabReference.instance.GetPrefab(generateType[i].ToString()), generateType[i]);
        }
    }

    private void InitPanelCallback(UnityEngine.Object prefab, object param)
    {
        // A null prefab is skipped, leaving that type out of generatePanelDic.
        if (prefab == null)
        {
            return;
        }
        Transform panel = ((GameObject)GameObject.Instantiate(prefab)).transform;
        panel.SetParent(generatePanel);
        panel.localScale = Vector3.one;
        RectTransform rectTransform = panel.gameObject.GetComponent<RectTransform>();
        // Zero offsets make the panel's edges sit on its anchors, so a stretched-anchor prefab
        // fills GeneralPanel.
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;

        BasePanel basePanel = GetPanelByType((PanelType)param);
        basePanel.InitPanel(panel);
        generatePanelDic[(PanelType)param] = basePanel;
    }

    public void ShowNormalBg(bool show)
    {
        normalUIBg.SetActive(show);
    }

    public BasePanel PushPanel(PanelType panelType, object param = null)
    {
		if (panelType == UIMgr.PanelType.AchievementRow) 
		{
			Debug.Log ("panelType:" + panelType.ToString());
		}
        // Pushing the type already on top throws; a type deeper in the stack may be pushed again.
        if (CurrentPanelIsType(panelType))
        {
            throw new InvalidOperationException("Detect pushing same ui panel in, interrupt operation. Current panel: " + panelType.ToString());
        }

        // A reused shop is brought to the front and shown without Show, so param is ignored and
        // currPanel keeps its old value.
        if (panelType == PanelType.ShopPanel && cachedShopPanel != null)
        {
            cachedShopPanel.panel.SetAsLastSibling();
            cachedShopPanel.panel.gameObject.SetActive(true);
            panelDic[panelType] = cachedShopPanel;
            panelStack.Push(new PanelTarget(panelType, cachedShopPanel));
            return cachedShopPanel;
        }

        currPanel = GetPanelByType(panelType);
        // A preloaded instance is passed as a Transform, so the overload that skips Instantiate is
        // used.
        if (resDic.ContainsKey(panelType) && resDic[panelType] != null)
        {
            ShowPanelCallback(resDic[panelType].transform, param);
        }
        else
        {
            ShowPanelCallback(UIPrefabReference.instance.GetPrefab(panelType.ToString()), param);
        }
        panelDic[panelType] = currPanel;
        // AchievementRow is shown and recorded but not stacked, so pops and the back button never
        // reach it.
        if (panelType != PanelType.AchievementRow)
        {
            panelStack.Push(new PanelTarget(panelType, currPanel));
        }
        if (panelType == PanelType.ShopPanel)
        {
            cachedShopPanel = currPanel;
        }
        return currPanel;
    }

    public void ClearPreLoadPanel()
    {
        resDic.Clear();
    }

    public void PreLoadPanel(PanelType panelType)
    {
            PreLoadPanelCallback(UIPrefabReference.instance.GetPrefab(panelType.ToString()), panelType);
    }

    private void PreLoadPanelCallback(UnityEngine.Object prefab, object param)
    {
        // Created at the scene root and deactivated until a push reparents and activates it.
        resDic[(PanelType)param] = (GameObject)GameObject.Instantiate(prefab);
        resDic[(PanelType)param].SetActive(false);
    }

    public void PopPanel()
    {
        // An empty stack throws rather than being ignored.
        if (0 >= panelStack.Count)
        {
            throw new System.Exception("UI panel stack is empty.");
        }

        // The shop is only hidden so that PushPanel can reuse it; every other panel's wrapper is
        // destroyed.
        if (CurrentPanelIsType(PanelType.ShopPanel))
        {
            panelStack.Pop().panel.panel.gameObject.SetActive(false);
        }
        else
        {
            panelStack.Pop().panel.Destroy();
        }

        // Counts down only while a callback is pending. With a count of 2, the first pop leaves 1,
        // and the second fires the callback and clears it.
        if (popUpCountCallback > 0 && popUpCallback != null)
        {
            --popUpCountCallback;
            if (popUpCountCallback == 0)
            {
                popUpCallback();
                popUpCallback = null;
            }
        }
    }

    /// <summary>
    /// Applies the same shop-or-destroy rule to every stacked panel, then empties panelDic.
    /// Generated panels and any pending pop callback stay.
    /// </summary>
    public void ClearPanels()
    {
        while (panelStack.Count != 0)
        {
            if (panelStack.Peek().type == PanelType.ShopPanel)
            {
                panelStack.Pop().panel.panel.gameObject.SetActive(false);
            }
            else
            {
                panelStack.Pop().panel.Destroy();
            }
        }
        panelDic.Clear();
    }

    /// <summary>
    /// Returns true only if the top panel has a BackButtonHandler that can handle the press and it
    /// was invoked; false leaves the press to the caller.
    /// </summary>
    public bool HandleBackButton()
    {
        if (panelStack.Count == 0) return false;

        PanelTarget target = panelStack.Peek();
        BackButtonHandler handler = target.panel.panel.GetComponent<BackButtonHandler>();
        if (handler == null || !handler.canHandle) return false;

        handler.HandleBackButton();
        return true;
    }

    /// <summary>
    /// 获取UI对应的Panel，生成或激活；
    /// </summary>
    private void ShowPanelCallback(UnityEngine.Object prefab, object param)
    {
        // A missing prefab is only logged; PushPanel still records and stacks currPanel without
        // InitPanel or Show.
        if (prefab == null)
        {
            Debug.LogError("Load UI prefab failed.");
            return;
        }

        Transform panel = ((GameObject)GameObject.Instantiate(prefab)).transform;
        ShowPanelCallback(panel, param);
    }

    private void ShowPanelCallback(Transform panel, object param)
    {
        // Activation is needed for preloaded instances, which PreLoadPanelCallback deactivated.
        panel.gameObject.SetActive(true);
        panel.SetParent(functionPanel);
        panel.localScale = Vector3.one;
        RectTransform rectTransform = panel.gameObject.GetComponent<RectTransform>();
        rectTransform.offsetMin = Vector2.zero;
        rectTransform.offsetMax = Vector2.zero;
        // InitPanel runs before Show, so the wrapper is bound to its transform before it displays
        // anything.
        currPanel.InitPanel(panel);
        currPanel.Show(param);
    }

    /// <summary>
    /// 返回对应Panel类型的实例
    /// </summary>
    /// <param name="panelType"></param>
    /// <returns></returns>
    private static BasePanel GetPanelByType(PanelType panelType)
    {

        BasePanel panel = null;
        // Types without their own case get a BasePanelAdapter.
        switch (panelType)
        {
            case PanelType.MainPanel:
                panel = new MainPanel();
                break;

            case PanelType.BattleMatchingPanel:
                panel = new BattleMatchingPanel();
                break;
            case PanelType.PvPPanel:
                panel = new PvPPanel();
                break;
            case PanelType.HintPanel:
                panel = new HintPanel();
                break;
            case PanelType.SettlementPanel:
                panel = new SettlementPanel();
                break;
            case PanelType.ConfirmationPanel:
                panel = new ConfirmPanel();
                break;
            case PanelType.TutorialConfirmationPanel:
                panel = new TutorialConfirmationPanel();
                break;
            case PanelType.OfflineSettlementPanel:
                panel = new OfflineSettlementPanel();
                break;
            case PanelType.EncourageConfirmationPanel:
                panel = new EncourageConfirmationPanel();
                break;
            case PanelType.AchievementRow:
                panel = new AchievementTip();
                break;
            case PanelType.TaskPanel:
                panel = new QuestPanel();
                break;
            default:
                panel = new BasePanelAdapter();
                break;
        }

        return panel;
    }
    
    /// <summary>
    /// Stack entry pairing a type with its wrapper, so stack checks compare types without
    /// inspecting the wrapper.
    /// </summary>
    private class PanelTarget
    {
        public PanelType type;
        public BasePanel panel;
        public PanelTarget(PanelType type, BasePanel panel)
        {
            this.type = type;
            this.panel = panel;
        }
    }
}
