// Stand-in for the ads service (UnityEngine.Advertisements). No ad network can be reached here,
// so only test ads exist: after Initialize in test mode every placement is ready and Show
// reports Finished at once; otherwise nothing is ready and Show reports Failed.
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
        static bool testAds;

        public static void Initialize(string gameId, bool testMode) => testAds = testMode;
        public static bool IsReady(string placementId) => testAds;

        public static void Show(string placementId, ShowOptions showOptions) =>
            showOptions?.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
    }
}
