/*
 * Shows one purchasable offer inside the activity panel and starts its purchase. Show stores the
 * activity, the shop config and a count limit, and fills the labels from text ids and shop prices.
 * ClickBuy logs an analytics event. It checks the per-player purchase count and asks the IAP
 * manager to buy only when purchases are ready and the activity window contains the server time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityCommodityItem : MonoBehaviour {

    public UnityEngine.UI.Text multiple;
    public UnityEngine.UI.Text price;
    public UnityEngine.UI.Text buttonStr;
    public UnityEngine.UI.Text offerOld;
    public UnityEngine.UI.Image bg;
    public ImageNumberFlexible offerNew;
    private ActivityModelConfig currActivity;
    private ShopConfig shopConfig;
    private int countLimit;

    public void Show(string multiple, int price, int buttonStr, int shopID, Sprite bg, ActivityModelConfig currActivity, int countLimit)
    {
        this.currActivity = currActivity;
        this.countLimit = countLimit;

        TextConfigTable texts = RuntimeGameConfigs.instance.text;
        this.shopConfig = RuntimeGameConfigs.instance.shop.GetConfig(shopID);

        this.multiple.text = multiple;
        // The price and buttonStr arguments are text-table ids, not literal values; the price
        // label is the looked-up text with a dollar sign in front.
        this.price.text = "$" + texts.GetText(price);
        this.buttonStr.text = texts.GetText(buttonStr);
        this.offerOld.text = Util.FormatDigit(shopConfig.defaultPrice.ToString());
        this.offerNew.ChangeNumber(Util.FormatDigit(shopConfig.finalPrice.ToString()));

        this.bg.sprite = bg;
    }

    public void ClickBuy()
    {
        GameAnalytics.instance.CustomEvent("ActivityClick", new Dictionary<string, object>
        {
            {"Type", price.text }
        });
        if (IAPManager.instance.purchaseReady && currActivity.InActivityTime(LoginService.serverTicks))
        {
            // A countLimit of zero or less means no cap. Otherwise the count stored under the
            // activity/shop key must be below the limit: with limit 1 and a stored count of 1,
            // hint text 2028 is shown and no purchase starts.
            if(countLimit > 0)
            {
                string userDataKey = ActivityPanel.GetUserDateKey(this.currActivity.id, this.shopConfig.id);
                UserCustomDataGetter dataGetter = new UserCustomDataGetter(PVPSdk.PVPGlobal.localAppPlayer);
                if (dataGetter.GetActivityCount(userDataKey) >= countLimit)
                {
                    HintPanel.ShowHintMsg(RuntimeGameConfigs.instance.text.GetText(2028));
                    return;
                }
            }
            IAPManager.instance.IssuePurchase(shopConfig.storeIdentifier);
        }
    }
}
