// Stands in for Unity IAP (UnityEngine.Purchasing), a plain billing stand-in. It initializes with the products the
// game configures and answers every purchase unpaid (OnPurchaseFailed, PaymentDeclined). Only a test's own call to
// the internal TestPurchases.Approve (visible to Game.Tests alone) lets the next purchase of a product through to
// ProcessPurchase; nothing in the game, the start or a setting can approve one.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { ExistingPurchasePending, ProductUnavailable, PaymentDeclined }
    public enum PurchaseProcessingResult { Pending }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }
    }

    // The store's data on a product: the stand-in's store sells in US dollars, the currency of the shop's costs.
    public class ProductMetadata
    {
        public string isoCurrencyCode { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public ProductMetadata metadata { get; private set; }
        public string transactionID { get; internal set; }
        public string receipt { get; internal set; }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            metadata = new ProductMetadata { isoCurrencyCode = "USD" };
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreConfiguration
    {
    }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule, IGooglePlayConfiguration
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }

        public void SetPublicKey(string key)
        {
        }
    }

    public class ConfigurationBuilder
    {
        readonly StandardPurchasingModule module;
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        ConfigurationBuilder(StandardPurchasingModule module)
        {
            this.module = module;
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            // Only the first module is used here, and it must be a StandardPurchasingModule or the
            // cast throws, while Unity IAP's ConfigurationBuilder.Instance takes any modules, the
            // rest included.
            return new ConfigurationBuilder((StandardPurchasingModule)first);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, type));
            return this;
        }

        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(IStoreConfiguration)module;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var store = new StoreController(listener, builder.products.ConvertAll(d => new Product(d)).ToArray());
            // OnInitialized runs before Initialize returns here, while Unity IAP reports
            // initialization later, once it has heard back from the store.
            listener.OnInitialized(store, store);
        }
    }

    class StoreController : IStoreController, IExtensionProvider
    {
        readonly IStoreListener listener;
        readonly HashSet<string> pending = new HashSet<string>();

        public ProductCollection products { get; private set; }

        internal StoreController(IStoreListener listener, Product[] all)
        {
            this.listener = listener;
            products = new ProductCollection(all);
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null || Array.IndexOf(products.all, product) < 0)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (pending.Contains(product.definition.id))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }
            if (!TestPurchases.Take(product.definition.id))
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.transactionID = Guid.NewGuid().ToString("N");
            product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"\"}";
            // The game answers Pending: the purchase waits for ConfirmPendingPurchase.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
            // The listener's answer to ProcessPurchase is not read, so the product stays pending
            // until ConfirmPendingPurchase, whereas Unity IAP finishes a purchase its listener
            // answers Complete; ProcessPurchase also runs inside InitiatePurchase here rather than
            // later, as Unity IAP calls it.
            pending.Add(product.definition.id);
        }

        public void ConfirmPendingPurchase(Product product)
        {
            pending.Remove(product.definition.id);
        }
    }

    // Test-only approval: each Approve(id) lets exactly one later purchase of that product be paid.
    internal static class TestPurchases
    {
        static readonly List<string> approved = new List<string>();

        internal static void Approve(string productId)
        {
            lock (approved) approved.Add(productId);
        }

        internal static bool Take(string productId)
        {
            lock (approved) return approved.Remove(productId);
        }
    }
}
