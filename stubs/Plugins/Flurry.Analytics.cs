// Stand-in for the Flurry.Analytics package (not served here): only the members the app calls
// (Android's MainActivity). Analytics are not sent anywhere: every call does nothing.
namespace Flurry.Analytics.Portable
{
    public static class AnalyticsApi
    {
        public static void Init(object context, string apiKey) { }
        public static void SetUserId(string userId) { }
        public static void SetAppVersion(string version) { }
        public static void StartSession(object context) { }
    }
}
