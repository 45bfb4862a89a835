// Stand-in for the Unity Ads service (UnityEngine.Advertisements): placements are ready once the
// service is initialized; Show tells on the console that the ad played and reports its end
// through the result callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized = false;
        /// <summary>
        /// How the viewer ends the next ads; only a test sets another result.
        /// </summary>
        public static ShowResult viewerResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = isInitialized ? viewerResult : ShowResult.Failed;
            Console.WriteLine("[Unity Ads] placement '" + placementId + "' played: " + result);
            showOptions.resultCallback(result);
        }
    }
}
