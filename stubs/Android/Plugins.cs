// Stand-in for the Android-side entry points of plugins the Android project starts (not served here):
// Plugin.GoogleClient (GoogleClientManager.Initialize), Plugin.Permissions (result forwarding), Plugin.Media
// (CrossMedia.Current.Initialize) and FFImageLoading.Forms.Droid (CachedImageRenderer.Init). Nothing to set up
// on the stand-in device: each call records that it happened. Also Xamarin.Auth's OAuth1Request, which only
// the Android login renderer names (the rest of Xamarin.Auth stands in stubs/Plugins): no OAuth provider
// answers on the stand-in device, so its request fails.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content.PM;

namespace Plugin.GoogleClient
{
    public static class GoogleClientManager
    {
        public static Android.App.Activity CurrentActivity { get; private set; }
        public static void Initialize(Android.App.Activity activity) => CurrentActivity = activity;
    }
}

namespace Plugin.Permissions
{
    public class PermissionsImplementation
    {
        public static PermissionsImplementation Current { get; } = new PermissionsImplementation();
        public void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        public bool IsInitialized { get; private set; }
        public Task<bool> Initialize() { IsInitialized = true; return Task.FromResult(true); }
    }
}

namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {
        public static bool IsInitialized { get; private set; }
        public static void Init(bool? enableFastRenderer) => IsInitialized = true;
    }
}

namespace Xamarin.Auth
{
    public class OAuth1Request
    {
        public OAuth1Request(string method, Uri url, IDictionary<string, string> parameters, Account account)
        {
            Method = method;
            Url = url;
        }

        public string Method { get; }
        public Uri Url { get; }

        public Task<Response> GetResponseAsync() =>
            Task.FromException<Response>(new System.Net.WebException("No OAuth provider answers " + Url));
    }

    public class Response
    {
        public string GetResponseText() => "";
    }
}
