// Stand-in for the billing plug-ins (Prime31's Google Play billing and Amazon's in-app purchasing).
// The store answers half a second later, as a store does, and answers unpaid: a purchase fails and an inventory lists
// nothing bought. Only a test's own call to BillingStore.MarkBoughtForTest marks a product as bought.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BillingStore
{
	internal const float AnswerTime = 0.5f;
	static HashSet<string> bought = new HashSet<string>();

	/// <summary>For tests only: the store will report this product as paid for.</summary>
	public static void MarkBoughtForTest(string productId) => bought.Add(productId);
	internal static bool IsBought(string productId) => bought.Contains(productId);
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }
	public string productId;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
	public string productId;
}

public static class GoogleIAB
{
	public static void init(string publicKey) => Debug.Log("[store] Google Play billing started");
	public static void enableLogging(bool shouldEnable) { }

	public static void queryInventory(string[] skus) => Engine.Later(BillingStore.AnswerTime, () =>
	{
		var purchases = skus.Where(BillingStore.IsBought).Select(s => new GooglePurchase { productId = s }).ToList();
		Debug.Log("[store] inventory: " + (purchases.Count == 0 ? "nothing bought" : string.Join(", ", purchases.Select(p => p.productId))));
		GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, skus.Select(s => new GoogleSkuInfo { productId = s }).ToList());
	});

	public static void purchaseProduct(string sku) => Engine.Later(BillingStore.AnswerTime, () =>
	{
		if (BillingStore.IsBought(sku))
		{
			Debug.Log("[store] purchase of " + sku + " succeeded");
			GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = sku });
		}
		else
		{
			Debug.Log("[store] purchase of " + sku + " refused: not paid");
			GoogleIABManager.purchaseFailedEvent?.Invoke("Purchase refused: " + sku + " is not paid for");
		}
	});
}

public static class GoogleIABManager
{
	public static Action<GooglePurchase> purchaseSucceededEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static Action<string> queryInventoryFailedEvent;
}

public class AmazonReceipt
{
	public string sku;
}

public static class AmazonIAP
{
	public static void initiateItemDataRequest(string[] items) => Debug.Log("[store] Amazon item data requested");

	public static void initiatePurchaseRequest(string sku) => Engine.Later(BillingStore.AnswerTime, () =>
	{
		if (BillingStore.IsBought(sku)) AmazonIAPManager.purchaseSuccessfulEvent?.Invoke(new AmazonReceipt { sku = sku });
		else
		{
			Debug.Log("[store] purchase of " + sku + " refused: not paid");
			AmazonIAPManager.purchaseFailedEvent?.Invoke("FAILED");
		}
	});
}

public static class AmazonIAPManager
{
	public static Action<AmazonReceipt> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
}
