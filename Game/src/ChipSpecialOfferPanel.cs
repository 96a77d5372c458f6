/*
 * Shows a chip offer whose shop config is picked from the player's last charge rank and the
 * panel's colour type. It fills in the old price, new price and cost from that config, and issues
 * that config's store purchase when asked.
 */
using UnityEngine;
using ValtaLin;
using UnityEngine.Purchasing;

public class ChipSpecialOfferPanel : MonoBehaviour {
	public UnityEngine.UI.Text oldPrice;
	public UnityEngine.UI.Text cost;
	public ImageNumberFlexible newPrice;
	public SpecialOfferType type;
	ShopConfig purchasePointConfig;

	public enum SpecialOfferType{BLUE, RED}
	public void Purchase()
	{
		if(IAPManager.instance.purchaseReady)
		{
			IAPManager.instance.IssuePurchase(purchasePointConfig.storeIdentifier);
		}
	}
	void OnEnable()
	{
		// The stored rank plus one is kept within 2..maxRank: a stored 3 gives 4, then rank 3, so
		// BLUE loads config 23 and RED loads 33.
		int chargedRank = Mathf.Clamp(PlayerPrefs.GetInt("LastChargeRank", 1) + 1, 2, PriceRankConverter.maxRank);
		int rank = chargedRank - 1;
		int configId;
		if(rank == 0)
		{
			configId = 20;
		}
		else
		{
			if(type == SpecialOfferType.BLUE)
			{
				configId = rank + 20;
			}
			else
			{
				configId = rank + 30;
			}
		}

		purchasePointConfig = RuntimeGameConfigs.instance.shop.GetConfig(configId);
		oldPrice.text = purchasePointConfig.defaultPrice.ToString().FormatDigit();
		newPrice.ChangeNumber(purchasePointConfig.finalPrice.ToString().FormatDigit());
		cost.text = string.Format("${0}", purchasePointConfig.cost);

	}
}
