/*
 * Result panel for an offline match. Show fills both player slots from one win flag and reports
 * the finished level to analytics. It also routes the back key to the back button's handler, which
 * fades the panel out and leaves the room after half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OfflineSettlementPanel : BasePanel
{
    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);

        Button back = panel.FindChild("Image_Back").GetComponent<Button>();
        back.onClick.AddListener(ClickBackBtn);
    }

    void ClickBackBtn()
    {
        GetUICoroutine().StartCoroutine(closePanel());
    }

    public override void Show(object param)
    {
        // param must be an object array whose first element is the local player's win flag;
        // Player2 is shown with the opposite result.
        bool isLocalPlayerWin = (bool)((object[])param)[0];
        panel.FindChild("Player/Player1").GetComponent<SettlementPlayer>().ShowOfflineInfo(isLocalPlayerWin);
        panel.FindChild("Player/Player2").GetComponent<SettlementPlayer>().ShowOfflineInfo(!isLocalPlayerWin);

        GameAnalytics.instance.FinishLevel("Pratice");
        panel.GetComponent<BackButtonHandler>().SetHandler(ClickBackBtn);
    }

    IEnumerator closePanel()
    {
        panel.GetComponent<Animator>().SetTrigger("FadeOut");
        yield return new WaitForSeconds(0.5f);
        SingleClass<FightMgr>.GetInstance().LeaveRoom();
    }
}
