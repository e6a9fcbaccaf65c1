// Stand-in device: the start. As Android does on a phone, the device launches the app's launcher activity
// (RALRIVEL.Droid.MainActivity, named by its AndroidManifest.xml). Its OnCreate calls Forms.Init, whose platform
// part is the device's (Forms.Initializer), and LoadApplication, which hands the app to the device's screen
// (FormsAppCompatActivity.ApplicationLoaded). The Android project registers the platform services itself;
// what the Android stand-in shows (started activities, toasts) goes to the screen, and its location is the device's.
using Android.Content;
using Android.Locations;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ConsoleDevice
{
    static class Launch
    {
        /// <summary>Launches MainActivity and returns the app it loaded. With <paramref name="server"/>, the app's
        /// ApplicationBaseURL setting is stored before the app starts.</summary>
        public static Application Run(Device device, string server)
        {
            Application loaded = null;
            Forms.Initializer = (context, bundle) => device.InitPlatform();
            // MainActivity clears the app's secure storage on a fresh install or a new version before LoadApplication,
            // so the setting is stored when the app is handed over (before OnStart), where the app's setter keeps it.
            FormsAppCompatActivity.ApplicationLoaded = app =>
            {
                loaded = app;
                if (server == null) return;
                var storage = DependencyService.Get<Interfaces.ISecureStorage>();
                storage.SetValue("ApplicationBaseURL", server);
                // The Facebook sign-in stand-in's profile address is the stand-in server's (stubs/WicService).
                storage.SetValue("FacebookAccessTokenURL", server + "FacebookProfile?access_token=");
            };
            Context.ActivityStarted = intent => device.Notice("open: " + intent);
            Toast.Shown = text => device.Notice("toast: " + text);
            LocationManager.DeviceLocation = () =>
                device.Location is var (lat, lng) ? new Location(LocationManager.GpsProvider) { Latitude = lat, Longitude = lng } : null;
            device.LocationChanged += () => LocationManager.ReportLocation(LocationManager.DeviceLocation());
            Android.App.ActivityThread.LaunchMainActivity(typeof(RALRIVEL.Droid.MainActivity).Assembly);
            return loaded;
        }
    }
}
