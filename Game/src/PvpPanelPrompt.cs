/*
 * Queues messages for the top prompt banner and slides it in and out, while middle prompts spawn a
 * fresh clone of a template banner each time. ShowPrompt shows a text at once when nothing is on
 * screen and otherwise appends it to promptList. HidePrompt slides the banner back and, when that
 * finishes, shows the next queued text. The constructor subscribes to match prompt events and
 * Dispose unsubscribes; Init must run before any prompt arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PvpPanelPrompt
{
    private PvpPanelMiddlePrompt middlePrompt;
    private Text prompt;
    private Transform promptParent;
    private IEnumerator promptEnumerator;
    private float promptInitPos;
    private float promptTopPos;
    private bool promptShowing;
    private List<string> promptList = new List<string>();
    /// <summary>
    /// Auto-hide flag per text, keyed by the text itself, so queuing the same text twice makes both
    /// copies use the later flag.
    /// </summary>
    private Dictionary<string, bool> autoDic = new Dictionary<string, bool>();

    public PvpPanelPrompt()
    {
        SingleClass<BallOneMatch>.GetInstance().promptMessageService += ShowPrompt;
        SingleClass<BallOneMatch>.GetInstance().promptMessageMiddleService += ShowPromptMiddle;
    }

    public void Dispose()
    {
        SingleClass<BallOneMatch>.GetInstance().promptMessageService -= ShowPrompt;
        SingleClass<BallOneMatch>.GetInstance().promptMessageMiddleService -= ShowPromptMiddle;
    }

    public void Init(Transform panel)
    {
        promptParent = panel.FindChild("Prompt");
        prompt = panel.FindChild("Prompt/Text").GetComponent<Text>();
        middlePrompt = panel.FindChild("Prompt-Middle").GetComponent<PvpPanelMiddlePrompt>();
        promptInitPos = promptParent.localPosition.y;
        // The shown position is 90 units above the rest position.
        promptTopPos = promptInitPos + 90;
    }

    public void ShowPromptMiddle(string text)
    {
        // A clone per call lets several middle prompts overlap, and each clone destroys itself
        // when its animation ends.
        Transform t = UnityEngine.Object.Instantiate(middlePrompt.gameObject).transform;
        t.SetParent(middlePrompt.transform.parent);
        t.localScale = Vector3.one;
        t.localPosition = middlePrompt.transform.localPosition;
        var banner = t.GetComponent<PvpPanelMiddlePrompt>();
        banner.Show(text);
    }

    public void ShowPrompt(string text, bool autoHide)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        autoDic[text] = autoHide;
        if (promptShowing)
        {
            promptList.Add(text);
        }
        else
        {
            promptShowing = true;
            prompt.text = text;
            SlideShowPrompt(promptTopPos);

            // A prompt without auto-hide stays up until HidePrompt is called.
            if (autoDic[text])
            {
                PvPPanel pvPPanel = (SingleClass<UIMgr>.GetInstance().GetPanel(UIMgr.PanelType.PvPPanel)) as PvPPanel;
                // Restarts the three-second timer so that an earlier timer cannot hide this newer
                // prompt.
                if (promptEnumerator != null)
                {
                    pvPPanel.GetUICoroutine().StopCoroutine(promptEnumerator);
                }
                promptEnumerator = DelayHidePrompt();
                pvPPanel.GetUICoroutine().StartCoroutine(promptEnumerator);
            }
        }
    }

    public void HidePrompt()
    {
        TweenCallback callback = () =>
        {
            promptShowing = false;
            if (promptList.Count > 0)
            {
                // promptShowing is already false here, so ShowPrompt displays the text at once
                // instead of queuing it again, and index 0 is removed afterwards.
                ShowPrompt(promptList[0], autoDic[promptList[0]]);
                promptList.RemoveAt(0);
            }
        };
        SlideShowPrompt(promptInitPos, callback);
    }

    IEnumerator DelayHidePrompt()
    {
        yield return new WaitForSeconds(3f);
        HidePrompt();
    }

    void SlideShowPrompt(float posY, TweenCallback callback = null)
    {
        Vector3 pos = promptParent.localPosition;
        pos.y = posY;
        Tweener tweener = promptParent.DOLocalMove(pos, 0.3f).SetUpdate(true).SetEase(Ease.Linear);
        tweener.OnComplete(callback);
    }
}
