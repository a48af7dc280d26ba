// Stand-in for Unity Ads (UnityEngine.Advertisements). An ad is always ready; showing it goes to
// Host.Records.
namespace UnityEngine.Advertisements {
    public static class Advertisement {
        public static bool IsReady() { return true; }
        public static void Show() { Host.Record("Unity video ad shown"); }
    }
}
