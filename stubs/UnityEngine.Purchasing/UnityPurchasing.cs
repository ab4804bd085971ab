// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service that answers unpaid:
// initialising reports the built products at a fixed stand-in price, and every purchase fails
// unless a test's own call has set UnityPurchasing.StorePays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, Unknown }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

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
        void InitiatePurchase(string productId);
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

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public static class AppleAppStore { public const string Name = "AppleAppStore"; }
    public static class GooglePlay { public const string Name = "GooglePlay"; }

    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> storeIds = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) storeIds[store] = id;
        }

        public IEnumerator GetEnumerator() => storeIds.GetEnumerator();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            // The IDs argument is ignored here and the store-specific id is always the product id,
            // whereas Unity IAP takes the store-specific id from the IDs entry for the store in
            // use.
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id;
        public string storeSpecificId;
        public ProductType type;
    }

    public class ProductMetadata
    {
        public decimal localizedPrice;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        public Product[] all;

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public static class UnityPurchasing
    {
        /// <summary>The price every product is reported at.</summary>
        public const decimal StandInPrice = 0.99m;

        /// <summary>Off: every purchase fails. Only a test's own call sets it.</summary>
        public static bool StorePays;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = new ProductCollection
            {
                all = builder.products.Select(d => new Product { definition = d, metadata = new ProductMetadata { localizedPrice = StandInPrice } }).ToArray()
            };
            Engine.Later(() => listener.OnInitialized(new Store(listener, products), new Store(listener, products)));
        }

        internal static void Reset() => StorePays = false;

        class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener listener;

            public Store(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string productId)
            {
                var product = products.WithID(productId);
                Engine.Later(() =>
                {
                    if (product == null) listener.OnPurchaseFailed(new Product { definition = new ProductDefinition { id = productId, storeSpecificId = productId } }, PurchaseFailureReason.ProductUnavailable);
                    else if (!StorePays) listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    else listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                });
            }

            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

            /// <summary>
            /// The callback runs at once with true and no earlier purchase is delivered again,
            /// whereas Unity IAP's Apple restore answers later and re-sends earlier purchases
            /// through ProcessPurchase.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }
}
