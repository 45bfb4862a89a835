/*
 * Queues a Unity Ads video request from static calls and shows it later from the per-frame Update
 * once the placement is ready. The outcome is recorded in static flags for other code to poll.
 * triggerAd resets the flags and picks the rewarded or non-rewarded placement. Update starts the
 * ad, and HandleShowResult stores the result and logs analytics.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdShow : MonoBehaviour
{
    int iUpdateCount;
    /// <summary>
    /// siAdRes keeps this value until HandleShowResult stores the ShowResult cast to int.
    /// </summary>
    public const int AD_RESULT_NONE = -123;
    public const int AD_RESULT_FIN = 2;
    public const int AD_RESULT_SKIP = 1;
    public const int AD_RESULT_FAIL = 0;
    
    
    
    public static bool sbToDoShowAdvert = false;
    public static int siAdRes = AD_RESULT_NONE;
    public static bool sbToDoReward = false;
    public static bool sbAdDone = false;
    /// <summary>
    /// Stays true from Show until the callback, so Update cannot start a second ad meanwhile.
    /// </summary>
    bool bShowingAd = false;
    /// <summary>
    /// Static so that the static triggerAd can choose the placement that the instance later shows.
    /// </summary>
    static bool m_bTodoRewardedAd = true;
    public static string sstr = " -no-ad-yet";
    // Initialize the Ads service:
    void Start()
    {
        Advertisement.Initialize("YOUR_UNITY_GAME_ID", ConsoleConfigSettings.sbAdTest);
    }

    /// <summary>
    /// Only sets flags; the ad itself starts on a later Update. Clearing sbToDoReward and sbAdDone
    /// keeps an earlier result from being read as this one.
    /// </summary>
    public static void triggerAd(bool bRewardedAd = true)      // from main code
    {
        sbToDoShowAdvert = true;
        sbToDoReward = false;
        sbAdDone = false;
        sstr = " -no-ad-yet";
        m_bTodoRewardedAd = bRewardedAd;
    }
    public void Update() {
        iUpdateCount++;
        // main codes calls triggers so code  in Update can do this
        if (sbToDoShowAdvert && !bShowingAd)
        {
            bool bAdReady = Advertisement.IsReady(m_bTodoRewardedAd ? "rewardedVideo" : "");

            // If the placement is not ready, the request stays pending and is checked again every
            // frame.
            if (bAdReady)
            {
                // Cleared before showing so the next frame does not show the ad again.
                sbToDoShowAdvert = false;
                siAdRes = AD_RESULT_NONE;
                ShowRewardedAd();
            }
        }
    }
    
    // Show a rewarded ad:
    public void ShowRewardedAd()
    {
        if(ConsoleConfigSettings.sbGoogleAnalytics) {
            AnWrapDS.anEvent(m_bTodoRewardedAd? "unity_reward_video" : "unity_non_rewarded_ad");
        }
        
        bShowingAd = true;
        var results = new ShowOptions { resultCallback = HandleShowResult };
        
        
        Firebase.Analytics.FirebaseAnalytics.LogEvent("unity_ad_show");
        UpdateIntProp("unity_ad_show_count");
        
        
        
        
        Advertisement.Show(m_bTodoRewardedAd? "rewardedVideo" : "", results);
    }
    
    void HandleShowResult(ShowResult result)
    {
        // Cleared first so a following triggerAd can show a new ad.
        bShowingAd = false;
        siAdRes = (int)result;
        
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(sstr = "The ad was successfully shown.");
                UnityEngine.Analytics.Analytics.CustomEvent ("unity_advert_success");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("unity_advert_success");
                UpdateIntProp("unity_ad_success_count");
                sbAdDone = true;
                sbToDoReward = true; // give free stuff only if add watched until the end
                break;
            case ShowResult.Skipped:
                UnityEngine.Analytics.Analytics.CustomEvent("unity_advert_skipped" );
                Firebase.Analytics.FirebaseAnalytics.LogEvent("unity_advert_skipped");
                UpdateIntProp("unity_ad_skip_count");
                sbAdDone = true;
                Debug.Log(sstr = "The ad was skipped before reaching the end.");
                break;
            // Failure still sets sbAdDone so pollers stop waiting, but no reward is granted.
            case ShowResult.Failed:
                UnityEngine.Analytics.Analytics.CustomEvent("unity_advert_failed");
                Firebase.Analytics.FirebaseAnalytics.LogEvent("unity_advert_failed" );
                UpdateIntProp("unity_ad_fail_count");
                sbAdDone = true;
                Debug.LogError(sstr = "The ad failed to be shown.");
                break;
        }
    }
   
    /// <summary>
    /// The count returned by AdUtil is ignored by the callers in this class.
    /// </summary>
    int UpdateIntProp(string strPropName)
    {
        return AdUtil.UpdateIntProp(strPropName);
    }

}
