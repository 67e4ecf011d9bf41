// Stand-in for Unity IAP (billing): initializes synchronously with the products added to the
// builder; answers unpaid, so every purchase is declined, unless a test's own call sets
// UnityPurchasing.StorePaysForTests. A paid purchase gets a fresh receipt that only this store
// issued, and the validator accepts only such receipts. Prints a line for each purchase outcome.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public interface IPurchasingModule {
    }

    public interface IExtensionProvider {
    }

    public interface IStoreController {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public class StandardPurchasingModule : IPurchasingModule {
        public static StandardPurchasingModule Instance() {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder {
        internal List<ProductDefinition> definitions = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type) {
            definitions.Add(new ProductDefinition(id));
            return this;
        }
    }

    public class ProductDefinition {
        public ProductDefinition(string id) {
            this.id = id;
            storeSpecificId = id;
        }

        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
    }

    public class Product {
        // A test may build a product with a receipt of its own (this store did not issue it).
        public Product(ProductDefinition definition, string receipt = null) {
            this.definition = definition;
            this.receipt = receipt;
        }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public bool hasReceipt { get { return receipt != null; } }
        public string receipt { get; internal set; }
    }

    public class ProductCollection {
        private List<Product> products;

        internal ProductCollection(List<Product> products) {
            this.products = products;
        }

        public Product[] all {
            get { return products.ToArray(); }
        }

        public Product WithID(string id) {
            return products.FirstOrDefault(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs {
        public PurchaseEventArgs(Product purchasedProduct) {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public static class UnityPurchasing {
        // Only a test's own call may set this; nothing in the program (no option, setting or file)
        // sets it. While false the store answers unpaid and every purchase is declined.
        public static bool StorePaysForTests;

        // Receipt -> product id, for every receipt this store issued.
        internal static Dictionary<string, string> IssuedReceipts = new Dictionary<string, string>();

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
            List<ProductDefinition> definitions = builder != null ? builder.definitions : new List<ProductDefinition>();
            StoreController controller = new StoreController(listener,
                new ProductCollection(definitions.Select(definition => new Product(definition)).ToList()));
            listener.OnInitialized(controller, controller);
        }

        private class StoreController : IStoreController, IExtensionProvider {
            private IStoreListener listener;

            public StoreController(IStoreListener listener, ProductCollection products) {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(Product product) {
                string productId = product.definition.id;
                if (!StorePaysForTests) {
                    Console.WriteLine("[Store] purchase of " + productId + " declined");
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                string receipt = "receipt-" + productId + "-" + Guid.NewGuid().ToString("N");
                IssuedReceipts[receipt] = productId;
                product.receipt = receipt;
                Console.WriteLine("[Store] purchase of " + productId + " paid");
                listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security {
    public interface IPurchaseReceipt {
        string productID { get; }
    }

    public class IAPSecurityException : Exception {
        public IAPSecurityException(string message) : base(message) {
        }
    }

    // No key material: the data is empty and nothing is decoded.
    public static class GooglePlayTangle {
        public static byte[] Data() {
            return new byte[0];
        }
    }

    public static class AppleTangle {
        public static byte[] Data() {
            return new byte[0];
        }
    }

    public class CrossPlatformValidator {
        private class Receipt : IPurchaseReceipt {
            public string productID { get; set; }
        }

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) {
        }

        // Accepts only receipts this store issued; throws for any other.
        public IPurchaseReceipt[] Validate(string receipt) {
            string productId;
            if (receipt == null || !UnityPurchasing.IssuedReceipts.TryGetValue(receipt, out productId)) {
                throw new IAPSecurityException("Receipt not issued by this store");
            }
            return new IPurchaseReceipt[] { new Receipt { productID = productId } };
        }
    }
}
