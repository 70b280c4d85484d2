// Stand-in for the Unity Ads SDK's UnityEngine.Advertisements.Advertisement: once initialized every placement has an ad loaded at once; a shown ad closes straight away as watched to the end, so rewarded ones reward.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
            Debug.Log("UnityAds.Initialize: " + gameId + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        /// <summary>The result callback runs within the call: Finished, or Failed before Initialize.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = isInitialized ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("UnityAds.Show: " + placementId + " -> " + result);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }
    }
}
