// Stand-in for Prime31's Google In-App Billing plugin: the store answers unpaid (a purchase is cancelled)
// unless a test sets GoogleIAB.testPays.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class GooglePurchase
	{
		public enum GooglePurchaseState { Purchased, Canceled, Refunded }

		public string productId;
		public string orderId;
		public string signature;
		public GooglePurchaseState purchaseState;
	}

	public class GoogleSkuInfo
	{
		public string productId;
		public string title;
		public string description;
		public string price;
		public string priceCurrencyCode;
		public long priceAmountMicros;
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class GoogleIAB
	{
		// Only a test's own call may set this; while false every purchase comes back cancelled by the user.
		public static bool testPays;

		static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
		static int orders;

		public static void init(string publicKey)
		{
			// Billing always counts as supported here, and the key is never checked.
			SdkLater.Run(() => GoogleIABManager.billingSupportedEvent?.Invoke());
		}

		public static void queryInventory(string[] skus)
		{
			var purchases = new List<GooglePurchase>();
			var infos = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				// Every SKU gets the same details here: its id as title and description and a
				// price of 0.99 USD, unlike the store's real listings.
				infos.Add(new GoogleSkuInfo { productId = sku, title = sku, description = sku, price = "$0.99", priceCurrencyCode = "USD", priceAmountMicros = 990000 });
				if (owned.ContainsKey(sku))
					purchases.Add(owned[sku]);
			}
			SdkLater.Run(() => GoogleIABManager.queryInventorySucceededEvent?.Invoke(purchases, infos));
		}

		public static void purchaseProduct(string sku, string developerPayload = "")
		{
			if (!testPays)
			{
				SdkLater.Run(() => GoogleIABManager.purchaseFailedEvent?.Invoke("User canceled", 1));
				return;
			}
			var purchase = new GooglePurchase { productId = sku, orderId = "order." + (++orders), signature = "test", purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
			owned[sku] = purchase;
			SdkLater.Run(() => GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase));
		}

		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase;
			if (owned.Remove(sku, out purchase))
				SdkLater.Run(() => GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase));
			else
				SdkLater.Run(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Item not owned: " + sku));
		}

		public static void consumeProducts(string[] skus)
		{
			foreach (string sku in skus)
				consumeProduct(sku);
		}
	}
}
