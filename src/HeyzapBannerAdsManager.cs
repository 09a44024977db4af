/*
 * Drives a Heyzap bottom banner through static methods and moves the scene cameras up so the game
 * draws above it. The first show or hide runs Init, which stores the cameras and DPI and listens
 * for banner display events. On "loaded", the listener takes the banner size from the bridge or
 * uses a default pixel height and applies it. On "error", it clears the size and asks for the
 * banner again. Heights here are in pixels and used with no DPI conversion. Showing restores
 * lastBannerRect when hidden, and hiding zeroes only BannerRect.
 */
using Heyzap;
using AlleTro;
using UnityEngine;

public class HeyzapBannerAdsManager : MonoBehaviour
{

    private const string BLACK_CAMERA_TAG = "BlackCamera";
    private static float bannerHeightPhone = 150f;
    private static float bannerHeightTablet = 90f;

    private static Camera[] cams;
    private static float DPI;

    private static bool initBanner;

    /// <summary>
    /// Gets the size of the banner. The banner's size will be updated after loaded or failed
    /// </summary>
    public static Rect BannerRect { get; private set; }

    /// <summary>
    /// Gets value indicating if the banner is showed
    /// </summary>
    public static bool IsShowed { get; private set; }

    static Rect lastBannerRect;

    /// <summary>
    /// Runs only once, on the first show or hide. The listener is attached before the display
    /// listener tag is set.
    /// </summary>
    static void Init()
    {
        initBanner = true;
        cams = Camera.allCameras;
        DPI = Screen.dpi;

        // Add display listener to the HZBannerAd with the tag: "BannerAdDisplayListener", this can be changed to whatever tag you would like.
        Bridge.BannerAdDisplayListenerDelegate += (adState, adTag) =>
        {

            if (adState == "loaded")
            {
                Debug.Log("HeyzapBannerAdsManager: loaded");
                Rect lRect;
                // When the bridge reports a size with no positive height, it is stored as -1, a
                // marker that ChangeCamerasRect replaces with the default height for the device
                // class.
                if (Bridge.hzGetCurrentBannerDimensions(out lRect))
                {
                    if (lRect.height <= 0)
                    {
                        lRect = new Rect(0, 0, -1, -1);
                    }
                    BannerRect = lRect;
                    lastBannerRect = lRect;
                }
                else if (isTablet())
                {
                    Rect lBannerRect = new Rect(0f, 0f, 0f, bannerHeightTablet);
                    BannerRect = lBannerRect;
                    lastBannerRect = lBannerRect;

                }
                else
                {
                    Rect lBannerRect = new Rect(0f, 0f, 0f, bannerHeightPhone);
                    BannerRect = lBannerRect;
                    lastBannerRect = lBannerRect;

                }
                Debug.Log("HeyzapBannerAdsManager: size: " + BannerRect);
                // This runs whenever a load arrives, whatever IsShowed is.
                ChangeCamerasRect(BannerRect);
            }
            if (adState == "error")
            {
                Debug.Log("HeyzapBannerAdsManager: error");
                // Clearing lastBannerRect as well means the show call below, and any later show,
                // keeps the cameras at full screen until a later load sets a size.
                BannerRect = new Rect();
                lastBannerRect = BannerRect;
                ChangeCamerasRect(BannerRect);
                ShowHeyzapBannerAd();
            }
        } ;

        Bridge.setDisplayListenerHeyzapAds("BannerAdDisplayListener");

    }

    public static void ShowHeyzapBannerAd()
    {
        if (!initBanner)
        {
            Init();
        }
        Debug.Log("HeyzapBannerAdsManager: ShowHeyzapBannerAd");
        if (!IsShowed)
        {
            BannerRect = lastBannerRect;
            ChangeCamerasRect(BannerRect);
        }
        Bridge.showHZBannerAd(Bridge.BannerPosition.BOT, "banner");
        IsShowed = true;
    }

    public static void HideHeyzapBannerAd()
    {
        if (!initBanner)
        {
            Init();
        }
        // BannerRect is zeroed but lastBannerRect is not, so the next show brings back the last
        // loaded height.
        BannerRect = new Rect();
        ChangeCamerasRect(BannerRect);
        IsShowed = false;

        // Hides the banner if it is still being displayed.
        HZBannerAd.Hide();
        Bridge.hideHZBannerAd();
    }
    static void ChangeCamerasRect(Rect rect)
    {
        // -1 is the marker set by the load listener and becomes the default height: 90 px on
        // tablets, 150 px on phones.
        if (rect.height <= -1)
        {
            if (isTablet())
            {
                rect = new Rect(0f, 0f, 0f, bannerHeightTablet);
            }
            else
            {
                rect = new Rect(0f, 0f, 0f, bannerHeightPhone);
            }
        }
        Rect newRect;
        if (rect.height <= 0)
        {
            newRect = new Rect(0f, 0f, 1f, 1f);
        }
        else
        {
            // The height is a pixel count, so dividing by the screen height gives the viewport's
            // bottom edge. For example, 150 px on a 1920 px screen gives y ≈ 0.078.
            float newHeight = rect.height / Screen.height;
            newRect = new Rect(0f, newHeight, 1f, 1f);
            Debug.Log("New y-axis height of cameras: " + newRect.y);
        }

        for (int i = 0; i < cams.Length; i++)
        {
            if (!cams[i].CompareTag(BLACK_CAMERA_TAG))
            {
                cams[i].rect = newRect;
            }
        }
    }



    /// <summary>
    /// DPI is set only in Init, so before the first show or hide it is 0. The division then gives
    /// infinity and the result is true.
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
