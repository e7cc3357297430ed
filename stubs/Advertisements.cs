// Stand-in for the Unity Ads service: ready once initialised; a shown ad finishes at once and
// reports Finished to the caller.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static bool isShowing { get { return false; } }

        public static void Initialize(string appId, bool testMode) { initialized = true; }

        public static bool IsReady(string placementId) { return initialized; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Rewarded ad shown");
            if (showOptions != null && showOptions.resultCallback != null)
                showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
