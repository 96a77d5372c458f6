/*
 * Routes a player who lacks chips or gold. Players who have charged before are sent to an activity
 * panel or to the shop page for that currency, and others get an advertisement panel. A shop panel
 * already on top is reused, otherwise one is pushed, and its not-enough mark is set before the
 * page switch.
 */
using System;
using UnityEngine;
using ValtaLin;
public class CurrencyNotEnoughHandler
{
	public static void ChipNotEnough()
	{
		if(FrontEndUserData.chargedPlayer)
		{
			// An active activity config takes precedence over the shop, and only for chips.
			if(ActivityPanel.GetCurrActivityConfig() != null)
			{
				ActivityPanel.Show(null);
			}
			else
			{
				ShopPanel panel = null;
				if(SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.ShopPanel))
				{
					panel = SingleClass<UIMgr>.GetInstance().currPanel.panel.GetComponent<ShopPanel>();
				}
				else
				{
					panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
				}
				panel.chipNotEnoughMark = true;
				panel.GoToBuyChipPage();
			}
		}
		else
		{
			AdvertisePanel.Display(AdvertisePanel.Type.FIRST_CHARGE, false);
		}
	}

	public static void GoldNotEnough()
	{
		if(FrontEndUserData.chargedPlayer)
		{
			ShopPanel panel = null;
			if(SingleClass<UIMgr>.GetInstance().CurrentPanelIsType(UIMgr.PanelType.ShopPanel))
			{
				panel = SingleClass<UIMgr>.GetInstance().currPanel.panel.GetComponent<ShopPanel>();
			}
			else
			{
				panel = SingleClass<UIMgr>.GetInstance().PushPanel(UIMgr.PanelType.ShopPanel, null).panel.GetComponent<ShopPanel>();
			}
			panel.goldNotEnoughMark = true;
			panel.GoToBuyGoldPage();
		}
		else
		{
			AdvertisePanel.Display(AdvertisePanel.Type.GOLD_DISCOUNT, false);
		}
	}
}
