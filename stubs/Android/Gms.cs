// Stand-in for Google Play services on Android (Android.Gms.Common, Android.Gms.Auth.Api, Android.Gms.Maps)
// and AndroidX (AppCompat, ResourcesCompat): the members the Android project calls. Play services are
// present; Google sign-in signs nobody in (every result is unsuccessful).
using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
        /// <summary>
        /// Any code other than Success counts as resolvable here, whereas Play services treats only
        /// some codes, such as missing, outdated or disabled services, as user-resolvable.
        /// </summary>
        public bool IsUserResolvableError(int errorCode) => errorCode != ConnectionResult.Success;
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public class GoogleSignInAccount : Java.Lang.Object
    {
        public string Email { get; set; }
        public string DisplayName { get; set; }
        public string Id { get; set; }
    }

    public class GoogleSignInResult : Java.Lang.Object
    {
        public bool IsSuccess => SignInAccount != null;
        public GoogleSignInAccount SignInAccount { get; set; }
    }
}

namespace Android.Gms.Auth.Api
{
    using Android.Gms.Auth.Api.SignIn;

    public static class Auth
    {
        public static IGoogleSignInApi GoogleSignInApi { get; } = new SignInApi();

        class SignInApi : IGoogleSignInApi
        {
            public GoogleSignInResult GetSignInResultFromIntent(Intent data) => new GoogleSignInResult();
        }
    }

    public interface IGoogleSignInApi
    {
        GoogleSignInResult GetSignInResultFromIntent(Intent data);
    }
}

namespace Android.Gms.Maps.Model
{
    public class Marker : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Snippet { get; set; }
    }
}

namespace Android.Gms.Maps
{
    public class GoogleMap : Java.Lang.Object
    {
        public interface IInfoWindowAdapter : Android.Runtime.IJavaObject
        {
            Android.Views.View GetInfoContents(Android.Gms.Maps.Model.Marker marker);
            Android.Views.View GetInfoWindow(Android.Gms.Maps.Model.Marker marker);
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) =>
            new Drawable { ResourceId = id };
    }
}
