/*
 * Queues hint messages in static state and shows them one at a time: each message moves the text
 * up over one second, then the text is cleared and reset before the next. InitPanel must run first
 * to supply the text element.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintPanel : BasePanel
{
    private static Vector3 msgEndPos = new Vector3(0, 380, 0);
    private static List<string> msgList = new List<string>();
    private Transform hintPanel;
    private static Text hintMsg;
    private static bool showing = false;
    private static TweenCallback mb;
    public override void InitPanel(Transform panel)
    {
        base.InitPanel(panel);
        hintPanel = panel;
        hintMsg = hintPanel.FindChild("HintMsg").GetComponent<Text>();
    }

    public override void Show(object param)
    {
    }

    public static void ShowHintMsg(string str)
    {
        msgList.Add(str);
        // While a tween runs, a new message just waits; the completion callback picks it up.
        if (!showing)
        {
            ShowHintQueue();
        }
    }

    private static void ShowHintQueue()
    {
        if (msgList.Count > 0)
        {
            hintMsg.text = msgList[0];

            // SetUpdate(true) runs the tween on unscaled time, so it still plays when time scale
            // is zero.
            Tweener tw = hintMsg.rectTransform.DOLocalMove(msgEndPos, 1).SetUpdate(true).SetEase(Ease.Linear);
            showing = true;

            TweenCallback callback = delegate() {
                hintMsg.transform.localPosition = Vector3.zero;
                hintMsg.text = string.Empty;
                showing = false;
                ShowHintQueue();
            };
            tw.OnComplete(callback);

            msgList.RemoveAt(0);
        }
    }
}
