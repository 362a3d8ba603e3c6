// Stand-in for Unity IAP (UnityEngine.Purchasing): a local store. Initialize answers OnInitialized with the products
// added to the builder; a purchase is declined (OnPurchaseFailed) unless a test sets UnityPurchasing.PurchasesSucceed,
// then it is paid and handed to ProcessPurchase. Prices come from UnityPurchasing.Prices.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnInitializeFailed(InitializationFailureReason error, string message);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEvent);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public interface IDetailedStoreListener : IStoreListener
    {
        void OnPurchaseFailed(Product product, PurchaseFailureDescription failureDescription);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool, string> callback); }
    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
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
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
    }

    public class ProductCollection
    {
        readonly List<Product> list;
        internal ProductCollection(List<Product> list) { this.list = list; }
        public Product WithID(string id) { return list.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }
        /// <summary>
        /// The product type is dropped, so consumable, non-consumable and subscription products all
        /// behave alike here, unlike Unity IAP, which keeps the type on the definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type) { products.Add(new ProductDefinition(id)); return this; }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set by a test to have purchases paid; otherwise every purchase is declined.</summary>
        public static bool PurchasesSucceed;
        public static readonly Dictionary<string, string> Prices = new Dictionary<string, string>();

        /// <summary>
        /// Initialization runs synchronously, so OnInitialized fires before Initialize returns,
        /// unlike Unity IAP, where it arrives later from the store; a product with no entry in
        /// Prices makes the indexer throw.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.products.Select(d => new Product(d, new ProductMetadata(Prices[d.id]))).ToList();
            var store = new LocalStore(listener, new ProductCollection(products));
            listener.OnInitialized(store, store);
        }
    }

    class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener listener;
        static int transactions;
        public ProductCollection products { get; }
        public LocalStore(IStoreListener listener, ProductCollection products) { this.listener = listener; this.products = products; }

        public void InitiatePurchase(string productId)
        {
            Product product = products.WithID(productId);
            if (product == null || !UnityPurchasing.PurchasesSucceed)
            {
                var reason = product == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined;
                if (listener is IDetailedStoreListener detailed)
                    detailed.OnPurchaseFailed(product, new PurchaseFailureDescription(reason));
                else listener.OnPurchaseFailed(product, reason);
                return;
            }
            product.receipt = "{\"Store\":\"Local\",\"TransactionID\":\"local-" + (++transactions) + "\"}";
            // The result of ProcessPurchase is ignored, so returning Pending changes nothing here;
            // Unity IAP keeps a pending purchase and delivers it again until it is confirmed.
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension { return this is T t ? t : default(T); }

        /// <summary>Consumables leave nothing to restore.</summary>
        public void RestoreTransactions(Action<bool, string> callback) { callback(true, null); }
    }
}

namespace UnityEngine.Purchasing.Extension
{
    public class PurchaseFailureDescription
    {
        public PurchaseFailureReason reason { get; }
        public PurchaseFailureDescription(PurchaseFailureReason reason) { this.reason = reason; }
    }
}

namespace UnityEngine.Purchasing.Security
{
    class IAPSecurityException : Exception { }
}
