/*
 * Shows a tutorial confirmation dialog and runs a callback after it closes. ShowConfirmMsg pushes
 * the panel, fetches the instance, and stores a callback and an argument for each outcome.
 * InitPanel wires only the confirm button; no listener for ClickCancleBtn is added here.
 * DelayClose fades the panel, waits one second, pops it and then calls the callback for the chosen
 * outcome.
 */
using ZENDADOR.PVPSdk.Lobby;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialConfirmationPanel : BasePanel
{
    private Action<object> confirmCallback;
    private object confirmParam;
    private Action<object> cancelCallback;
    private object cancelParam;
    private bool closing;

    /**
	 * @param -confirmCallback : action for confirm button
	 * @param -cancleCallback : action for cancle button
	 */
    public static void ShowConfirmMsg(Action<object> confirmCallback, object confirmParam, Action<object> cancelCallback, object cancelParam)
    {
        SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.TutorialConfirmationPanel);
        TutorialConfirmationPanel panel = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.TutorialConfirmationPanel) as TutorialConfirmationPanel;
        panel.confirmCallback = confirmCallback;
        panel.confirmParam = confirmParam;
        panel.cancelCallback = cancelCallback;
        panel.cancelParam = cancelParam;
        panel.panel.GetComponentInChildren<CanvasGroup>().alpha = 1f;
    }

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);
        Button confirmBtn = panel.FindChild("Window/Buttom").GetComponent<Button>();
        confirmBtn.onClick.AddListener(ClickConfirmBtn);
    }

    public override void Show(object param)
    {
    }

    public void ClickConfirmBtn()
    {
        this.GetUICoroutine().StartCoroutine(this.DelayClose(true));
    }

    public void ClickCancleBtn()
    {
        this.GetUICoroutine().StartCoroutine(this.DelayClose(false));
    }

    private IEnumerator DelayClose(bool isConfirm)
    {
        // A second tap during the fade would pop a second panel and run the callback again.
        if (closing) yield break;
        closing = true;
        this.panel.gameObject.GetComponent<Animator>().SetTrigger("FadeOut");
        // The one-second wait lets the fade play before the panel is popped.
        yield return new WaitForSeconds(1);
        SingleClass<UIMgr>.GetInstance().PopPanel();
        // The panel is popped before the callback runs, and each callback receives its own stored
        // argument. If the chosen callback is null, the dialog just closes.
        if (isConfirm && confirmCallback != null)
        {
            confirmCallback(confirmParam);
        }
        else if (!isConfirm && cancelCallback != null)
        {
            cancelCallback(cancelParam);
        }
    }
}
