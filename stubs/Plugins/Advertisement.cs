// Plain stand-in for the Unity Ads service (UnityEngine.Advertisements): it fetches and shows no
// ad; Show writes a console line.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static void Show() => Host.Log($"{Time.time:F2} ad shown (ad service stand-in)");
    }
}
