using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The AdMob rewarded video; GoogleMobileAdsBanner.InitAdmobFirstScene adds it to the kept ad
/// object.
/// </summary>
public class GoogleMobileAdsRewarded : MonoBehaviour
{
    public static GoogleMobileAdsRewarded instance = null;

    public delegate void RewardResulVoidtDelegate();

    public const string cstrAdmobRewarded_bsk = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

    private RewardedAd rewardedAd;

    RewardResulVoidtDelegate adDoneCallback;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RequestRewarded();
    }

    public void RequestRewarded()
    {
        rewardedAd = new RewardedAd(cstrAdmobRewarded_bsk);
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        // A shown video can't be shown again, so a new one is requested after each close.
        rewardedAd.OnAdClosed += HandleOnAdClosed;
        AdRequest.Builder builder = new AdRequest.Builder();
        builder.AddTestDevice(GameGlobalsDS.cstrAdmobTestDevice);
        rewardedAd.LoadAd(builder.Build());
    }

    /// <summary>
    /// Shows the video when one is loaded; the callback runs when the reward is earned.
    /// </summary>
    public bool showAd(RewardResulVoidtDelegate adDoneCallbackIn)
    {
        if (!isVideoLoaded())
            return false;
        adDoneCallback = adDoneCallbackIn;
        rewardedAd.Show();
        return true;
    }

    public void HandleUserEarnedReward(object sender, System.EventArgs args)
    {
        if (adDoneCallback != null)
        {
            adDoneCallback();
        }
    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        RequestRewarded();
    }

    public bool isVideoLoaded()
    {
        return (rewardedAd != null) && rewardedAd.IsLoaded();
    }

    public static bool isVideoLoadedStatic()
    {
        return (instance != null) && instance.isVideoLoaded();
    }
}
