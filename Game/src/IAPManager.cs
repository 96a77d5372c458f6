/*
 * Sets up Unity IAP as a single persistent object: Start registers every shop config as a
 * consumable product and begins initialization, and OnInitialized stores the controller, shares it
 * with ProductDeliverer and sorts products into gold, chip and special-offer lists. Purchases
 * start through IssuePurchase, and each purchase the store reports is handed to a new
 * PurchaseValidator and left pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

[RequireComponent(typeof(ProductDeliverer))]
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager instance;
    private IStoreController controller;

    private static string string1 = "GOOGLE_PLAY_PUBLIC_KEY_PART1";
    private string str3;

    /// <summary>
    /// True only after OnInitialized has stored the controller; both IssuePurchase methods need
    /// this, since they call the controller directly.
    /// </summary>
    public bool purchaseReady {
        get {
            return (controller == null) ? false : true;
        }
    }
    
    public List<Product> chipProducts { get; private set; }

    public List<Product> goldProducts { get; private set; }

    public List<Product> specialOfferProducts { get; private set; }





    private List<PurchaseValidator> validators;

    void Awake()
    {
        str3 = "GOOGLE_PLAY_PUBLIC_KEY_PART2";
        validators = new List<PurchaseValidator>();
    }

    void Start()
    {
        // A second copy destroys its whole GameObject, so only the first manager initializes the
        // store.
        if (instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        controller = null;
        DontDestroyOnLoad(gameObject);
        
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (var config in RuntimeGameConfigs.instance.shop.configs)
        {
            builder.AddProduct(config.storeIdentifier, UnityEngine.Purchasing.ProductType.Consumable);
        }

        string str4 = "GOOGLE_PLAY_PUBLIC_KEY_PART3";

        // The Google Play public key is the three pieces joined in order; str3 is set in Awake,
        // which runs before Start.
        builder.Configure<IGooglePlayConfiguration>().SetPublicKey(string1 + str3 + str4);

        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        this.controller = controller;
        
        GetComponent<ProductDeliverer>().controller = controller;

        chipProducts = new List<Product>();
        goldProducts = new List<Product>();
        specialOfferProducts = new List<Product>();
        
        var shop = RuntimeGameConfigs.instance.shop;
        foreach(var product in controller.products.all)
        {
            var config = shop.GetConfigByStoreIdentifier(product.definition.id);
            
            // Gold or Chip products with display off, and products of any other type, all land in
            // specialOfferProducts.
            if (config.type.Equals("Gold") && config.display)
            {
                goldProducts.Add(product);
            }
            else if (config.type.Equals("Chip") && config.display)
            {
                chipProducts.Add(product);
            }
            else
            {
                specialOfferProducts.Add(product);
            }
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("Unity IAP initialize failed with error " + error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var validator = new PurchaseValidator(e, GetComponent<ProductDeliverer>());
        // The validator is kept in the list so it stays referenced while it works; returning
        // Pending leaves the purchase unconfirmed with the store for now.
        validators.Add(validator);
        validator.Validate();

        return PurchaseProcessingResult.Pending;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.LogWarning("Purchase failure.");
    }

    public void IssuePurchase(Product product)
    {
        controller.InitiatePurchase(product);
    }

    /// <summary>
    /// Matches the store id exactly and buys the first hit; an unknown id does nothing.
    /// </summary>
    public void IssuePurchase(string storeIdentifier)
    {
        foreach (var product in controller.products.all)
        {
            if (storeIdentifier.Equals(product.definition.id))
            {
                IssuePurchase(product);
                break;
            }
        }
    }
}
