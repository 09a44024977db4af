// Stand-in for the Heyzap SDK's banner (an ad service, not rebuilt); the native plugin that shows
// the banner on the phone stands in as AlleTro.Bridge.
namespace Heyzap
{
	public class HZBannerAd
	{
		public static void Hide()
		{
			AlleTro.Bridge.hideHZBannerAd();
		}
	}
}
