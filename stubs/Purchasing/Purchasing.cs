// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. It initializes with the
// products the builder was given (metadata computed from them) and answers every purchase unpaid;
// only a test's own call (UnityPurchasing.TestApprove) may make one purchase go through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing
{
    // Read by name from the products' data (HostsJSON).
    public enum ProductType { Consumable, NonConsumable }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { NoProductsAvailable }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

    public interface IPurchasingModule { }
    public interface IStoreConfiguration { }
    public interface IGooglePlayConfiguration : IStoreConfiguration { void SetPublicKey(string key); }
    /// <summary>
    /// Empty here, so the extensions passed to OnInitialized give nothing, where Unity IAP's
    /// provider hands out store extensions through GetExtension.
    /// </summary>
    public interface IExtensionProvider { }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
        void ConfirmPendingPurchase(Product product);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class AppleAppStore { public const string Name = "AppleAppStore"; }
    public class GooglePlay { public const string Name = "GooglePlay"; }
    public class AmazonApps { public const string Name = "AmazonApps"; }
    public class MacAppStore { public const string Name = "MacAppStore"; }
    public class FacebookStore { public const string Name = "FacebookStore"; }

    /// <summary>Store name → the product's id in that store.</summary>
    public class IDs : IEnumerable
    {
        readonly Dictionary<string, string> ids = new Dictionary<string, string>();
        public void Add(string id, params string[] stores) { foreach (var s in stores) ids[s] = id; }
        internal string For(string store) => ids.TryGetValue(store, out var id) ? id : null;
        public IEnumerator GetEnumerator() => ids.GetEnumerator();
    }

    public class ConfigurationBuilder : IGooglePlayConfiguration
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();
        internal string publicKey = "";
        ConfigurationBuilder() { }
        /// <summary>
        /// The module argument is ignored, where Unity IAP builds its stores from it.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.RemoveAll(p => p.id == id);
            // Only the GooglePlay id becomes the store id, whatever store the program runs on,
            // where Unity IAP uses the id for the active store.
            products.Add(new ProductDefinition(id, storeIDs?.For(GooglePlay.Name) ?? id, type));
            return this;
        }
        public T Configure<T>() where T : IStoreConfiguration => (T)(object)this;
        void IGooglePlayConfiguration.SetPublicKey(string key) => publicKey = key ?? "";
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata(string title, string description, decimal price, string currency)
        {
            localizedTitle = title; localizedDescription = description; localizedPrice = price; isoCurrencyCode = currency;
        }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public decimal localizedPrice { get; }
        public string isoCurrencyCode { get; }
        /// <summary>
        /// Price and currency code, e.g. "0.99 USD" for the first product, where Unity IAP takes
        /// this string from the store in its own format.
        /// </summary>
        public string localizedPriceString => localizedPrice.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + " " + isoCurrencyCode;
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; }
        /// <summary>
        /// Always true here, where Unity IAP sets it from the store's answer for the product.
        /// </summary>
        public bool availableToPurchase => true;
        public string receipt { get; internal set; }
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product p) { purchasedProduct = p; }
        public Product purchasedProduct { get; }
    }

    public static class UnityPurchasing
    {
        static readonly HashSet<string> approved = new HashSet<string>();
        static int transactions;

        /// <summary>Host side, tests only: the next purchase of this product id is paid.</summary>
        public static void TestApprove(string productId) => approved.Add(productId);

        /// <summary>Answers at once: OnInitialized with the configured products, or a failure when there are none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Listener callbacks run before Initialize returns, where Unity IAP answers later,
            // once the store has replied.
            if (builder.products.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
            // Metadata from the configuration: the title from the id, the n-th product costs n - 0.01
            // (or UNITY_IAP_PRICE for all), in UNITY_IAP_CURRENCY (default USD).
            var fixedPrice = Environment.GetEnvironmentVariable("UNITY_IAP_PRICE");
            var currency = Environment.GetEnvironmentVariable("UNITY_IAP_CURRENCY") ?? "USD";
            var products = builder.products.Select((d, i) =>
            {
                var title = string.Join(" ", d.id.Split('.', '_', '-').Where(w => w.Length > 0).Select(w => char.ToUpperInvariant(w[0]) + w.Substring(1)));
                var price = fixedPrice != null ? decimal.Parse(fixedPrice, System.Globalization.CultureInfo.InvariantCulture) : i + 0.99m;
                return new Product(d, new ProductMetadata(title, title + " (" + d.type + ")", price, currency));
            }).ToArray();
            listener.OnInitialized(new Controller(listener, new ProductCollection(products), builder.publicKey), new Extensions());
        }

        sealed class Extensions : IExtensionProvider { }

        sealed class Controller : IStoreController
        {
            readonly IStoreListener listener;
            readonly string publicKey;
            readonly HashSet<Product> pending = new HashSet<Product>();
            public Controller(IStoreListener listener, ProductCollection products, string publicKey) { this.listener = listener; this.products = products; this.publicKey = publicKey; }
            public ProductCollection products { get; }

            public void InitiatePurchase(Product product)
            {
                if (product == null || !products.all.Contains(product)) { Debug.LogError("UnityPurchasing: unknown product"); return; }
                if (pending.Contains(product)) { listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending); return; }
                if (!approved.Remove(product.definition.id)) { listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
                product.receipt = Receipt(product, "GPA.STUB-" + (++transactions));
                pending.Add(product);
                if (listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Complete) pending.Remove(product);
            }

            public void ConfirmPendingPurchase(Product product) => pending.Remove(product);

            // Google Play form: {Store, TransactionID, Payload}, the payload holding the signed order json and its signature.
            string Receipt(Product product, string transaction)
            {
                var json = JsonSerializer.Serialize(new Dictionary<string, object> {
                    ["orderId"] = transaction, ["packageName"] = Application.identifier, ["productId"] = product.definition.storeSpecificId,
                    ["purchaseTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), ["purchaseState"] = 0, ["purchaseToken"] = transaction });
                // A SHA-256 hash of the key and json rather than the RSA signature Google Play
                // sends, so only a check that hashes the same way accepts it.
                var signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(publicKey + json)));
                var payload = JsonSerializer.Serialize(new Dictionary<string, string> { ["json"] = json, ["signature"] = signature });
                return JsonSerializer.Serialize(new Dictionary<string, string> { ["Store"] = GooglePlay.Name, ["TransactionID"] = transaction, ["Payload"] = payload });
            }
        }
    }
}
