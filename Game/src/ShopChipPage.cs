/*
 * Supplies the chip products in the order of their shop configs' weights, and scrolls the page
 * back to the top on each enable.
 */
using UnityEngine;
using System.Collections.Generic;
using ValtaLin;
using UnityEngine.Purchasing;

public class ShopChipPage : ShopCurrencyPage {
	public UnityEngine.UI.ScrollRect scroller;
	
	protected override List<Product> getProducts()
	{
		List<Product> products = new List<Product>(IAPManager.instance.chipProducts);
		List<IShopConfig> configs = new List<IShopConfig>();
		ShopConfigTable configTable= RuntimeGameConfigs.instance.shop;
		foreach(Product product in products)
		{
			configs.Add(configTable.GetConfigByStoreIdentifier(product.definition.id));
		}
		configs.Sort(ShopConfig.WeightAscending);
		List<Product> sortedProducts = new List<Product>();
		// Each config is matched back to its product by store identifier, taking the first match,
		// so the product list follows the config sort.
		foreach(IShopConfig config in configs)
		{
			foreach(Product product in products)
			{
				if(config.storeIdentifier.Equals(product.definition.id))
				{
					sortedProducts.Add(product);
					break;
				}
			}
		}
		return sortedProducts;
	}
	void OnEnable () {
		scroller.normalizedPosition = Vector2.up;
	}
}
