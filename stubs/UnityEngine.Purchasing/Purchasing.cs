// Stand-in for Unity's in-app purchasing and the app stores behind it; the store is not rebuilt and answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { UserCancelled }

    public enum InitializationFailureReason { }

    public enum AppleStorePromotionVisibility { Default }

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
    }

    public interface IStoreExtension { }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
        void SetStorePromotionOrder(List<Product> products);
        void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visible);
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }

    public static class GooglePlay { public const string Name = "GooglePlay"; }

    /// <summary>A product's ID in each store.</summary>
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) ids[store] = id;
        }

        public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get { return id; } }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        /// <summary>
        /// Every product counts as available to purchase here, whatever a real store would report.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return receipt != null; } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> list = new List<Product>();

        public Product WithID(string id) { return list.Find(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// The store IDs are ignored, so storeSpecificId is always the plain id, unlike Unity IAP,
        /// which takes it from the IDs given for the current store.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.list.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Hands the listener a controller holding the built products.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized is called at once, inside Initialize, and OnInitializeFailed is never
            // called; Unity IAP answers later, once the store has replied.
            FakeStore store = new FakeStore(listener, builder.products);
            listener.OnInitialized(store, store);
        }
    }

    /// <summary>
    /// The store: it answers unpaid (a purchase fails, a restore finds nothing). Only a test sets
    /// Paid, and then a purchase puts a receipt on the product and is processed.
    /// </summary>
    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        public static bool Paid;

        readonly IStoreListener listener;

        internal FakeStore(IStoreListener listener, ProductCollection products)
        {
            this.listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            if (!Paid)
            {
                listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            product.receipt = "receipt:" + product.definition.id;
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }

        public T GetExtension<T>() where T : IStoreExtension { return (T)(object)this; }

        public void RestoreTransactions(Action<bool> callback) { callback(true); }
        public void SetStorePromotionOrder(List<Product> products) { }
        public void SetStorePromotionVisibility(Product product, AppleStorePromotionVisibility visible) { }
    }
}
