/*
 * Wraps one AdMob rewarded ad the same way as the interstitial. Its constructor also handles
 * OnUserEarnedReward, keeping the reward and queuing REWARDED through the base's Record.
 */
namespace AlleTro
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// Loads and shows an AdMob rewarded video; the base records what it reports, and the reward
    /// the user earned is kept in Reward.
    /// </summary>
    public class AdMobRewardedManager : AdMobManager
    {
        private RewardedAd rewarded;

        public Reward Reward { get; private set; }

        public AdMobRewardedManager(string adUnitId) : base("Rewarded", adUnitId)
        {
            Debug.Log("ADMOB - Rewarded - Init.");
            rewarded = new RewardedAd(adUnitID);
            rewarded.OnAdLoaded += OnAdLoaded;
            rewarded.OnAdFailedToLoad += OnAdFailedToLoad;
            rewarded.OnAdOpening += OnAdOpening;
            rewarded.OnAdClosed += OnAdClosed;
            rewarded.OnAdLeavingApplication += OnAdLeavingApplication;
            rewarded.OnUserEarnedReward += (object sender, Reward reward) =>
            {
                // Null until the first reward; each later reward overwrites it, so only the latest
                // is kept.
                Reward = reward;
                Record(AdMobState.REWARDED, "Rewarded: " + reward.Amount + " " + reward.Type);
            };
        }

        public override void ShowAd()
        {
            Debug.Log("ADMOB - Rewarded - Show.");
            rewarded.Show();
        }

        public override void RequestAd()
        {
            Debug.Log("ADMOB - Rewarded - Request.");
            // Marked before LoadAd so that a load answering inside that call is not overwritten
            // back to LOADING.
            RequestState = AdMobRequestState.LOADING;
            rewarded.LoadAd(new AdRequest.Builder().Build());
        }
    }
}
