// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that can't be had here. The builder's products
// come back through OnInitialized with titles and prices from the small catalogue below. The store answers unpaid:
// every purchase ends in OnPurchaseFailed. Only a test's own call to TestStore.Pay completes one, and then
// ProcessPurchase runs. Only the members the game calls. Not Unity IAP.
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { PurchasingUnavailable, PaymentDeclined, ProductUnavailable, UserCancelled, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        internal Dictionary<string, string> byStore = new Dictionary<string, string>();
        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                byStore[store] = id;
        }
        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ConfigurationBuilder
    {
        internal List<Product> products = new List<Product>();

        /// <summary>
        /// The module argument is ignored in this stub; Unity IAP builds its configuration from the
        /// module it is given.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // Always takes the Google Play ID when one is listed, else the generic id, whatever
            // the platform; Unity IAP picks the ID for the store in use.
            string storeId = storeIDs.byStore.TryGetValue(GooglePlay.Name, out var s) ? s : id;
            TestStore.catalogue.TryGetValue(storeId, out var listing);
            products.Add(new Product
            {
                definition = new ProductDefinition { id = id, storeSpecificId = storeId },
                availableToPurchase = listing != null,
                metadata = listing ?? new ProductMetadata()
            });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
    }

    public class ProductMetadata
    {
        public string localizedTitle = "";
        public string localizedDescription = "";
        public string isoCurrencyCode = "USD";
        public decimal localizedPrice;
        public string localizedPriceString = "";
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }

    public class ProductCollection
    {
        internal List<Product> list;
        public Product[] all { get { return list.ToArray(); } }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            TestStore.listener = listener;
            TestStore.controller = new TestStore { products = new ProductCollection { list = builder.products } };
            // OnInitialized is called at once, before Initialize returns, and OnInitializeFailed
            // never is; in Unity IAP initialization completes later and can fail, for instance
            // when no products are available.
            listener.OnInitialized(TestStore.controller, TestStore.controller);
        }
    }

    // The stand-in's store: it declines every payment; Pay is for a test's own call only.
    public class TestStore : IStoreController, IExtensionProvider
    {
        internal static Dictionary<string, ProductMetadata> catalogue = new Dictionary<string, ProductMetadata>
        {
            { "com.spiel.gr2.pack2", Listing("GR100", 0.99m) },
            { "com.spiel.gr2.pack3", Listing("GR300", 1.99m) },
            { "com.spiel.gr2.pack4", Listing("GR800", 4.99m) },
            { "com.spiel.gr2.pack5", Listing("GR2000", 9.99m) },
        };
        internal static IStoreListener listener;
        internal static TestStore controller;

        public ProductCollection products { get; internal set; }

        static ProductMetadata Listing(string title, decimal price)
        {
            // The price string is always a dollar sign before the number; in Unity IAP it comes
            // from the store.
            return new ProductMetadata { localizedTitle = title, localizedDescription = title.Substring(2) + " credits", localizedPrice = price, localizedPriceString = "$" + price };
        }

        public void InitiatePurchase(Product product)
        {
            Console.WriteLine("Store: payment for " + product.definition.storeSpecificId + " declined");
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public static PurchaseProcessingResult Pay(string productId)
        {
            return listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = controller.products.WithID(productId) });
        }
    }
}
