/*
 * A MonoBehaviour that, on Awake, makes itself the object returned by the static Instance
 * property, and that builds the interstitial, rewarded and banner managers when asked, each from
 * its Android ad unit string. Each init method replaces the manager it held before with a new one.
 */
namespace AlleTro
{
    using UnityEngine;

    public class AdMobAd : MonoBehaviour
    {
        private static AdMobAd _instance;

        public AdMobInterstitialManager interstitial;
        public AdMobRewardedManager rewarded;
        public AdMobBannerManager banner;

        public string androidAdmobAdUnitInterstitial = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
        public string androidAdmobAdUnitRewarded = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";
        public string androidAdmobAdUnitBanner = "YOUR_ANDROID_BANNER_AD_UNIT_ID";

        public string iosAdmobAdUnitInterstitial = string.Empty;
        public string iosAdmobAdUnitRewarded = string.Empty;
        public string iosAdmobAdUnitBanner = string.Empty;

        public static AdMobAd Instance
        {
            get { return _instance; }
            set { _instance = value; }
        }

        private void Awake()
        {
            // The object that awoke last wins, so with several of these in a scene Instance
            // returns the latest one; before any Awake it is null.
            _instance = this;
        }

        public void initBanner()
        {
            banner = new AdMobBannerManager(androidAdmobAdUnitBanner);
        }

        public void initInterstitial()
        {
            interstitial = new AdMobInterstitialManager(androidAdmobAdUnitInterstitial);
        }

        public void initRewarded()
        {
            rewarded = new AdMobRewardedManager(androidAdmobAdUnitRewarded);
        }
    }
}
