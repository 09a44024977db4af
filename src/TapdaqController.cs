/*
 * Puts a static front over the Tapdaq AdManager for interstitials and the more-apps view, keeping
 * state in static fields so UI scripts can use it without an instance. Start initialises the SDK
 * and OnEnable attaches its callbacks. A loaded config triggers the more-apps load and preloads
 * the "start" and "main-menu" interstitials. Display and close callbacks keep ShowingInterstitial
 * current and run a one-shot close delegate.
 */
using System;
using UnityEngine;
using Tapdaq;

public class TapdaqController : MonoBehaviour
{
	static GameObject showMoreAppsButton = null;
	static GameObject moreAppsIcon = null;
	static bool shouldEnableMoreApps;
	static bool showingInterstitial;
	static bool lockInterstitial;

	public static bool MoreAppsEnabled
	{
		get { return showMoreAppsButton != null && showMoreAppsButton.activeSelf; }
		// The requested state is remembered, so a button registered later through MoreAppsButton
		// takes it on; either object may still be null here.
		set 
		{
			shouldEnableMoreApps = value;

			if(showMoreAppsButton != null) 
			{
				showMoreAppsButton.SetActive(value);
			}

			if(moreAppsIcon != null) 
			{
				moreAppsIcon.SetActive(value);
			}
		}
	}

	public static GameObject MoreAppsButton
	{
		set
		{
			showMoreAppsButton = value;
			// Reapplies the remembered state to the newly registered button and to any icon
			// already set.
			MoreAppsEnabled = shouldEnableMoreApps;
		}
	}

	public static GameObject MoreAppsIcon
	{
		set
		{
			moreAppsIcon = value;
		}
	}

	public static bool ShowingInterstitial
	{
		get { return showingInterstitial; }
	}

	public static bool LockInterstitial
	{
		get { return lockInterstitial; }
		set 
		{ 
			lockInterstitial = value;
			Debug.LogFormat("Tapdaq: Interstitial Lock: {0}", lockInterstitial);
		}
	}

	void Start()
	{
		// Keeps the more-apps UI hidden until an ad of type MORE_APPS is reported available.
		MoreAppsEnabled = false;

		Debug.Log("Tapdaq: Init");
		AdManager.Init();
		Debug.Log("Tapdaq: Init'ed");
	}

	void OnEnable()
	{
		TDCallbacks.TapdaqConfigLoaded += OnTapdaqConfigLoaded;
		TDCallbacks.AdAvailable += OnAdAvailable;
		TDCallbacks.AdWillDisplay += OnInterstitialWillDisplay;
		TDCallbacks.AdClosed += OnInterstitialClosed;
	}

	void OnDisable()
	{
		TDCallbacks.TapdaqConfigLoaded -= OnTapdaqConfigLoaded;
		TDCallbacks.AdAvailable -= OnAdAvailable;
		TDCallbacks.AdWillDisplay -= OnInterstitialWillDisplay;
		TDCallbacks.AdClosed -= OnInterstitialClosed;
	}

	void OnTapdaqConfigLoaded()
	{
		LoadMoreApps();

		Debug.Log("Tapdaq: ConfigLoaded");
		AdManager.LoadInterstitial("start");
		AdManager.LoadInterstitial("main-menu");
	}

	void OnAdAvailable(TDAdEvent e)
	{
		if(e.adType == "MORE_APPS") 
		{
			MoreAppsEnabled = true;
			Debug.Log("-- Test Log -- More Apps is available. Tag = " + e.tag);
			Debug.Log("Is ready = " + AdManager.IsMoreAppsReady());
		}
	}

	void OnInterstitialWillDisplay(TDAdEvent e)
	{
		if(e.IsInterstitialEvent())
		{
			Debug.Log("Tapdaq: ShowingInterstitial");
			showingInterstitial = true;
		}
	}

	void OnInterstitialClosed(TDAdEvent e)
	{
		if(e.IsInterstitialEvent())
		{
			Debug.Log("Tapdaq: ClosedInterstitial");
			showingInterstitial = false;
			if(OnInterstitialClosedDelegate != null)
			{
				OnInterstitialClosedDelegate();
				// The delegate is cleared after one call, so a caller must set it again before
				// each interstitial.
				OnInterstitialClosedDelegate = null;
			}
		}
	}

	static void LoadMoreApps()
	{
		TDMoreAppsConfig cfg = new TDMoreAppsConfig();
		AdManager.LoadMoreAppsWithConfig(cfg);
	}

	public static void ShowMoreApps()
	{
		AdManager.ShowMoreApps();
	}

	public static void LoadInterstitial(string tag)
	{
		AdManager.LoadInterstitial(tag);
	}

	public static bool ShowInterstitial(string tag)
	{
		// Returns false without showing anything when locked or when no ad for the tag is ready;
		// in that case a close delegate set by the caller stays pending until some later
		// interstitial closes.
		if(!lockInterstitial && AdManager.IsInterstitialReady(tag))
		{
			AdManager.ShowInterstitial(tag);
			return true;
		}
		return false;
	}

	public static System.Action OnInterstitialClosedDelegate;
}
