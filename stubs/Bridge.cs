// Stand-in for AlleTro.Bridge, the C# face of the game's native plugin on the phone (the store and
// the Heyzap SDK), which is not here. It is a billing stand-in: a purchase answers unpaid, and only
// a test's own call may set purchasesPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	public static class Bridge
	{
		public enum BannerPosition
		{
			BOT
		}

		// The host's part: the banner's height that the network serves, in density-independent
		// pixels, and the products with the localized prices that the phone's store holds.
		public static float bannerHeightDp = 50f;
		public static Dictionary<string, string> storeProducts = new Dictionary<string, string>();

		public static bool purchasesPaid;

		public static Action<string, string> BannerAdDisplayListenerDelegate;

		private static string displayListenerTag;

		public static bool IsBannerShown { get; private set; }
		public static bool IsStoreLoaded { get; private set; }
		public static bool IsConnected { get; private set; }

		public static void setDisplayListenerHeyzapAds(string tag)
		{
			displayListenerTag = tag;
		}

		public static void showHZBannerAd(BannerPosition position, string tag)
		{
			IsBannerShown = true;
			Host.Post(() =>
			{
				if (displayListenerTag != null && BannerAdDisplayListenerDelegate != null)
				{
					BannerAdDisplayListenerDelegate("loaded", tag);
				}
			});
		}

		public static void hideHZBannerAd()
		{
			IsBannerShown = false;
		}

		// The shown banner's rect in pixels, at the bottom of the screen.
		public static bool hzGetCurrentBannerDimensions(out Rect rect)
		{
			float height = bannerHeightDp * Screen.dpi / 160f;
			rect = new Rect(0f, Screen.height - height, Screen.width, height);
			return IsBannerShown;
		}

		public static void loadStore()
		{
			IsStoreLoaded = true;
			IsConnected = true;
		}

		public static string getProductLocalizedPrice(string id)
		{
			string price;
			return IsStoreLoaded && storeProducts.TryGetValue(id, out price) ? price : string.Empty;
		}

		// The store answers as the plugin does, with a Unity message to AppEventHandler; it sells only
		// the products it holds.
		public static void buyProduct(string id)
		{
			bool paid = purchasesPaid && IsStoreLoaded && storeProducts.ContainsKey(id);
			GameObject.Find("AppEventHandler").SendMessage("OnTransactionResult", id + "," + paid);
		}
	}
}
