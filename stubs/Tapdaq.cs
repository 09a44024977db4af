// Stand-in for the Tapdaq SDK (an ad service, not rebuilt). Init loads the config; a load makes the
// ad ready and reports it available; showing an interstitial uses it up and reports it will
// display; the user's close, done by the host's part with CloseAd, reports it closed.
using System;
using System.Collections.Generic;

namespace Tapdaq
{
	public class TDMoreAppsConfig
	{
	}

	public class TDAdEvent
	{
		public string adType;
		public string tag;

		public TDAdEvent(string adType, string tag)
		{
			this.adType = adType;
			this.tag = tag;
		}

		public bool IsInterstitialEvent()
		{
			return adType == "INTERSTITIAL";
		}
	}

	public static class TDCallbacks
	{
		public static Action TapdaqConfigLoaded;
		public static Action<TDAdEvent> AdAvailable;
		public static Action<TDAdEvent> AdWillDisplay;
		public static Action<TDAdEvent> AdClosed;
	}

	public static class AdManager
	{
		private static List<string> readyInterstitials = new List<string>();
		private static bool moreAppsReady;
		private static TDAdEvent displayed;

		public static void Init()
		{
			TDCallbacks.TapdaqConfigLoaded?.Invoke();
		}

		public static void LoadInterstitial(string tag)
		{
			readyInterstitials.Add(tag);
			TDCallbacks.AdAvailable?.Invoke(new TDAdEvent("INTERSTITIAL", tag));
		}

		public static bool IsInterstitialReady(string tag)
		{
			return readyInterstitials.Contains(tag);
		}

		public static void ShowInterstitial(string tag)
		{
			if (readyInterstitials.Remove(tag))
			{
				display(new TDAdEvent("INTERSTITIAL", tag));
			}
		}

		public static void LoadMoreAppsWithConfig(TDMoreAppsConfig config)
		{
			moreAppsReady = true;
			TDCallbacks.AdAvailable?.Invoke(new TDAdEvent("MORE_APPS", "default"));
		}

		public static bool IsMoreAppsReady()
		{
			return moreAppsReady;
		}

		public static void ShowMoreApps()
		{
			if (moreAppsReady)
			{
				display(new TDAdEvent("MORE_APPS", "default"));
			}
		}

		public static void CloseAd()
		{
			TDAdEvent closed = displayed;
			displayed = null;
			if (closed != null)
			{
				TDCallbacks.AdClosed?.Invoke(closed);
			}
		}

		private static void display(TDAdEvent e)
		{
			displayed = e;
			TDCallbacks.AdWillDisplay?.Invoke(e);
		}
	}
}
