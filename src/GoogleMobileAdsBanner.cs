/*
 * Holds the AdMob banner and interstitial on one persistent object. InitAdmobFirstScene creates
 * that object once, picks a test device, and adds this component and GoogleMobileAdsRewarded.
 * Awake publishes this component as instance, and Start requests both ads while m_sbFirstTime is
 * set. ShowInterstitial stores a caller's callback; the closed event runs it once and requests a
 * fresh interstitial. Banner visibility also depends on GameGlobalsDS.m_sbShowAdverts and on
 * Purchaser's ad removal.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Firebase.Analytics;

public class GoogleMobileAdsBanner : MonoBehaviour
{
    public static GoogleMobileAdsBanner instance = null;

    public static bool m_sbFirstTime = true;

    public static GameObject myGameObject = null;

    private BannerView bannerView;

    /// <summary>
    /// Callback from the latest ShowInterstitial call, pending until the next closed event.
    /// </summary>
    GoogleMobileAdsRewarded.RewardResulVoidtDelegate adDoneCallback;

    public const string cstrAdmobBanner_bsk = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    public const string cstrAdmobInter_bsk = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

    InterstitialAd interstitial;

    void Awake()
    {
        instance = this;
    }


    public void Start()
    {
        if (m_sbFirstTime)
        {
            RequestBanner();
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Acts only once ads are removed, and then always hides the banner, because it passes the
    /// negated removal flag.
    /// </summary>
    public static void updateRemoveAds()
    {
        if (Purchaser.removeForcedAds() && instance != null)
        {
            instance.showBanner(!Purchaser.removeForcedAds());
        }
    }

    /// <summary>
    /// The banner shows only when the caller asks, m_sbShowAdverts is true and forced ads aren't
    /// removed; otherwise it is hidden. Neither branch does anything before RequestBanner has
    /// created the view.
    /// </summary>
    public void showBanner(bool bShow)
    {
        bShow = (bShow && GameGlobalsDS.m_sbShowAdverts);
        if (Purchaser.removeForcedAds())
            bShow = false;
        if (bShow)
        {
            if (bannerView != null)
            {
                bannerView.Show();
            }
        }
        else
        {
            if (bannerView != null)
            {
                bannerView.Hide();
            }
        }
    }

    public bool IsInterstitialLoaded()
    {
        return (interstitial != null) && interstitial.IsLoaded();
    }
    /// <summary>
    /// The callback is stored even when no interstitial is loaded; in that case nothing is shown
    /// and the callback stays pending until a later closed event.
    /// </summary>
    public void ShowInterstitial(GoogleMobileAdsRewarded.RewardResulVoidtDelegate adDoneCallbackIn = null)
    {
        adDoneCallback = adDoneCallbackIn;
        FirebaseAnalytics.LogEvent("show_interstitial");
        if ((interstitial != null) && interstitial.IsLoaded())
            interstitial.Show();
    }

    private void RequestBanner()
    {
        string adUnitId = cstrAdmobBanner_bsk;

        // Create a banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        // Register for ad events.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        bannerView.OnAdOpening += HandleOnAdOpened_Banner;
        bannerView.OnAdClosed += HandleOnAdClosed;
        bannerView.OnAdLeavingApplication += HandleOnAdLeftApplication;
        // Load a banner ad.
        AdRequest.Builder builder = new AdRequest.Builder();
        builder.AddTestDevice(GameGlobalsDS.cstrAdmobTestDevice);
        AdRequest request = builder.Build();
        bannerView.LoadAd(request);
    }
    public void setPosition(AdPosition position)
    {
        if (bannerView != null)
        {
            bannerView.SetPosition(position);
        }
    }

    /// <summary>
    /// Maps 0, 1 and 2 to bottom-left, bottom and bottom-right; any other value leaves the banner
    /// where it is.
    /// </summary>
    public void setPosition(int iPosition)
    {
        if (bannerView == null)
            return;
        if (iPosition == 0)
        {
            bannerView.SetPosition(AdPosition.BottomLeft);
        }
        else if (iPosition == 1)
        {
            bannerView.SetPosition(AdPosition.Bottom);
        }
        else if (iPosition == 2)
        {
            bannerView.SetPosition(AdPosition.BottomRight);
        }
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
        FirebaseAnalytics.LogEvent("ad_failed_to_load");
    }

    /// <summary>
    /// When an interstitial opens, loading of the next one starts at once; the banner variant below
    /// does the same under its own event name.
    /// </summary>
    public void HandleOnAdOpened(object sender, System.EventArgs args)
    {
        FirebaseAnalytics.LogEvent("clicked_interstitial_ad");
        print("HandleAdOpened event received");
        RequestInterstitial();
    }

    public void HandleOnAdOpened_Banner(object sender, System.EventArgs args)
    {
        FirebaseAnalytics.LogEvent("clicked_banner_ad");
        print("HandleAdOpened event received");
        RequestInterstitial();
    }

    /// <summary>
    /// Wired to both the banner and the interstitial, so closing either one can fire a pending
    /// callback.
    /// </summary>
    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        print("HandleAdClosed event received");
        if (adDoneCallback != null)
        {
            // Cleared before the call, so a callback that calls ShowInterstitial again keeps its
            // new callback instead of having it wiped.
            GoogleMobileAdsRewarded.RewardResulVoidtDelegate callback = adDoneCallback;
            adDoneCallback = null;
            callback();
        }
        RequestInterstitial();
    }

    public void HandleOnAdLeftApplication(object sender, System.EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }
 


    /// <summary>
    /// Each call builds a new InterstitialAd and replaces the field, so IsInterstitialLoaded
    /// reports on the newest request only.
    /// </summary>
    public void RequestInterstitial()
    {
        string adUnitId = cstrAdmobInter_bsk;

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;
        // Load an interstitial ad.
        AdRequest.Builder builder = new AdRequest.Builder();
        builder.AddTestDevice(GameGlobalsDS.cstrAdmobTestDevice);
        AdRequest request = builder.Build();
        interstitial.LoadAd(request);


    }

    /// <summary>
    /// Looks up this device's unique id in the first list and, on a match, uses the AdMob id at the
    /// same index as the test device; with no match, the setting is left unchanged.
    /// </summary>
    public static void addTestDevices()
    {
        // check your device unique ID identifier. 
        string strUniqueId = SystemInfo.deviceUniqueIdentifier;
        string[] strDevs = new string[2] { "TEST_DEVICE_ID_1", "TEST_DEVICE_ID_2", };
        string[] strDevsAdmob = new string[2] { "ADMOB_TEST_DEVICE_ID_1", "ADMOB_TEST_DEVICE_ID_2", };
        for (int i1 = 0; i1 < strDevs.Length; i1++)
        {
            if (strDevs[i1] == strUniqueId)
            {
                GameGlobalsDS.cstrAdmobTestDevice = strDevsAdmob[i1];
                return;

            }
        }
    }

    public static void InitAdmobFirstScene()
    {
        // we will reuse this gameobject for any gameobject that needes admob, i.e. the banner and the video script. 
        if (myGameObject == null)
        {
            addTestDevices();
            myGameObject = new GameObject("myBannerAdObject");

            myGameObject.AddComponent<GoogleMobileAdsBanner>();
            myGameObject.AddComponent<GoogleMobileAdsRewarded>();

            DontDestroyOnLoad(myGameObject);
        }
    }
}
