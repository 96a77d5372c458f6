using System.Collections;
using System.Collections.Generic;
using JALRERA.Logic.Framework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spin (english) panel. It is a plain class that the PvP panel creates and initialises.
/// </summary>
public class PvPPanelEnglish
{
    public GameObject englishPanel;
    private EnglishIcon englishIcon;
    public Button englishBtn;
    private Button englishCloseBtn;
    public bool englishPanelCloseEnd = true;

    public void Init(Transform panel)
    {
        englishPanel = panel.FindChild("Masse/MassePanel").gameObject;
        englishBtn = panel.FindChild("Masse").GetComponent<Button>();
        englishCloseBtn = panel.FindChild("Masse/MassePanel/Shade").GetComponent<Button>();
        englishIcon = panel.FindChild("Masse/MassePanel/ENGLISH").GetComponent<EnglishIcon>();

        englishBtn.onClick.AddListener(ClickEnglishBtn);
        englishCloseBtn.onClick.AddListener(ClickEnglishCloseBtn);

        englishPanel.SetActive(false);
    }

    private void ClickEnglishBtn()
    {
        // Only the shooting side may open it; offline play always can.
        if (SingleClass<BallOneMatch>.GetInstance().isLocalPlayerTurn || SingleClass<BallOneMatch>.GetInstance().isOfflineMatch)
        {
            englishPanel.SetActive(true);
            englishPanel.GetComponent<Animator>().Play("Anim_Masse-In");

            englishPanelCloseEnd = false;
        }
    }

    public void ClickEnglishCloseBtn()
    {
        englishPanel.GetComponent<Animator>().Play("Anim_Masse-Out");

        // Spin is committed when the panel closes, not while dragging.
        SingleClass<BallOneHit>.GetInstance().ChangeEnglishPosition(englishIcon.GetEnglishDirection());

        (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel) as PvPPanel).GetUICoroutine().StartCoroutine(DelayCloseBtn());
    }

    private IEnumerator DelayCloseBtn()
    {
        yield return new WaitForSeconds(0.3f);
        englishPanel.SetActive(false);
    }

    public void ShowRivalEnglish(Vector2 pos)
    {
        Vector3 pos3 = new Vector3(pos.x, pos.y, 0);
        englishIcon.ShowRivalEnglish(pos3);
    }

    public void EnglishIconToZero()
    {
        // Clears both the local icon position and the shown rival spin.
        englishIcon.icon.localPosition = Vector2.zero;
        englishIcon.ShowRivalEnglish(Vector3.zero);
    }
}
