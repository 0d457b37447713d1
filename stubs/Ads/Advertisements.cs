/*
 * Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialised; a show
 * prints one line and reports the video as finished to the result callback.
 */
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
        static bool initialized;

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static void Show(string placementId, ShowOptions options)
        {
            if (!initialized)
                return;
            Debug.Log("[ad] Unity Ads " + (placementId ?? "video") + " shown");
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
