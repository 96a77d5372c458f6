/*
 * Picks one cue to suggest and opens the shop's cue page for it. getSuggestionList keeps only shop
 * cues that are unlocked, shown in the shop, not yet bought, and of higher quality weight than the
 * cue in use. OnEnable sorts those with CueManager.QualityAscending, stores the first, and shows
 * its sprite. When no cue qualifies, OnEnable hides the object instead. JumpToShop later opens the
 * shop at the stored cue's id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class CueSuggestion : MonoBehaviour {
    public Image cueImage;
    public SpriteCollection cueSprites;

    CueConfig suggestionCue;

    public static bool haveSuggestion {
        get {
            return getSuggestionList().Count > 0;
        }
    }

    public void JumpToShop()
    {
        // If OnEnable found no candidate, suggestionCue stays null and -1 is passed to
        // GoToCuePage.
        int cueId = suggestionCue == null ? -1 : suggestionCue.id;
        ShopPanel shopPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
        shopPanel.GoToCuePage(cueId);
    }

    private IEnumerator jumpToShop()
    {
        SettlementPanel panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.SettlementPanel) as SettlementPanel;
        panel.FadeOutPanel();
        yield return new WaitForSeconds(0.5f);
        SingleClass<UIMgr>.GetInstance().ClearPanels();
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.MainPanel, null);
        ShopPanel shopPanel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
        shopPanel.GoToCuePage(-1);
    }

    void OnEnable()
    {
        List<CueConfig> list = getSuggestionList();
        if(list.Count > 0)
        {
            list.Sort(CueManager.QualityAscending);
            suggestionCue = list[0];
            cueImage.sprite = cueSprites.GetSpriteByName(suggestionCue.spriteName);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    static List<CueConfig> getSuggestionList()
    {
        List<CueConfig> list = RuntimeGameConfigs.instance.cue.GetShopDisplayList();
        CueManager mgr = FrontEndUserData.cueManager;
        // A cue survives only if it passes all four tests; quality is compared by weight, so a cue
        // of the same weight as the one in use is dropped.
        list.RemoveAll(x => mgr.IsCueAlreadyBought(x.id)
        || !CueManager.IsCueUnlocked(x.id)
        || CueManager.CueQualityWeight(x.id) <= CueManager.CueQualityWeight(mgr.usingCue)
        || !x.isDisplayInShop);
        return list;
    }
}
