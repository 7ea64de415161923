// Plain stand-in for the ad network (none can be reached here): it records what was asked,
// shows nothing and grants nothing.

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static int AdsLoaded { get; private set; }

        public static void loadAd() { AdsLoaded++; }

        /// <summary>No ad is shown, so the caller handles the back button itself.</summary>
        public static bool onBackPressed(string gameObjectName) => false;
    }
}

public static class API
{
    public static bool IsRemoveAds;
    public static int ShowFullAsked { get; private set; }
    public static int HideBannerAsked { get; private set; }

    public static void ShowFull() { ShowFullAsked++; }

    public static void HideBanner() { HideBannerAsked++; }
}
