using UnityEngine.Advertisements;

/// <summary>
/// Shows the Unity rewarded video; the callback runs only when the video was watched to the end.
/// </summary>
public class UnityVideoAd
{
    public static UnityVideoAd instance = new UnityVideoAd();

    GoogleMobileAdsRewarded.RewardResulVoidtDelegate r1;

    public bool showAd(GoogleMobileAdsRewarded.RewardResulVoidtDelegate r1In)
    {
        if (!Advertisement.IsReady("rewardedVideo"))
            return false;
        r1 = r1In;
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleShowResult });
        return true;
    }

    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished && r1 != null)
        {
            r1();
        }
    }
}
