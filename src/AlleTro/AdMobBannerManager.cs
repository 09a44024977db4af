/*
 * Wraps a bottom-anchored Google Mobile Ads BannerView and moves the viewports of the scene
 * cameras up so the game draws above the banner. The constructor picks the ad size and a default
 * height in dp from the screen diagonal, then hooks the banner events. Loading or showing raises
 * the cameras by the saved height, and hiding or a failed load sets them back to full screen. The
 * banner, camera list and rects are static, so a second instance replaces what the first set up.
 * The camera list is read once in the constructor, so cameras created later are not moved.
 */
namespace AlleTro
{
    using GoogleMobileAds.Api;
    using System;
    using UnityEngine;

    public class AdMobBannerManager : AdMobManager
    {
        private const string BLACK_CAMERA_TAG = "BlackCamera";
        private static bool initBanner;
        private static float bannerHeightPhone = 50f;
        private static float bannerHeightTablet = 90f;
        private static Rect lastBannerRect;

        private static Camera[] cams;
        private static float DPI;

        private static BannerView banner;

        /// <summary>
        /// Gets the size of the banner. The banner's size will be updated after loaded or failed
        /// </summary>
        public static Rect BannerRect { get; private set; }

        /// <summary>
        /// Gets value indicating if the banner is showed
        /// </summary>
        public static bool IsShowed { get; private set; }

        public AdMobBannerManager(string adUnitId) : base("Banner", adUnitId)
        {
            Debug.Log("ADMOB - Banner - Init.");

            // isTablet divides by DPI, so DPI has to be set before the first isTablet call just
            // below.
            DPI = Screen.dpi;

            // The sizes match the heights used for the cameras: 90 dp for a Leaderboard on tablets
            // and 50 dp for a Banner on phones.
            AdSize size = AdSize.Banner;
            if (isTablet())
            {
                size = AdSize.Leaderboard;
            }
            else
            {
                size = AdSize.Banner;
            }

            banner = new BannerView(adUnitID, size, AdPosition.Bottom);

            Events = new System.Collections.Generic.Queue<AdMobState>();
            RequestState = AdMobRequestState.NONE;
            IsShowed = false;

            cams = Camera.allCameras;
            DPI = Screen.dpi;

            if (isTablet())
            {
                Debug.Log("ADMOB - Is tablet");

                // Only the height is used later; it is in dp, and ChangeCamerasRect turns it into
                // pixels.
                Rect lBannerRect = new Rect(0f, 0f, 0f, bannerHeightTablet);
                BannerRect = lBannerRect;
                lastBannerRect = lBannerRect;
            }
            else
            {
                Debug.Log("ADMOB - Is phone");
                Rect lBannerRect = new Rect(0f, 0f, 0f, bannerHeightPhone);
                BannerRect = lBannerRect;
                lastBannerRect = lBannerRect;

            }

            // Add events to banner
            banner.OnAdLoaded += (object sender, EventArgs args)
                =>
            {
                OnAdLoaded(this, args);
                // A load applies the saved rect unless the banner is already showing; hiding or a
                // failed load clears that, so the next load raises the cameras again.
                if (!IsShowed)
                {
                    BannerRect = lastBannerRect;
                    ChangeCamerasRect(BannerRect);
                }
                IsShowed = true;
            };

            banner.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                OnAdFailedToLoad(this, args);
                // A failed load stores zero height, which puts the cameras back to full screen. The
                // saved rect stays for the next load.
                BannerRect = new Rect();
                IsShowed = false;
                ChangeCamerasRect(BannerRect);
            };

            banner.OnAdOpening += (object sender, EventArgs args) =>
            {
                OnAdOpening(this, args);
            };

            banner.OnAdClosed += (object sender, EventArgs args) =>
            {
                OnAdClosed(sender, args);
            };

            banner.OnAdLeavingApplication += (object sender, EventArgs args) =>
            {
                OnAdLeavingApplication(this, args);
            };
        }

        public override void ShowAd()
        {
            Debug.Log("ADMOB - Banner - Show.");
            // The saved rect is restored only when coming back from hidden.
            if (!IsShowed)
            {
                BannerRect = lastBannerRect;
                ChangeCamerasRect(BannerRect);
            }
            banner.Show();
            IsShowed = true;
        }

        public void HideAd()
        {
            Debug.Log("ADMOB - Banner - Hide.");
            banner.Hide();
            // The saved rect in lastBannerRect is kept, so the next ShowAd or load brings back the
            // same height.
            ChangeCamerasRect(new Rect());
            IsShowed = false;
        }

        public override void RequestAd()
        {
            Debug.Log("ADMOB - Banner - Request.");
            // Loading is only started here; the results arrive through the event handlers hooked
            // in the constructor.
            RequestState = AdMobRequestState.LOADING;
            AdRequest request = new AdRequest.Builder().Build();

            // Load the banner with the request.
            banner.LoadAd(request);
        }

        /// <summary>
        /// A negative height is swapped for the default height of the device class, and the method
        /// is called again with it. A zero height gives the full viewport. A positive height in dp
        /// is turned into pixels with DPI/160, then divided by the screen height to get the
        /// viewport's bottom edge. For example, 50 dp at 320 DPI is 100 px, and on a 1920 px screen
        /// that gives y ≈ 0.052.
        /// </summary>
        public void ChangeCamerasRect(Rect rect)
        {
            if (rect.height < 0)
            {
                Debug.Log("ADMOB - AdsServer: Banner NEGATIVE");
                if (isTablet())
                {
                    ChangeCamerasRect(new Rect(0f, 0f, 0f, bannerHeightTablet));
                }
                else
                {
                    ChangeCamerasRect(new Rect(0f, 0f, 0f, bannerHeightPhone));
                }


                return;
            }

            Rect newRect;
            if (rect.height == 0)
            {
                Debug.Log("ADMOB - AdsServer: Banner ZERO");
                newRect = new Rect(0f, 0f, 1f, 1f);
            }
            else
            {
                Debug.Log("ADMOB - AdsServer: Banner " + rect.height);
                float newHeight = rect.height * (DPI / 160.0f) / Screen.height;
                newRect = new Rect(0f, newHeight, 1f, 1f);
                Debug.Log("ADMOB - New y-axis height of cameras: " + newRect.y);
            }

            Debug.Log("ADMOB - AdsServer: Cams " + cams.Length);
            for (int i = 0; i < cams.Length; i++)
            {
                // Cameras tagged BlackCamera keep their viewport.
                if (!cams[i].CompareTag(BLACK_CAMERA_TAG))
                {
                    cams[i].rect = newRect;
                    Debug.Log("ADMOB - AdsServer: Banner " + cams[i].name);
                }
            }
        }

        /// <summary>
        /// Dividing pixels by DPI gives inches, and a diagonal of 6.5 or more counts as a tablet.
        /// For example, 1080×1920 at 440 DPI is about 2.45×4.36 in, a diagonal of about 5.0, so a
        /// phone. 1536×2048 at 264 DPI gives about 9.7, so a tablet. If DPI is 0, the float
        /// division gives infinity and the result is true.
        /// </summary>
        public static bool isTablet()
        {
            float screenWidthInDP = Screen.width / DPI;
            float screenHeightInDP = Screen.height / DPI;
            float diagonalScreenInDP = Mathf.Sqrt(Mathf.Pow(screenWidthInDP, 2) + Mathf.Pow(screenHeightInDP, 2));
            if (diagonalScreenInDP >= 6.5f)
            {
                return true;
            }
            return false;
        }
    }
}
