/*
 * Supplies the gold products to ShopCurrencyPage ordered by their shop config weight. It also
 * scrolls back to the top whenever the page is enabled.
 */
using UnityEngine;
using EnhancedUI;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ShopGoldPage : ShopCurrencyPage
{
    public ScrollRect scroller;
    //overwrite shop of ShopCurrencyPage
    protected override List<Product> getProducts()
    {
        var products = new List<Product>(IAPManager.instance.goldProducts);
        var configs = new List<IShopConfig>();
        var shopconfigtable = RuntimeGameConfigs.instance.shop;

        foreach (var p in products)
        {
            configs.Add(shopconfigtable.GetConfigByStoreIdentifier(p.definition.id));
        }
        configs.Sort(new System.Comparison<IShopConfig>(ShopConfig.WeightAscending));

        // Rebuilds the product list in config order by matching each config's storeIdentifier to a
        // product id and taking the first match. For example, products P1 (weight 5) and P2
        // (weight 2) come out as P2, P1.
        var sortedProducts = new List<Product>();

        foreach (var o in configs)
        {
            foreach (var p in products)
            {
                if (o.storeIdentifier.Equals(p.definition.id))
                {
                    sortedProducts.Add(p);
                    break;
                }
            }
        }
        return sortedProducts;
    }

    private void OnEnable()
    {
        //custom position to the very top of the list 
        scroller.normalizedPosition = Vector2.up;
    }
}
