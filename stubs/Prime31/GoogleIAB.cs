// Stand-in for Prime31's Google billing plug-in: answers unpaid; only a test's own call records an owned product.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31 {

	public class GooglePurchase {
		public string productId;
	}

	public class GoogleSkuInfo {
		public string productId;
	}

	public static class GoogleIAB {

		static bool initialised;

		/// <summary>
		/// Billing is always supported.
		/// </summary>
		public static void init (string publicKey) {
			initialised = true;
			GoogleIABManager.RaiseBillingSupported();
		}

		/// <summary>
		/// Reports the products recorded as owned and the skus asked for; fails when billing was
		/// never initialised.
		/// </summary>
		public static void queryInventory (string[] skus) {
			if (!initialised) {
				GoogleIABManager.RaiseQueryInventoryFailed("billing is not initialised");
				return;
			}
			List<GooglePurchase> purchases = new List<GooglePurchase>();
			if (StandIn.Player.ownedProducts != null) {
				foreach (string sku in StandIn.Player.ownedProducts) {
					GooglePurchase purchase = new GooglePurchase();
					purchase.productId = sku;
					purchases.Add(purchase);
				}
			}
			List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
			foreach (string sku in skus) {
				GoogleSkuInfo skuInfo = new GoogleSkuInfo();
				skuInfo.productId = sku;
				skuInfos.Add(skuInfo);
			}
			GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
		}

		/// <summary>
		/// Nothing can be bought here: the purchase is refused and no event follows.
		/// </summary>
		public static void purchaseProduct (string sku, string developerPayload) {
			Debug.LogWarning("GoogleIAB: purchase of " + sku + " refused, billing is not available");
		}
	}

	public static class GoogleIABManager {

		public static event Action billingSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		// Never raised: a purchase is always refused.
#pragma warning disable 0067
		public static event Action<GooglePurchase> purchaseSucceededEvent;
#pragma warning restore 0067

		internal static void RaiseBillingSupported () {
			if (billingSupportedEvent != null) {
				billingSupportedEvent();
			}
		}

		internal static void RaiseQueryInventorySucceeded (List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
			if (queryInventorySucceededEvent != null) {
				queryInventorySucceededEvent(purchases, skus);
			}
		}

		internal static void RaiseQueryInventoryFailed (string error) {
			if (queryInventoryFailedEvent != null) {
				queryInventoryFailedEvent(error);
			}
		}
	}

	public static class Utils {

		public static void logObject (object obj) {
			Debug.Log(JsonConvert.SerializeObject(obj));
		}
	}
}
