/*
 * Lays out one ShopCurrencyItem per product returned by getProducts, which subclasses override;
 * the base version returns an empty list. Nothing is laid out if IAPManager is not purchase-ready
 * when Start runs.
 */
using UnityEngine;
using EnhancedUI;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class ShopCurrencyPage : MonoBehaviour
{
    public GameObject itemPrefab;
    public ChildNumberArrangement contentNode;
    //property for children class to overwrite
    protected virtual List<Product> getProducts()
    {
        return new List<Product>();
    }

	// Use this for initialization
	protected virtual void Start ()
    {
        if (!IAPManager.instance.purchaseReady)
            return;

        List<Product> products = getProducts();
        contentNode.ArrangeChildren(products.Count, itemPrefab, null);

        ShopConfigTable shopConfig = RuntimeGameConfigs.instance.shop;
        for (int i=0; i<products.Count; ++i)
        {
            IShopConfig config = shopConfig.GetConfigByStoreIdentifier(products[i].definition.id);
            // Child i is paired with products[i], so the child order after ArrangeChildren must
            // match the product order.
            contentNode.transform.GetChild(i).GetComponent<ShopCurrencyItem>().Initialize(products[i],config);
        }
	}
}
