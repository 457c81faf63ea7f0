// Stand-in for Unity Ads: a plain ad stand-in that shows nothing; a shown video always reports it finished.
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
        public static bool isInitialized { get; private set; }

        public static void Initialize(string appId, bool testMode) { isInitialized = true; }

        public static bool isReady() { return isInitialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Video ad " + zoneId + " played to the end");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
