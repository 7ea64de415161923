// Billing stand-in for the Unity in-app purchase service (no store is reached here). It answers
// unpaid: every purchase ends in OnPurchaseFailed, nothing has a receipt and a restore finds
// nothing. Only a test's own call to a listener can make a purchase succeed.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule { }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

    public enum PurchaseProcessingResult { Complete, Pending }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly System.Collections.Generic.List<Product> products = new System.Collections.Generic.List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product(new ProductDefinition(id, type)));
            return this;
        }
    }

    public class ProductDefinition
    {
        public string id { get; }
        public string storeSpecificId { get; }
        public ProductType type { get; }

        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            storeSpecificId = id;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; }
        public bool availableToPurchase => true;

        /// <summary>Nothing is ever paid for here.</summary>
        public bool hasReceipt => false;

        public Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        public Product[] all { get; }

        internal ProductCollection(Product[] all) { this.all = all; }

        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; }

        public PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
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

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class UnityPurchasing
    {
        /// <summary>Reports OnInitialized at once, with the products added and none of them paid.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // OnInitialized arrives before Initialize returns, whereas Unity's purchasing reports
            // initialization later, asynchronously.
            var store = new Store(listener, new ProductCollection(builder.products.ToArray()));
            listener.OnInitialized(store, store);
        }

        sealed class Store : IStoreController, IExtensionProvider, IAppleExtensions
        {
            readonly IStoreListener _listener;

            public ProductCollection products { get; }

            public Store(IStoreListener listener, ProductCollection products)
            {
                _listener = listener;
                this.products = products;
            }

            /// <summary>
            /// OnPurchaseFailed arrives before InitiatePurchase returns, whereas a real store
            /// answers later.
            /// </summary>
            public void InitiatePurchase(Product product) =>
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.PurchasingUnavailable);

            public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

            /// <summary>
            /// The callback gets true without any ProcessPurchase call, whereas an Apple restore in
            /// Unity first replays ProcessPurchase for each owned product.
            /// </summary>
            public void RestoreTransactions(Action<bool> callback) => callback(true);
        }
    }

    /// <summary>The codeless purchase button: its product and the event a paid purchase raises.</summary>
    public class IAPButton : MonoBehaviour
    {
        public class OnPurchaseCompletedEvent : UnityEvent<Product> { }

        public string productId = "";
        /// <summary>
        /// Nothing here starts a purchase or raises this event, whereas Unity's IAPButton buys its
        /// product when clicked.
        /// </summary>
        public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
    }
}
