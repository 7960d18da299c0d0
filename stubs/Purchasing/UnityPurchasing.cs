// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store where every purchase fails as unpaid unless a test turns on PayForTesting.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum PurchaseFailureReason { ProductUnavailable, PaymentDeclined }
    public enum InitializationFailureReason { NoProductsAvailable }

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

    public interface IExtensionProvider
    {
    }

    public interface IGooglePlayConfiguration
    {
        void SetPublicKey(string key);
    }

    public class ProductDefinition
    {
        public string id { get; }
        public ProductDefinition(string id) { this.id = id; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public ProductMetadata(string localizedPriceString) { this.localizedPriceString = localizedPriceString; }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true in this stub; in Unity IAP it is false when the store does not offer the
        /// product for sale.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    public class ProductCollection
    {
        readonly Dictionary<string, Product> byId = new Dictionary<string, Product>();
        internal ProductCollection(IEnumerable<Product> products) { foreach (var p in products) byId[p.definition.id] = p; }
        public Product WithID(string id) { Product p; return id != null && byId.TryGetValue(id, out p) ? p : null; }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class StandardPurchasingModule
    {
        // Test switch: the store takes payment only while this is true. Nothing in the game sets it.
        public static bool PayForTesting;

        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return instance; }
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal string publicKey;

        /// <summary>
        /// The module argument is ignored here; in Unity IAP the builder takes its stores and their
        /// configurations from it.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }

        /// <summary>
        /// Casts the builder itself, so only IGooglePlayConfiguration or ConfigurationBuilder work
        /// as T, and any other type throws InvalidCastException; Unity IAP returns the
        /// configuration object the module registered for that type.
        /// </summary>
        public T Configure<T>() { return (T)(object)this; }

        void IGooglePlayConfiguration.SetPublicKey(string key) { publicKey = key; }
    }

    public static class UnityPurchasing
    {
        // Answers at once (synchronously): the store knows every product asked for, priced "$0.99", "$1.99", ... in order.
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                Debug.Log("Store: no products to initialize");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new List<Product>();
            for (int i = 0; i < builder.products.Count; i++)
                products.Add(new Product(builder.products[i], new ProductMetadata(string.Format(CultureInfo.InvariantCulture, "${0}.99", i))));
            Debug.Log("Store: initialized with " + products.Count + " products" + (string.IsNullOrEmpty(builder.publicKey) ? ", no public key" : ""));
            var store = new LocalStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }

        class LocalStore : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }

            public LocalStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || products.WithID(product.definition.id) != product)
                {
                    Debug.Log("Store: product unavailable");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                }
                else if (!StandardPurchasingModule.PayForTesting)
                {
                    Debug.Log("Store: payment declined for " + product.definition.id);
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
                else
                {
                    Debug.Log("Store: paid for " + product.definition.id);
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
            }
        }
    }
}
