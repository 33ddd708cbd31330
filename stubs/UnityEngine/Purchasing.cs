// Stand-in for Unity IAP (a billing service is not rebuilt; it answers unpaid): Initialize hands the
// listener a controller with the products the builder holds, all available; every purchase is
// declined (OnPurchaseFailed, PaymentDeclined, in the next frame) and an Apple restore finds nothing. A paid purchase
// reaches ProcessPurchase only from a test, which makes its own Product and PurchaseEventArgs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
    }

    public class Product
    {
        /// <summary>
        /// The type is not kept, and storeSpecificId copies the id.
        /// </summary>
        public Product(string id, ProductType type)
        {
            definition = new ProductDefinition { id = id, storeSpecificId = id };
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; }
        public bool availableToPurchase { get; }
        public override string ToString() => definition.id;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public interface IStoreConfiguration { }

    public interface IGooglePlayConfiguration : IStoreConfiguration
    {
        void SetPublicKey(string key);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        class GooglePlay : IGooglePlayConfiguration
        {
            public void SetPublicKey(string key) { }
        }

        public static ConfigurationBuilder Instance(IPurchasingModule first) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product(id, type));
            return this;
        }

        /// <summary>
        /// Always builds the Google Play configuration, so asking for a configuration other than
        /// IGooglePlayConfiguration or its base fails the cast with InvalidCastException.
        /// </summary>
        public T Configure<T>() where T : IStoreConfiguration => (T)(IStoreConfiguration)new GooglePlay();
    }

    public static class UnityPurchasing
    {
        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            public IStoreListener listener;
            public ProductCollection products { get; set; }

            public void InitiatePurchase(Product product) => Engine.Later(() => listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined));
            /// <summary>
            /// The store itself is the one extension, so asking for an extension other than
            /// IAppleExtensions or its base fails the cast.
            /// </summary>
            public T GetExtension<T>() where T : IStoreExtension => (T)(IStoreExtension)this;
            public void RestoreTransactions(Action<bool> callback) => callback(false);
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs before Initialize returns, where Unity IAP calls it later, once
            // the store answers; OnInitializeFailed is never raised here.
            listener.OnInitialized(store, store);
        }
    }
}
