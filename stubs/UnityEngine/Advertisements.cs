// Stand-in for the legacy Unity Ads API (UnityEngine.Advertisements): no ad is ever ready, and a
// Show reports Failed to its callback. It never makes a user paid.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
        public string gamerSid { get; set; }
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        /// <summary>
        /// Fixed at true here, whereas Unity Ads reports false on platforms it does not support.
        /// </summary>
        public static bool isSupported { get { return true; } }
        public static bool testMode { get; private set; }
        public static string gameId { get; private set; }

        public static void Initialize(string gameId)
        {
            Initialize(gameId, false);
        }

        public static void Initialize(string gameId, bool testMode)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            // Set at once here; in Unity Ads initialization completes asynchronously, so
            // isInitialized turns true only later.
            isInitialized = true;
        }

        public static bool IsReady() { return false; }
        public static bool IsReady(string placementId) { return false; }

        public static void Show() { Show(null, null); }
        public static void Show(string placementId) { Show(placementId, null); }
        public static void Show(ShowOptions showOptions) { Show(null, showOptions); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show " + (placementId ?? "(default)") + ": no ad available");
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Failed);
        }
    }
}
