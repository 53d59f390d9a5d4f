// Stand-in for Unity IAP (UnityEngine.Purchasing), a billing service: no store is reached. It lists
// the products it was given, knows no prices, and answers unpaid: a purchase fails with PaymentDeclined
// a moment later, unless a test's own call set nextPurchasePaid. Each step is reported through Debug.Log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// Always an empty string here, while Unity IAP returns the store's localized price.
        /// </summary>
        public string localizedPriceString => "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; }
        public bool hasReceipt => receipt is not null;
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product item, PurchaseFailureReason r);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        public static ConfigurationBuilder Instance() => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new ProductDefinition { id = id, storeSpecificId = id, type = type });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        // テスト自身だけが立てる：次の購入を支払い済みにする
        public static bool nextPurchasePaid;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var all = builder.products.Select(d => new Product { definition = d, availableToPurchase = true }).ToArray();
            Debug.Log("UnityPurchasing initialized: " + string.Join(", ", all.Select(p => p.definition.id)));
            // OnInitialized is called before Initialize returns here; Unity IAP reports
            // initialization later, asynchronously.
            listener.OnInitialized(new Store(listener, new ProductCollection(all)));
        }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            public Store(IStoreListener l, ProductCollection p) { listener = l; products = p; }
            public ProductCollection products { get; }

            /// <summary>
            /// Unless nextPurchasePaid is set, the answer here is always PaymentDeclined after
            /// about a second, while Unity IAP asks the platform store.
            /// </summary>
            public void InitiatePurchase(Product product)
            {
                bool paid = nextPurchasePaid;
                nextPurchasePaid = false;
                Debug.Log($"UnityPurchasing purchase {product.definition.id}: {(paid ? "paid" : "declined")}");
                var go = new GameObject("UnityPurchasing");
                go.AddComponent<Answer>().run = () =>
                {
                    if (!paid) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                    product.transactionID = Guid.NewGuid().ToString();
                    product.receipt = "{\"Store\":\"stand-in\",\"TransactionID\":\"" + product.transactionID + "\"}";
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                };
            }
        }

        // ストアの答えは少し後に来る
        class Answer : MonoBehaviour
        {
            internal Action run;
            float wait = 1f;

            void Update()
            {
                if ((wait -= Time.deltaTime) > 0) return;
                Destroy(gameObject);
                run();
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    // 鍵は持たない
    public static class GooglePlayTangle
    {
        /// <summary>
        /// Returns no bytes here, while the generated class returns the app's key data.
        /// </summary>
        public static byte[] Data() => new byte[0];
    }

    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>
        /// Throws for every receipt here, while Unity IAP's validator returns the parsed receipts
        /// when they verify.
        /// </summary>
        public IPurchaseReceipt[] Validate(string receipt)
        {
            Debug.Log("CrossPlatformValidator refused the receipt");
            throw new IAPSecurityException("no key: receipt refused");
        }
    }
}
