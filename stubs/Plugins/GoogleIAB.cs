// Stand-in for the Prime31 Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// No store is here: the inventory has no purchases and no prices, and a purchase is answered unpaid
// unless a test's own call GoogleIAB.MarkPaid(sku) paid for it. Answers come on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	private static List<string> _paid = new List<string>();

	/// <summary>
	/// Test hook: pays for one purchase of that product. Nothing else marks a product paid.
	/// </summary>
	public static void MarkPaid(string sku)
	{
		_paid.Add(sku);
	}

	public static void enableLogging(bool shouldEnable)
	{
		Debug.Log("GoogleIAB: logging " + (shouldEnable ? "on" : "off"));
	}

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB: init");
		PluginCallbacks.Later(GoogleIABManager.RaiseBillingSupported);
	}

	public static void queryInventory(string[] skus)
	{
		Debug.Log("GoogleIAB: queryInventory " + string.Join(", ", skus));
		PluginCallbacks.Later(delegate { GoogleIABManager.RaiseQueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>()); });
	}

	/// <summary>
	/// Succeeds only for a product a test has paid for; the payment is used up.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		if (_paid.Remove(sku))
		{
			Debug.Log("GoogleIAB: purchaseProduct " + sku + ": paid");
			GooglePurchase purchase = new GooglePurchase();
			purchase.productId = sku;
			PluginCallbacks.Later(delegate { GoogleIABManager.RaisePurchaseSucceeded(purchase); });
		}
		else
		{
			Debug.Log("GoogleIAB: purchaseProduct " + sku + ": not paid");
			PluginCallbacks.Later(delegate { GoogleIABManager.RaisePurchaseFailed("Purchase of " + sku + " not paid"); });
		}
	}

	public static void consumeProduct(string sku)
	{
		Debug.Log("GoogleIAB: consumeProduct " + sku);
		GooglePurchase purchase = new GooglePurchase();
		purchase.productId = sku;
		PluginCallbacks.Later(delegate { GoogleIABManager.RaiseConsumePurchaseSucceeded(purchase); });
	}
}

public class GoogleIABManager : MonoBehaviour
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

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null)
		{
			billingSupportedEvent();
		}
	}

	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null)
		{
			queryInventorySucceededEvent(purchases, skus);
		}
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null)
		{
			purchaseFailedEvent(error);
		}
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null)
		{
			consumePurchaseSucceededEvent(purchase);
		}
	}
}

public class GooglePurchase
{
	public string productId { get; set; }

	public override string ToString()
	{
		return "productId: " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string price { get; set; }

	public override string ToString()
	{
		return "productId: " + productId + ", price: " + price;
	}
}
