// Stand-in for the Google Play billing plugin (AndroidInAppPurchaseManager, BillingResult, GooglePurchaseTemplate): the store answers unpaid unless a test marks a SKU paid.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fakes Google Play billing in-process. Connect, RetrieveProducDetails, Purchase and Consume print
/// and then raise their static event at once with a BillingResult. Purchase succeeds and adds a
/// receipt to Inventory only for SKUs passed to MarkPaid, and Consume removes that receipt again.
/// </summary>
public class GooglePurchaseTemplate {
    public string OriginalJson;
    public string SKU;
    public string OrderId;
}

public class BillingResult {
    public BillingResult(bool isSuccess, GooglePurchaseTemplate purchase) {
        IsSuccess = isSuccess;
        Purchase = purchase;
    }

    public bool IsSuccess { get; private set; }
    public GooglePurchaseTemplate Purchase { get; private set; }
}

public class AndroidInAppPurchaseManager {
    public class BillingInventory {
        public List<GooglePurchaseTemplate> Purchases = new List<GooglePurchaseTemplate>();
    }

    public static event Action<BillingResult> ActionProductPurchased;
    public static event Action<BillingResult> ActionProductConsumed;
    public static event Action<BillingResult> ActionBillingSetupFinished;
    public static event Action<BillingResult> ActionRetrieveProducsFinished;

    public static AndroidInAppPurchaseManager Client { get; } = new AndroidInAppPurchaseManager();

    static readonly HashSet<string> paidSkus = new HashSet<string>();

    // Test hook only: later purchases of this SKU succeed.
    public static void MarkPaid(string sku) { paidSkus.Add(sku); }

    public BillingInventory Inventory { get; private set; } = new BillingInventory();

    public void AddProduct(string sku) { Engine.Print("billing: AddProduct(" + sku + ")"); }

    /// <summary>
    /// The key is ignored and setup is always reported as successful, whereas the real store can
    /// fail setup, for example when billing is unavailable on the device.
    /// </summary>
    public void Connect(string base64PublicKey) {
        Engine.Print("billing: Connect");
        if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult(true, null));
    }

    public void RetrieveProducDetails() {
        Engine.Print("billing: RetrieveProducDetails");
        if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult(true, null));
    }

    public void Purchase(string sku) {
        GooglePurchaseTemplate purchase = null;
        if (paidSkus.Contains(sku)) {
            string orderId = "GPA." + Guid.NewGuid().ToString("N");
            long time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            purchase = new GooglePurchaseTemplate {
                SKU = sku,
                OrderId = orderId,
                OriginalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + sku + "\",\"purchaseTime\":" + time + "}"
            };
            Inventory.Purchases.Add(purchase);
        }
        Engine.Print("billing: Purchase(" + sku + ") " + (purchase != null ? "paid" : "unpaid"));
        if (ActionProductPurchased != null) ActionProductPurchased(new BillingResult(purchase != null, purchase));
    }

    public void Consume(string sku) {
        GooglePurchaseTemplate purchase = Inventory.Purchases.Find(p => p.SKU == sku);
        // A new list, as the store's own later answer would leave the game's loop over the old one intact.
        if (purchase != null) Inventory.Purchases = Inventory.Purchases.FindAll(p => p != purchase);
        else purchase = new GooglePurchaseTemplate { SKU = sku };
        Engine.Print("billing: Consume(" + sku + ")");
        if (ActionProductConsumed != null) ActionProductConsumed(new BillingResult(true, purchase));
    }
}
