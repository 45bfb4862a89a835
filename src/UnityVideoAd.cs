using UnityEngine.Advertisements;

/// <summary>
/// Shows the Unity rewarded video; the callback runs only when the video was watched to the end.
/// </summary>
public class UnityVideoAd
{
    public static UnityVideoAd instance = new UnityVideoAd();

    GoogleMobileAdsRewarded.RewardResulVoidtDelegate adDoneCallback;

    public bool showAd(GoogleMobileAdsRewarded.RewardResulVoidtDelegate adDoneCallbackIn)
    {
        if (!Advertisement.IsReady("rewardedVideo"))
            return false;
        adDoneCallback = adDoneCallbackIn;
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
        return true;
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && adDoneCallback != null)
        {
            adDoneCallback();
        }
    }
}
