/*
 * Shows a confirm/cancel dialog and runs the chosen callback after it closes. ShowConfirmMsg
 * pushes the panel through UIMgr, fetches the instance, stores both callbacks and the cancel
 * argument, and sets the CanvasGroup alpha to 1. InitPanel wires both buttons to DelayClose.
 * DelayClose fades the panel, pops it after one second, and then calls confirmCallback, or
 * cancleCallback with cancleParam.
 */
using ZENDADOR.PVPSdk.Lobby;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class EncourageConfirmationPanel : BasePanel
{
    private Action confirmCallback;
    private Action<object> cancleCallback;
    private object cancleParam;
    private bool closing;

    /**
	 * @param -confirmCallback : action for confirm button
	 * @param -cancleCallback : action for cancle button
	 */
    public static void ShowConfirmMsg(Action confirmCallback, Action<object> cancleCallback, object cancleParam)
    {
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.EncourageConfirmationPanel);
        EncourageConfirmationPanel panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.EncourageConfirmationPanel) as EncourageConfirmationPanel;
        panel.confirmCallback = confirmCallback;
        panel.cancleCallback = cancleCallback;
        panel.cancleParam = cancleParam;
        panel.panel.GetComponentInChildren<CanvasGroup>().alpha = 1f;
    }

    public override void Show(object param)
    {
        
    }

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);
        Button confirmBtn = panel.FindChild("Window/Buttom").GetComponent<Button>();
        confirmBtn.onClick.AddListener(ClickConfirmBtn);
        Button cancleBtn = panel.FindChild("Window/Bottom_Exit").GetComponent<Button>();
        cancleBtn.onClick.AddListener(ClickCancleBtn);
    }

    private void ClickConfirmBtn()
    {
        // Both buttons share DelayClose, and the flag selects the callback. The coroutine is
        // hosted on the MonoBehaviour returned by GetUICoroutine.
        this.GetUICoroutine().StartCoroutine(this.DelayClose(true));
    }

    private void ClickCancleBtn()
    {
        this.GetUICoroutine().StartCoroutine(this.DelayClose(false));
    }

    private IEnumerator DelayClose(bool isConfirm)
    {
        // A second click during the fade would pop a second panel and run the callback again.
        if (closing) yield break;
        closing = true;
        this.panel.gameObject.GetComponent<Animator>().SetTrigger("FadeOut");

        // The one-second wait lets the fade finish before the panel is popped.
        yield return new WaitForSeconds(1);
        SingleClass<UIMgr>.GetInstance().PopPanel();
        // The panel is popped before the callback runs. If the callback for the chosen button is
        // null, the dialog just closes.
        if (isConfirm && confirmCallback != null)
        {
            confirmCallback();
        }
        else if(!isConfirm && cancleCallback != null)
        {
            cancleCallback(cancleParam);
        }
    }
}
