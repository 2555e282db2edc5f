// Stand-in for Voxel Busters Native Plugins' billing and its NPSettings product list: the store answers
// unpaid unless a test marks a product paid; products come from Resources/NPSettings.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED
    }

    public enum eBillingTransactionVerificationState
    {
        SUCCESS
    }

    /// <summary>A product on sale in the store.</summary>
    public class BillingProduct
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ProductIdentifier { get; set; }
        public bool IsConsumable { get; set; }
    }

    /// <summary>The store's answer to a purchase or restore.</summary>
    public class BillingTransaction
    {
        public string ProductIdentifier { get; set; }
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
    }

    /// <summary>The phone's store. Answers are raised at once, as events.</summary>
    public class Billing
    {
        public delegate void RequestForBillingProductsCompletion(BillingProduct[] _products, string _error);
        public delegate void BuyProductCompletion(BillingTransaction _transaction);
        public delegate void RestorePurchasesCompletion(BillingTransaction[] _transactions, string _error);

        public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
        public static event BuyProductCompletion DidFinishProductPurchaseEvent;
        public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;

        readonly List<string> paid = new List<string>();

        internal static void ClearEvents()
        {
            DidFinishRequestForBillingProductsEvent = null;
            DidFinishProductPurchaseEvent = null;
            DidFinishRestoringPurchasesEvent = null;
        }

        /// <summary>For tests only: the store will treat this product as bought.</summary>
        public void MarkPaidForTest(string productId)
        {
            if (!paid.Contains(productId))
                paid.Add(productId);
        }

        public void RequestForBillingProducts(BillingProduct[] _products)
        {
            // The products come back exactly as passed and with no error, where the plug-in looks
            // their details up in the store.
            DidFinishRequestForBillingProductsEvent?.Invoke(_products, null);
        }

        public void BuyProduct(BillingProduct _product)
        {
            // A purchase succeeds only for a product already marked paid and fails at once for any
            // other, where the real store would take the player through buying it.
            DidFinishProductPurchaseEvent?.Invoke(Transaction(_product.ProductIdentifier,
                IsProductPurchased(_product) ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED));
        }

        public void RestorePurchases()
        {
            BillingTransaction[] restored = paid.Select(id => Transaction(id, eBillingTransactionState.PURCHASED)).ToArray();
            DidFinishRestoringPurchasesEvent?.Invoke(restored, null);
        }

        public bool IsProductPurchased(BillingProduct _product)
        {
            return paid.Contains(_product.ProductIdentifier);
        }

        static BillingTransaction Transaction(string productId, eBillingTransactionState state)
        {
            return new BillingTransaction { ProductIdentifier = productId, TransactionState = state, VerificationState = eBillingTransactionVerificationState.SUCCESS };
        }
    }

    /// <summary>The plug-in's settings asset, read from Resources/NPSettings.json.</summary>
    public static class NPSettings
    {
        /// <summary>Billing settings.</summary>
        public class BillingSettings
        {
            public BillingProduct[] Products { get; set; }
        }

        class Settings
        {
            public BillingSettings Billing { get; set; }
        }

        static BillingSettings billing;

        public static BillingSettings Billing
        {
            get
            {
                if (billing == null)
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "NPSettings.json");
                    billing = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(path)).Billing;
                }
                return billing;
            }
        }
    }
}
