// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the products it is given and answers every
// purchase unpaid (OnPurchaseFailed). Only a test's own call to UnityPurchasing.PayForTest makes it pay.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }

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

    public interface IExtensionProvider { }
    public interface IPurchasingModule { }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.FirstOrDefault(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        /// <summary>
        /// The modules passed in are ignored.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            ProductDefinition definition = new ProductDefinition { id = id, storeSpecificId = id, type = type };
            products.all.Add(new Product { definition = definition, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool paid;

        // For tests only: the store then pays every purchase.
        public static void PayForTest(bool pays)
        {
            paid = pays;
        }

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { listener = listener, products = builder.products };
            // OnInitialized runs at once, inside Initialize, and OnInitializeFailed never runs;
            // Unity IAP answers later, asynchronously.
            listener.OnInitialized(store, store);
        }

        private class Store : IStoreController, IExtensionProvider
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                if (paid)
                {
                    // The Complete or Pending result is ignored; in Unity IAP, Pending keeps the
                    // transaction open until it is confirmed.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
