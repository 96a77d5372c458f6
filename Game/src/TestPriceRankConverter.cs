using UnityEngine;

public class TestPriceRankConverter : MonoBehaviour
{
	void Start () {
        float[] prices = new float[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };

        foreach(var p in prices)
        {
            Debug.Log(string.Format("Current price {0}, next offer price {1}", p, getNextOffer(p)));
        }
	}

    /// <summary>
    /// Get the price of the lowest price(that is higher than current price).
    /// </summary>
    /// <param name="nowPrice"></param>
    /// <returns></returns>
    private float getNextOffer(float nowPrice)
    {
        var rank = PriceRankConverter.PriceToRank(nowPrice);
        // At the highest rank, rank + 1 is clamped to maxRank, so the next offer equals the
        // current price.
        var limitedRank = Mathf.Clamp(rank + 1, 0, PriceRankConverter.maxRank);
        return PriceRankConverter.RankToPrice(limitedRank);
    }
}
