// Stand-in for the Google Mobile Ads SDK (an ad service, not rebuilt): the banner, interstitial and
// rewarded ads the project calls. A load answers loaded, or failed to load when the host's part
// sets NoFill; a shown interstitial or rewarded ad is watched through and closed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static AdSize Banner = new AdSize();
		public static AdSize Leaderboard = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	// The part the stand-in's ads share.
	public abstract class Ad
	{
		public static bool NoFill;

		protected bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public void LoadAd(AdRequest request)
		{
			loaded = !NoFill;
			if (loaded)
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			}
		}

		public virtual void Show()
		{
			if (!loaded)
			{
				return;
			}
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			Watched();
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void Watched()
		{
		}
	}

	public class BannerView : Ad
	{
		public AdSize Size;
		public bool IsShown;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			Size = size;
		}

		public override void Show()
		{
			IsShown = true;
		}

		public void Hide()
		{
			IsShown = false;
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId)
		{
		}
	}

	public class RewardedAd : Ad
	{
		// The reward set for the ad unit on the network: the host's part.
		public static Reward UnitReward = new Reward { Type = "coins", Amount = 100 };

		public event EventHandler<Reward> OnUserEarnedReward;

		public RewardedAd(string adUnitId)
		{
		}

		protected override void Watched()
		{
			OnUserEarnedReward?.Invoke(this, UnitReward);
		}
	}
}
