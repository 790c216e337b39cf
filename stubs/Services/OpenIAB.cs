// Stand-in for the OpenIAB (OnePF) in-app billing plugin. A plain local stand-in (no billing):
// init reports billing supported, the inventory is empty, and every purchase answers unpaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OnePF
{
    public static class OpenIAB
    {
        const int NotPaid = 1; // the "user cancelled" billing response

        public static void mapSku(string sku, string storeName, string storeSku) { }

        public static void init(Options options) { OpenIABEventManager.RaiseBillingSupported(); }

        public static void queryInventory() { OpenIABEventManager.RaiseQueryInventorySucceeded(new Inventory()); }

        public static void purchaseProduct(string sku)
        {
            OpenIABEventManager.RaisePurchaseFailed(NotPaid, "Purchase of " + sku + " not paid (no billing here)");
        }

        public static void consumeProduct(Purchase purchase) { Debug.Log("OpenIAB: consumeProduct " + purchase.Sku); }
    }

    public static class OpenIAB_Android
    {
        public const string STORE_GOOGLE = "com.google.play";
        public const string STORE_AMAZON = "com.amazon.apps";
        public const string STORE_YANDEX = "com.yandex.store";
    }

    public static class OpenIAB_iOS
    {
        public const string STORE = "appstore";
    }

    public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

    public class Options
    {
        public int checkInventoryTimeoutMs;
        public int discoveryTimeoutMs;
        public bool checkInventory;
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames;
        public Dictionary<string, string> storeKeys;
    }

    // Always empty: nothing is ever bought here.
    public class Inventory
    {
        public List<Purchase> GetAllPurchases() { return new List<Purchase>(); }

        public override string ToString() { return "Inventory: no purchases"; }
    }

    public class Purchase
    {
        internal Purchase(string sku) { Sku = sku; }

        public string Sku { get; private set; }
    }
}

public static class OpenIABEventManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<OnePF.Purchase> purchaseSucceededEvent;
    public static event Action<int, string> purchaseFailedEvent;
    public static event Action<OnePF.Inventory> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    // A fresh world (Host.Reset) has no subscribers left from the last one.
    internal static void Reset()
    {
        billingSupportedEvent = null; billingNotSupportedEvent = null; purchaseSucceededEvent = null;
        purchaseFailedEvent = null; queryInventorySucceededEvent = null; queryInventoryFailedEvent = null;
    }

    internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void RaiseQueryInventorySucceeded(OnePF.Inventory inv) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inv); }
    internal static void RaisePurchaseFailed(int code, string message) { if (purchaseFailedEvent != null) purchaseFailedEvent(code, message); }

    // For tests only: the game never calls this, so no purchase succeeds on its own.
    public static void RaisePurchaseSucceeded(string sku)
    {
        if (purchaseSucceededEvent != null) purchaseSucceededEvent(new OnePF.Purchase(sku));
    }
}
