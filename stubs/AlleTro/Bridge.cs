// Plain stand-in for the native store/ads bridge (AlleTro.Bridge) and the native dialog
// (AlleTro.Message). No store loads, no purchase completes, no ad is available and no price is
// known. Only a test's own call (the Test* methods) may load the store with prices, approve
// purchases, refund or offer an ad; then the bridge reports to the game as the native side does,
// by a message to the GameObject named "AppEventHandler".
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	public static class Bridge
	{
		static Dictionary<string, string> prices;
		static bool approvePurchases;
		static readonly HashSet<string> ads = new HashSet<string> ();

		public static bool IsStoreLoaded { get; private set; }
		public static bool IsConnected { get; private set; }

		public static string getProductLocalizedPrice (string productId)
		{
			string price;
			return prices != null && prices.TryGetValue (productId, out price) ? price : "";
		}

		public static void loadStore ()
		{
			if (prices != null) {
				IsStoreLoaded = IsConnected = true;
				Report ("OnStoreLoaded", null);
			}
		}

		public static void buyProduct (string productId)
		{
			Debug.Log ("Store: buy " + productId);
			if (approvePurchases) {
				Report ("OnProductPurchased", productId);
			}
		}

		public static bool isAvailableHZIncentivizedAd (string tag) { return ads.Contains (tag); }

		public static void showHZIncentivizedAd (string tag)
		{
			if (ads.Contains (tag)) {
				Report ("OnAdWatched", tag);
			}
		}

		static void Report (string message, string value)
		{
			GameObject handler = GameObject.Find ("AppEventHandler");
			if (handler != null) {
				handler.SendMessage (message, value);
			}
		}

		// llamadas sólo para tests
		public static void TestReset ()
		{
			prices = null;
			approvePurchases = false;
			ads.Clear ();
			IsStoreLoaded = IsConnected = false;
		}

		public static void TestLoadStore (Dictionary<string, string> productPrices)
		{
			prices = productPrices;
			loadStore ();
		}

		public static void TestApprovePurchases () { approvePurchases = true; }
		public static void TestRefund (string productId) { Report ("OnProductRefunded", productId); }
		public static void TestOfferAd (string tag) { ads.Add (tag); }
	}

	public static class Message
	{
		public static void Create (string title, string text) { Debug.Log ("Message: " + title + " - " + text); }
	}
}
