// Stand-in for the Prime31 Google Play billing plug-in (GoogleIAB): no store is reached. Every
// purchase answers unpaid unless a test's own call has marked that product paid.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	static readonly List<string> owned = new List<string>();
	static readonly List<string> paid = new List<string>();

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB: queryInventory");
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string id in owned)
			purchases.Add(new GooglePurchase(id));
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string id in skus)
			infos.Add(new GoogleSkuInfo(id));
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos);
	}

	public static void purchaseProduct(string productId)
	{
		Debug.Log("GoogleIAB: purchaseProduct " + productId);
		if (!paid.Remove(productId))
		{
			GoogleIABManager.RaisePurchaseFailed("unpaid: " + productId + " was not paid for");
			return;
		}
		if (!owned.Contains(productId))
			owned.Add(productId);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(productId));
	}

	public static void consumeProduct(string productId)
	{
		Debug.Log("GoogleIAB: consumeProduct " + productId);
		if (owned.Remove(productId))
			GoogleIABManager.RaiseConsumeSucceeded(new GooglePurchase(productId));
		else
			GoogleIABManager.RaiseConsumeFailed(productId + " is not owned");
	}

	// Stand-in only: the next purchase of productId is paid. Only a test's own call may use it.
	public static void MarkPaidForTest(string productId)
	{
		paid.Add(productId);
	}

	// Stand-in only: forgets owned products and paid marks.
	public static void ResetForTest()
	{
		owned.Clear();
		paid.Clear();
	}
}
