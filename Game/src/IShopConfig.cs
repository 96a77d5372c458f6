/// <summary>
/// Read-only view of one shop entry: weight, prices, discount, store identifier, badges and the
/// GameMoney it gives.
/// </summary>
public interface IShopConfig
{
	int weight { get; }
	string type { get; }
	float cost { get; }
	int discount { get; }
	int defaultPrice { get; }
	int finalPrice { get; }
	string spriteName { get; }
	string storeIdentifier { get; }
	bool hot { get; }
	bool bestOffer { get; }
	GameMoney product { get; }
}
