/*
 * Drives the AdMob, Heyzap and Tapdaq ad wrappers from a fresh launch per test and checks the
 * results: unit IDs, request states and event order, where the game cameras sit while a banner is
 * up or gone, and the Tapdaq interstitial lock and close delegate. Cameras() returns the game
 * camera at index 0 and the BlackCamera one at index 1, which must stay full screen.
 */
using System.Collections.Generic;
using System.Reflection;
using AlleTro;
using GoogleMobileAds.Api;
using Tapdaq;
using UnityEngine;
using Xunit;

public class AdMobTests : GameTest
{
	private static BannerView View()
	{
		// Reads the private static banner field by reflection, so the size and shown state of the
		// view built by the latest manager can be asserted; Relaunch resets it between tests.
		return (BannerView)typeof(AdMobBannerManager).GetField("banner", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	[Fact]
	public void AwakeSetsInstanceAndEachInitBuildsANewManagerFromTheAndroidUnitId()
	{
		AdMobAd ads = Host.Create<AdMobAd>("AdMob");
		Assert.Same(ads, AdMobAd.Instance);

		ads.initBanner();
		ads.initInterstitial();
		ads.initRewarded();
		// Kept so the later NotSame check can prove that a second initInterstitial builds a new
		// manager.
		AdMobInterstitialManager first = ads.interstitial;
		ads.initInterstitial();

		Assert.Equal(ads.androidAdmobAdUnitBanner, ads.banner.adUnitID);
		Assert.Equal(ads.androidAdmobAdUnitInterstitial, ads.interstitial.adUnitID);
		Assert.Equal(ads.androidAdmobAdUnitRewarded, ads.rewarded.adUnitID);
		Assert.NotSame(first, ads.interstitial);
	}

	[Fact]
	public void BannerRaisesTheGameCamerasOnLoadAndGivesThemBackOnHideOrFailure()
	{
		Camera[] cameras = Cameras();
		AdMobBannerManager banner = new AdMobBannerManager("banner");
		Assert.Same(AdSize.Banner, View().Size);

		// A request alone loads and shows the banner and raises the game camera's bottom edge.
		// Hiding gives back the full screen, and a hide followed by a new request shows the banner
		// again.
		banner.RequestAd();
		Assert.True(AdMobBannerManager.IsShowed);
		Assert.Equal(0.065f, cameras[0].rect.y, 3);
		Assert.Equal(FullScreen, cameras[1].rect);
		banner.HideAd();
		Assert.Equal(FullScreen, cameras[0].rect);
		Assert.False(View().IsShown);
		banner.ShowAd();
		Assert.Equal(0.065f, cameras[0].rect.y, 3);
		banner.HideAd();
		banner.RequestAd();
		Assert.Equal(0.065f, cameras[0].rect.y, 3);

		banner = new AdMobBannerManager("banner");
		banner.RequestAd();
		// With no fill, the next request fails, the state is FAILED and the camera goes back to
		// full screen; the following request raises it again.
		Ad.NoFill = true;
		banner.RequestAd();
		Assert.Equal(AdMobRequestState.FAILED, banner.RequestState);
		Assert.Equal(FullScreen, cameras[0].rect);
		Ad.NoFill = false;
		banner.RequestAd();
		Assert.Equal(0.065f, cameras[0].rect.y, 3);

		Screen.width = 1536;
		Screen.height = 2048;
		Screen.dpi = 264f;
		// Only the constructor runs here: on the 1536x2048 tablet screen it already picks the
		// leaderboard size and a 90-high banner rectangle.
		new AdMobBannerManager("banner");
		Assert.Same(AdSize.Leaderboard, View().Size);
		Assert.Equal(90f, AdMobBannerManager.BannerRect.height);
	}

	[Fact]
	public void InterstitialAndRewardedRecordWhatTheirAdsReport()
	{
		AdMobInterstitialManager interstitial = new AdMobInterstitialManager("interstitial");
		interstitial.RequestAd();
		Assert.Equal(AdMobRequestState.LOADED, interstitial.RequestState);
		interstitial.ShowAd();
		// ShowAd both opens and closes the ad within the call.
		Assert.Equal(new[] { AdMobState.LOADED, AdMobState.OPENING, AdMobState.CLOSED }, interstitial.Events);

		AdMobRewardedManager rewarded = new AdMobRewardedManager("rewarded");
		Ad.NoFill = true;
		rewarded.RequestAd();
		Assert.Equal(AdMobRequestState.FAILED, rewarded.RequestState);
		Ad.NoFill = false;
		rewarded.RequestAd();
		rewarded.ShowAd();
		// Events accumulate across requests, so the failed fill stays first and the reward falls
		// between opening and closing.
		Assert.Equal(new[] { AdMobState.FAILED_TO_LOAD, AdMobState.LOADED, AdMobState.OPENING, AdMobState.REWARDED, AdMobState.CLOSED }, rewarded.Events);
		Assert.Same(RewardedAd.UnitReward, rewarded.Reward);
	}
}

public class HeyzapTests : GameTest
{
	[Fact]
	public void BannerRaisesTheCamerasByTheReportedPixelsAndShowsAgainAfterAnError()
	{
		Camera[] cameras = Cameras();
		// Showing twice after a hide still leaves one display listener on the bridge once a frame
		// has run.
		HeyzapBannerAdsManager.HideHeyzapBannerAd();
		HeyzapBannerAdsManager.ShowHeyzapBannerAd();
		HeyzapBannerAdsManager.ShowHeyzapBannerAd();
		Host.Frame();
		Assert.Single(Bridge.BannerAdDisplayListenerDelegate.GetInvocationList());
		// 50 dp at 400 dpi is 125 pixels, taken as they are.
		Assert.Equal(125f / 1920f, cameras[0].rect.y);
		Assert.Equal(FullScreen, cameras[1].rect);

		// An error display event restores the full screen, and the next frame shows the banner
		// again.
		Bridge.BannerAdDisplayListenerDelegate("error", "banner");
		Assert.Equal(FullScreen, cameras[0].rect);
		Host.Frame();
		Assert.Equal(125f / 1920f, cameras[0].rect.y);

		HeyzapBannerAdsManager.HideHeyzapBannerAd();
		Assert.Equal(FullScreen, cameras[0].rect);
		Assert.False(Bridge.IsBannerShown);
	}

	[Fact]
	public void NoReportedHeightFallsBackTo150OnAPhoneAnd90OnATablet()
	{
		Camera[] cameras = Cameras();
		// Zero means no height was reported, so the phone falls back to 150 pixels, and the
		// tablet, after a relaunch on its screen, falls back to 90.
		Bridge.bannerHeightDp = 0f;
		HeyzapBannerAdsManager.ShowHeyzapBannerAd();
		Host.Frame();
		Assert.Equal(150f / 1920f, cameras[0].rect.y);

		Relaunch();
		Screen.width = 1536;
		Screen.height = 2048;
		Screen.dpi = 264f;
		cameras = Cameras();
		Bridge.bannerHeightDp = 0f;
		HeyzapBannerAdsManager.ShowHeyzapBannerAd();
		Host.Frame();
		Assert.Equal(90f / 2048f, cameras[0].rect.y);
	}
}

public class TapdaqTests : GameTest
{
	[Fact]
	public void StartLoadsTheAdsAndTheMoreAppsButtonTakesTheirState()
	{
		GameObject button = new GameObject("More Apps Button");
		GameObject icon = new GameObject("More Apps Icon");
		icon.SetActive(false);
		Host.Create<TapdaqController>("Tapdaq");
		TapdaqMoreApps moreApps = Host.Create<TapdaqMoreApps>("More Apps", ("moreAppsButton", button), ("icon", icon));
		Host.Frame();

		Assert.True(AdManager.IsInterstitialReady("start"));
		Assert.True(AdManager.IsInterstitialReady("main-menu"));
		Assert.True(button.activeSelf);
		Assert.True(icon.activeSelf);

		List<TDAdEvent> displayed = new List<TDAdEvent>();
		TDCallbacks.AdWillDisplay += displayed.Add;
		moreApps.OnClick();
		Assert.Equal("MORE_APPS", Assert.Single(displayed).adType);
	}

	[Fact]
	public void InterstitialShowsWhenReadyAndUnlockedAndItsCloseRunsTheDelegateOnce()
	{
		TapdaqController controller = Host.Create<TapdaqController>("Tapdaq");
		Host.Frame();
		int closed = 0;
		TapdaqController.OnInterstitialClosedDelegate = () => closed++;

		TapdaqController.LockInterstitial = true;
		// A locked interstitial is refused, and so is a second one while the first is showing;
		// closing runs the delegate once and then clears it.
		Assert.False(TapdaqController.ShowInterstitial("start"));
		TapdaqController.LockInterstitial = false;
		Assert.True(TapdaqController.ShowInterstitial("start"));
		Assert.True(TapdaqController.ShowingInterstitial);
		Assert.False(TapdaqController.ShowInterstitial("start"));
		AdManager.CloseAd();
		Assert.False(TapdaqController.ShowingInterstitial);
		Assert.Equal(1, closed);
		Assert.Null(TapdaqController.OnInterstitialClosedDelegate);

		// With the controller's object inactive, the show still returns true but nothing is marked
		// as showing.
		controller.gameObject.SetActive(false);
		Assert.True(TapdaqController.ShowInterstitial("main-menu"));
		Assert.False(TapdaqController.ShowingInterstitial);
	}
}
