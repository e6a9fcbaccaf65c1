// Stand-in for the Microsoft.AppCenter packages (not served here): only the members the app calls.
// Analytics and crash reports are not sent anywhere: starting does nothing.
using System;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes { }
}
