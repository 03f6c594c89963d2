// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo). There is no store here: it answers unpaid. A purchase fails, and the inventory
// lists no purchase, unless a test's own call has marked the product bought.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
        public override string ToString() { return "<GooglePurchase> productId: " + productId; }
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
    }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;
        public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;

        internal static void PurchaseSucceeded(GooglePurchase p) { purchaseSucceededEvent?.Invoke(p); }
        internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
        internal static void InventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { queryInventorySucceededEvent?.Invoke(p, s); }

        /// <summary>A new launch: no handlers left from the last one.</summary>
        public static void Clear()
        {
            purchaseSucceededEvent = null; purchaseFailedEvent = null;
            queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
        }
    }

    public static class GoogleIAB
    {
        static readonly HashSet<string> bought = new HashSet<string>();

        /// <summary>For a test's own call only: the store now holds this product as bought.</summary>
        public static void MarkBoughtForTest(string sku) { bought.Add(sku); }
        /// <summary>A new launch: the store holds nothing.</summary>
        public static void Clear() { bought.Clear(); }

        public static void init(string publicKey) { Engine.Report("billing", "init"); }

        public static void purchaseProduct(string sku)
        {
            Engine.Report("billing", "purchase " + sku);
            if (bought.Contains(sku)) GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
            else GoogleIABManager.PurchaseFailed("User canceled (response: -1005)", -1005);
        }

        public static void queryInventory(string[] skus)
        {
            Engine.Report("billing", "queryInventory " + string.Join(",", skus));
            var purchases = skus.Where(bought.Contains).Select(s => new GooglePurchase { productId = s }).ToList();
            GoogleIABManager.InventorySucceeded(purchases, skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
        }

        public static void consumeProduct(string sku)
        {
            Engine.Report("billing", "consume " + sku);
            bought.Remove(sku);
        }
    }
}
