// Stand-in for Prime31's Google In-App Billing plugin: answers unpaid. Inventory holds no
// purchases, and a purchase fails unless a test approved that product with approvePurchase.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }

    public class GooglePurchase
    {
        public string productId;
        public string orderId;
        public string developerPayload;
        public GooglePurchaseState purchaseState;

        public override string ToString()
        {
            return "GooglePurchase " + productId + " order " + orderId + " " + purchaseState;
        }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;

        public override string ToString()
        {
            return "GoogleSkuInfo " + productId + " " + price;
        }
    }

    // The game listens to every event; the unpaid store never raises some of them.
#pragma warning disable CS0067
    public static class GoogleIABManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

        internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
        internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
        internal static void RaisePurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
        internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
        internal static void RaiseConsumePurchaseFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    }

    public static class GoogleIAB
    {
        static readonly HashSet<string> approved = new HashSet<string>();
        static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
        static int nextOrder = 1;

        /// <summary>
        /// Reports billing as supported at once and ignores the key, where the plugin connects to
        /// the store and can report billing as unsupported.
        /// </summary>
        public static void init(string publicKey)
        {
            GoogleIABManager.RaiseBillingSupported();
        }

        /// <summary>
        /// Gives each product the price "0.00" and reports no owned purchases, where the plugin
        /// asks the store for both.
        /// </summary>
        public static void queryInventory(string[] skus)
        {
            var purchases = new List<GooglePurchase>();
            var infos = new List<GoogleSkuInfo>();
            foreach (string sku in skus)
                infos.Add(new GoogleSkuInfo { productId = sku, price = "0.00" });
            GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
        }

        // Stand-in only, for tests: lets the next purchase of this one product go through.
        public static void approvePurchase(string sku)
        {
            approved.Add(sku);
        }

        /// <summary>
        /// Fails unless approvePurchase was called for this product first, and each approval covers
        /// one purchase only; no purchase screen opens as it does in the plugin.
        /// </summary>
        public static void purchaseProduct(string sku)
        {
            if (!approved.Remove(sku))
            {
                GoogleIABManager.RaisePurchaseFailed("purchase of " + sku + " not paid (stand-in store)");
                return;
            }
            var purchase = new GooglePurchase
            {
                productId = sku,
                orderId = "stand-in-order-" + nextOrder++,
                developerPayload = string.Empty,
                purchaseState = GooglePurchaseState.Purchased
            };
            owned[sku] = purchase;
            GoogleIABManager.RaisePurchaseSucceeded(purchase);
        }

        public static void consumeProduct(string sku)
        {
            GooglePurchase purchase;
            if (owned.TryGetValue(sku, out purchase))
            {
                owned.Remove(sku);
                GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase);
            }
            else
            {
                GoogleIABManager.RaiseConsumePurchaseFailed("product " + sku + " is not owned");
            }
        }
    }
}
