using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using PVPSdk;

/// <summary>
/// Grants validated purchases and closes them. The store keeps a purchase pending until it is
/// confirmed and hands it again after a restart, so each transaction is credited once only: its
/// id is logged before the pending purchase is confirmed.
/// </summary>
public class ProductDeliverer : MonoBehaviour
{
    private const string DELIVERED_KEY = "DeliveredTransactions";

    public IStoreController controller;

    /// <summary>
    /// Credits the product's currency once, shows the purchase pop-up, then confirms the purchase.
    /// </summary>
    public void Deliver(Product product)
    {
        if (!IsDelivered(product.transactionID))
        {
            ShopConfig config = RuntimeGameConfigs.instance.shop.GetConfigByStoreIdentifier(product.definition.id);
            GameMoney money = config.product;

            logDelivered(product.transactionID);
            GameCurrency.GetInstance().AddCurrency(money);
            NotifyPopper.PurchaseCurrency(money);
            countActivityPurchase(config);

            PlayerPrefs.SetInt("LastChargeRank", PriceRankConverter.PriceToRank(config.cost));
            if (!FrontEndUserData.chargedPlayer)
            {
                FrontEndUserData.chargedPlayer = true;
            }
            GameAnalytics.instance.Transaction(product.definition.id, config.cost, product.metadata.isoCurrencyCode);
        }
        Confirm(product);
    }

    /// <summary>
    /// Closes the pending purchase without granting anything (a receipt the server refused).
    /// </summary>
    public void Confirm(Product product)
    {
        if (controller != null)
        {
            controller.ConfirmPendingPurchase(product);
        }
    }

    public bool IsDelivered(string transactionID)
    {
        return deliveredTransactions.Contains(transactionID);
    }

    private List<string> deliveredTransactions
    {
        get
        {
            string saved = PlayerPrefs.GetString(DELIVERED_KEY, "");
            return new List<string>(saved.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }
    }

    private void logDelivered(string transactionID)
    {
        PlayerPrefs.SetString(DELIVERED_KEY, PlayerPrefs.GetString(DELIVERED_KEY, "") + transactionID + "\n");
    }

    /// <summary>
    /// A purchase of one of the running activity's items counts towards that item's limit.
    /// </summary>
    private void countActivityPurchase(ShopConfig config)
    {
        ActivityModelConfig activity = ActivityPanel.GetCurrActivityConfig();
        if (activity == null || (activity.shopID1 != config.id && activity.shopID2 != config.id))
        {
            return;
        }

        string key = ActivityPanel.GetUserDateKey(activity.id, config.id);
        int count = new UserCustomDataGetter(PVPGlobal.localAppPlayer).GetActivityCount(key);
        var setter = new UserCustomDataSetter(PVPGlobal.localAppPlayer);
        setter.BeginSet();
        setter.SetActivityCount(key, count + 1);
        setter.EndSet();
    }
}
