/*
 * Serializable shop entry that exposes its private serialized fields as read-write properties. It
 * derives special-offer flags from the id and the granted currency from type and finalPrice.
 * WeightAscending orders entries by weight for sorting.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShopConfig : IShopConfig
{
    [SerializeField] private int _id;
    [SerializeField] private int _weight;
    [SerializeField] private string _name;
    [SerializeField] private string _type;
    [SerializeField] private float _cost;
    [SerializeField] private int _discount;
    [SerializeField] private int _defaultPrice;
    [SerializeField] private int _finalPrice;
    [SerializeField] private string _spriteName;
    [SerializeField] private bool _hot;
    [SerializeField] private bool _bestOffer;
    [SerializeField] private bool _display;
    [SerializeField] private string _storeIdentifier;
    public int id { get { return this._id; } set { this._id = value; } }
    public int weight { get { return this._weight; } set { this._weight = value; } }
    public string name { get { return this._name; } set { this._name = value; } }
    public string type { get { return this._type; } set { this._type = value; } }
    public float cost { get { return this._cost; } set { this._cost = value; } }
    public int discount { get { return this._discount; } set { this._discount = value; } }
    public int defaultPrice { get { return this._defaultPrice; } set { this._defaultPrice = value; } }
    public int finalPrice { get { return this._finalPrice; } set { this._finalPrice = value; } }
    public string spriteName { get { return this._spriteName; } set { this._spriteName = value; } }
    public bool hot { get { return this._hot; } set { this._hot = value; } }
    public bool bestOffer { get { return this._bestOffer; } set { this._bestOffer = value; } }
    public bool display { get { return this._display; } set { this._display = value; } }
    public string storeIdentifier { get { return this._storeIdentifier; } set { this._storeIdentifier = value; } }
    /// <summary>
    /// Ids 20 through 29 count as offer A, and any id of 30 or more counts as offer B, so the two
    /// flags never overlap.
    /// </summary>
    public bool isSpecialOfferA { get { return this.id >= 20 && this.id < 30; } }
    public bool isSpecialOfferB { get { return this.id >= 30; } }

    static Dictionary<string, int> priority;

    public GameMoney product
    {
        get
        {
            // Matching is exact and case-sensitive: "Chip" with finalPrice 100 yields
            // GameMoney(100, 0), and "Gold" yields GameMoney(0, 100).
            switch (type)
            {
                case "Chip":
                    return new GameMoney(finalPrice, 0);
                case "Gold":
                    return new GameMoney(0, finalPrice);
                default:
                    // Any other type, including null, throws on every read, so entries must use
                    // one of the two strings.
                    throw new System.Exception("Not recognize type parameter " + type);
            }
        }
    }


    /// <summary>
    /// Takes the interface so that mixed IShopConfig implementations can be sorted together, and
    /// nulls come first.
    /// </summary>
    public static int WeightAscending(IShopConfig left, IShopConfig right)
    {
        if(left == null && right == null)
        {
            return 0;
        }
        else if(left == null)
        {
            return -1;
        }
        else if(right == null)
        {
            return 1;
        }
        else
        {
            // Weights 5 and 3 give a positive result, so the entry with weight 3 sorts first.
            return left.weight.CompareTo(right.weight);
        }
    }
}
