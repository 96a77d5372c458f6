/*
 * Shows the first activity whose time window contains the server time, with two offers and a
 * countdown. The static Show picks the activity, pushes the panel through UIMgr, and fills the
 * background and both ActivityCommodityItem rows. OnEnable starts a countdown that updates once
 * per second. ClickClose is also bound to the back button in Awake; it fades the panel, pops it
 * after half a second and then runs the optional close callback.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using System.Collections.Generic;

public class ActivityPanel : MonoBehaviour {

    public Text cdText;
    public Image bg;
    public SpriteCollection spriteCollection;
    public ActivityCommodityItem item1;
    public ActivityCommodityItem item2;
    private ActivityModelConfig currActivity;

    private System.Action closeCallback;
    private bool closing;

    void Awake()
    {
        this.GetComponent<BackButtonHandler>().SetHandler(ClickClose);
    }
    void OnEnable()
    {
        StartCoroutine(CountDown());
    }
    public static void Show(System.Action closeCallback = null)
    {
        //如果找不到符合条件的活动
        ActivityModelConfig currActivity = GetCurrActivityConfig();
        // When no activity is running, no panel is pushed and the close callback is never invoked.
        if(currActivity == null)
        {
            return;
        }

        // CountDown skips ticks while currActivity is null, so it can run before these fields are
        // assigned.
        ActivityPanel panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ActivityPanel).panel.GetComponent<ActivityPanel>();
        panel.closeCallback = closeCallback;
        panel.currActivity = currActivity;

        panel.bg.sprite = panel.spriteCollection.GetSpriteByName(currActivity.imageBG);
        panel.item1.Show(currActivity.commodityMultiple1, currActivity.commodityOffer1, currActivity.commodityButton1, currActivity.shopID1, panel.spriteCollection.GetSpriteByName(currActivity.imageCommodity1), currActivity, currActivity.countLimit1);
        panel.item2.Show(currActivity.commodityMultiple2, currActivity.commodityOffer2, currActivity.commodityButton2, currActivity.shopID2, panel.spriteCollection.GetSpriteByName(currActivity.imageCommodity2), currActivity, currActivity.countLimit2);
    }
    public static string GetUserDateKey(int activityModelID, int shopID)
    { 
        // Builds the per-player counter key: activity 3 with shop 12 gives activityModel_3_12.
        // ActivityCommodityItem reads the purchase count under this key.
        return new StringBuilder("activityModel").Append("_").Append(activityModelID).Append("_").Append(shopID).ToString();
    }
    public static ActivityModelConfig GetCurrActivityConfig()
    {
        //LoginService.serverTime warmup <0 的时候时间还没初始化好
        int serverTime = LoginService.serverTime;
        if(serverTime <= 0)
        {
            return null;
        }
       
        ActivityModelConfig[] configs = RuntimeGameConfigs.instance.activityModel.configs;
        ActivityModelConfig currActivity = null;
        long ticks = LoginService.serverTicks;
        // Configs are scanned in array order and the first window containing the ticks wins, so
        // overlapping activities resolve to the earliest one listed.
        for (int i = 0; i < configs.Length; i++)
        {
            if (configs[i].InActivityTime(ticks))
            {
                currActivity = configs[i];
                break;
            }
        }
        return currActivity;
    }


    private IEnumerator CountDown()
    {
        while (true)
        {
            if(currActivity != null)
            {
                TimeSpan time2End = currActivity.TimeToEnd(LoginService.serverTicks);
                // Units above the largest nonzero one are dropped: 1 day 2 h gives "1d 2h 0m 0s",
                // 0 days 3 h gives "3h 0m 0s", and 45 min 7 s gives "45m 7s".
                if (time2End.Days > 0)
                {
                    this.cdText.text = string.Format("{0}d {1}h {2}m {3}s", time2End.Days, time2End.Hours, time2End.Minutes, time2End.Seconds);
                }
                else if (time2End.Hours > 0)
                {
                    this.cdText.text = string.Format("{0}h {1}m {2}s", time2End.Hours, time2End.Minutes, time2End.Seconds);
                }
                else
                {
                    this.cdText.text = string.Format("{0}m {1}s", time2End.Minutes, time2End.Seconds);
                }
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void ClickClose()
    {
        // A second tap or back press during the fade would pop a second panel.
        if (closing) return;
        closing = true;
        this.gameObject.GetComponent<Animator>().SetTrigger("FadeOut");
        StartCoroutine(DelayClose());
    }

    private IEnumerator DelayClose()
    {
        // The half-second wait lets FadeOut play before the pop, and the callback runs only after
        // the pop.
        yield return new WaitForSeconds(0.5f);
        SingleClass<UIMgr>.GetInstance().PopPanel();
        if (this.closeCallback != null)
        {
            closeCallback();
        }
    }
}
