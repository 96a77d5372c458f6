/*
 * One reusable confirmation dialog, held by UIMgr as ConfirmationPanel. InitPanel looks up the
 * widgets by child path, wires both buttons and hides the dialog. ShowConfirmMsg shows that same
 * instance and overwrites its texts and both callback/parameter pairs, so a second call before the
 * user answers replaces the first caller's callbacks. Each button hides the dialog, then calls its
 * stored callback with its stored parameter.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class ConfirmPanel : BasePanel
{
    private Text title;
    private Text content;
    private Button confirmBtn;
    private Text confirmText;
    private Button cancelBtn;

    /// <summary>
    /// These stay set after a click and are replaced only by the next ShowConfirmMsg.
    /// </summary>
    private Action<object> confirmCallback = null;
    private object confirmParam = null;
    private Action<object> cancelCallback = null;
    private object cancelParam = null;

    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);

        // These paths depend on the dialog's child hierarchy under Window.
        title = panel.FindChild("Window/Title").GetComponent<Text>();
        content = panel.FindChild("Window/Text1").GetComponent<Text>();

        confirmBtn = panel.FindChild("Window/BottomL").GetComponent<Button>();
        confirmText = panel.FindChild("Window/BottomL/Text").GetComponent<Text>();
        cancelBtn = panel.FindChild("Window/Bottom_Exit").GetComponent<Button>();

        confirmBtn.onClick.AddListener(ClickConfirmBtn);
        cancelBtn.onClick.AddListener(ClickCancelBtn);

        // The dialog stays hidden until ShowConfirmMsg activates it.
        panel.gameObject.SetActive(false);
    }

    void ClickConfirmBtn()
    {
        GameSound.Play(GameSoundType.Click);

        // The dialog is hidden before the callback runs, so a callback that calls ShowConfirmMsg
        // again leaves the new dialog visible.
        panel.gameObject.SetActive(false);

        if (confirmCallback != null)
            confirmCallback(confirmParam);
    }

    void ClickCancelBtn()
    {
        GameSound.Play(GameSoundType.Click);

        panel.gameObject.SetActive(false);

        if (cancelCallback != null)
            cancelCallback(cancelParam);
    }

    public override void Show(object param)
    {
        // see: ShowConfirmMsg()
    }

    /// <summary>
    /// Hides the dialog without invoking either callback.
    /// </summary>
    public static void ClosePanel()
    {
        var confirmPopUp = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.ConfirmationPanel) as ConfirmPanel;
        confirmPopUp.panel.gameObject.SetActive(false);
    }
	
    /// <summary>
    /// A null cancelCallback means cancel only hides the dialog.
    /// </summary>
    public static void ShowConfirmMsg(string title, string content, string confirmStr,
            Action<object> confirmCallback, object confirmParam = null,
            Action<object> cancelCallback = null, object cancelParam = null)
    {
        var confirmPopUp = SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.ConfirmationPanel) as ConfirmPanel;
        confirmPopUp.panel.gameObject.SetActive(true);

        confirmPopUp.title.text = title;
        confirmPopUp.content.text = content;
        confirmPopUp.confirmText.text = confirmStr;

        confirmPopUp.confirmCallback = confirmCallback;
        confirmPopUp.confirmParam = confirmParam;
        confirmPopUp.cancelCallback = cancelCallback;
        confirmPopUp.cancelParam = cancelParam;
    }
}
