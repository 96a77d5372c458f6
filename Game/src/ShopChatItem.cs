/*
 * Base for shop chat entries: subclasses set themselves up from a chat config and report their
 * purchase state, while shared helpers order the entries and route a currency shortage.
 */
using UnityEngine;
using ValtaLin;
using UnityEngine.UI;

public abstract class ShopChatItem : MonoBehaviour
{
	public string bundleIdentifier;
	public UnityEngine.UI.Text price;
	public int weight;
	public UnityEngine.UI.Text type;
	public Image costIcon;
	public Sprite chipIcon;
	public Sprite goldIcon;
	
	protected GameMoney cost;
	protected abstract bool purchased
	{
		get;
	}
	public abstract void Init(ChatConfig chat);

	/// <summary>
	/// Nulls sort last; other entries sort by ascending weight.
	/// </summary>
	public static int Ordering(ShopChatItem left, ShopChatItem right)
	{
		if(left == null && right == null)
		{
			return 0;
		}
		if(left == null)
		{
			return 1;
		}
		if(right == null)
		{
			return -1;
		}
		return left.weight.CompareTo(right.weight);
	}
	protected void currencyNotEnough()
	{
		// Cost types other than chip or gold do nothing.
		if(cost.moneyType == GameMoney.MoneyType.CHIP)
		{
			CurrencyNotEnoughHandler.ChipNotEnough();
		}
		else if(cost.moneyType == GameMoney.MoneyType.GOLD)
		{
			CurrencyNotEnoughHandler.GoldNotEnough();
		}
	}
}
