// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready; showing one prints
// `ad: ZONE` and reports it finished.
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
        public static bool IsReady(string zoneId) { return true; }
        public static void Show(string zoneId) { Show(zoneId, null); }
        public static void Show(string zoneId, ShowOptions options)
        {
            Engine.Report("ad", zoneId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
