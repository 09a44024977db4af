/*
 * Wraps one AdMob interstitial. The constructor builds the ad for the unit id and routes its five
 * events to the base's handlers. Those handlers log each event, queue it in Events and update
 * RequestState.
 */
namespace AlleTro
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// Loads and shows an AdMob interstitial; the base records what it reports.
    /// </summary>
    public class AdMobInterstitialManager : AdMobManager
    {
        private InterstitialAd interstitial;

        public AdMobInterstitialManager(string adUnitId) : base("Interstitial", adUnitId)
        {
            Debug.Log("ADMOB - Interstitial - Init.");
            interstitial = new InterstitialAd(adUnitID);
            interstitial.OnAdLoaded += OnAdLoaded;
            interstitial.OnAdFailedToLoad += OnAdFailedToLoad;
            interstitial.OnAdOpening += OnAdOpening;
            interstitial.OnAdClosed += OnAdClosed;
            interstitial.OnAdLeavingApplication += OnAdLeavingApplication;
        }

        public override void ShowAd()
        {
            Debug.Log("ADMOB - Interstitial - Show.");
            interstitial.Show();
        }

        public override void RequestAd()
        {
            Debug.Log("ADMOB - Interstitial - Request.");
            // Set before LoadAd, because the loaded or failed handler may run inside that call.
            // Setting LOADING afterwards would overwrite the result it just recorded.
            RequestState = AdMobRequestState.LOADING;
            interstitial.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
