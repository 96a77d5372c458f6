/*
 * Displays one real-money currency offer and starts its purchase. Initialize must run first. It
 * stores the store Product that Buy hands to IAPManager, and the shop config whose amounts, price,
 * hot and best-offer flags, discount and sprite name fill the widgets.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class ShopCurrencyItem : MonoBehaviour
{
    public ImageNumberFlexible finalAmount;
    public Text originAmount;
    public Text price;
    public Text discountText;
    public AudioSource buySound;
    public GameObject hotMark;
    public GameObject bestOfferMark;
    public GameObject[] discountObjects;
    public Image icon;

    public SpriteCollection currencyIcons;
    private IShopConfig config;
    private Product product;
    
    public void Buy()
    {
        // The analytics event records the config's product type, not the store product id.
        buySound.Play();
        GameAnalytics.instance.CustomEvent("BuyCurrency", new Dictionary<string, object>
        {
            {"type",config.product.ToString()}
        });
        IAPManager.instance.IssuePurchase(product);
    }
    private void initialize(IShopConfig config)
    {
        this.config = config;
        finalAmount.ChangeNumber(Util.FormatDigit(config.finalPrice.ToString()));
        originAmount.text = Util.FormatDigit(config.defaultPrice.ToString());
        // The cost is shown with a dollar sign in front of the digit-formatted number.
        price.text = String.Format("${0}", Util.FormatDigit(config.cost.ToString()));
        hotMark.SetActive(config.hot);
        bestOfferMark.SetActive(config.bestOffer);
        
        // The discount widgets and text show only when the default and final amounts differ. For
        // example, a discount of 20 yields the text for ID 1160 followed by "+20%".
        if (config.defaultPrice != config.finalPrice)
        {
            foreach (var o in discountObjects)
            {
                o.SetActive(true);
            }
            
            discountText.text = string.Format("{1}+{0}%", config.discount, RuntimeGameConfigs.instance.text.GetText(1160));
        }
        else
        {
            foreach (var o in discountObjects)
            {
                o.SetActive(false);
            }
        }

        icon.sprite = currencyIcons.GetSpriteByName(config.spriteName);
    }
    public void Initialize(Product product, IShopConfig config)
    {
        this.product = product;
        initialize(config);
    }
}
