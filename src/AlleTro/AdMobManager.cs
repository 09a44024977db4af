/*
 * Shared base for the ad wrappers. Each subclass subscribes its SDK ad's events to the public On*
 * handlers here. Every handler goes through Record, which logs the event with adType and appends
 * the state to Events. Only the two load outcomes also move RequestState; opening, closing and
 * leaving only queue a state.
 */
namespace AlleTro
{
    using GoogleMobileAds.Api;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// What an ad has reported, in the order it came.
    /// </summary>
    public enum AdMobState
    {
        LOADED,
        FAILED_TO_LOAD,
        OPENING,
        CLOSED,
        LEAVING_APPLICATION,
        REWARDED
    }

    public enum AdMobRequestState
    {
        NONE,
        LOADING,
        LOADED,
        FAILED
    }

    /// <summary>
    /// Base of the banner, interstitial and rewarded managers: keeps the ad unit id and records
    /// what the ad reports in Events and RequestState.
    /// </summary>
    public abstract class AdMobManager
    {
        private string adType;

        public string adUnitID { get; private set; }

        /// <summary>
        /// Grows by one per reported event in arrival order; nothing here dequeues, so readers take
        /// the states oldest first.
        /// </summary>
        public Queue<AdMobState> Events { get; protected set; }

        /// <summary>
        /// Moves from NONE to LOADING when RequestAd runs, then to LOADED or FAILED. Showing and
        /// closing leave it alone, so after a shown ad it still reads LOADED.
        /// </summary>
        public AdMobRequestState RequestState { get; protected set; }

        protected AdMobManager(string adType, string adUnitId)
        {
            this.adType = adType;
            adUnitID = adUnitId;
            Events = new Queue<AdMobState>();
            RequestState = AdMobRequestState.NONE;
        }

        public abstract void ShowAd();

        public abstract void RequestAd();

        public void OnAdLoaded(object sender, EventArgs args)
        {
            Record(AdMobState.LOADED, "Loaded.");
            RequestState = AdMobRequestState.LOADED;
        }

        public void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            // The SDK's message is appended to the log line; the queued state carries no detail.
            Record(AdMobState.FAILED_TO_LOAD, "Failed to load: " + args.Message);
            RequestState = AdMobRequestState.FAILED;
        }

        public void OnAdOpening(object sender, EventArgs args)
        {
            Record(AdMobState.OPENING, "Opening.");
        }

        public void OnAdClosed(object sender, EventArgs args)
        {
            Record(AdMobState.CLOSED, "Closed.");
        }

        public void OnAdLeavingApplication(object sender, EventArgs args)
        {
            Record(AdMobState.LEAVING_APPLICATION, "Leaving application.");
        }

        /// <summary>
        /// Protected so a subclass can queue its own states, as the rewarded manager does for
        /// REWARDED.
        /// </summary>
        protected void Record(AdMobState state, string message)
        {
            Debug.Log("ADMOB - " + adType + " - " + message);
            Events.Enqueue(state);
        }
    }
}
