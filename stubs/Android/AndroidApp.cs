// Stand-in for Mono.Android's application side (Android.App, Android.Content, Android.Content.PM,
// Android.Content.Res, Android.OS, Android.Net, Android.Util, Android.Locations, Android.Manifest): what
// MainActivity.OnCreate and the platform services call (with Android.Provider and Android.Telephony),
// answering as a phone would (1080x1920 px at
// density 3, the locale of the machine, the package and version of the app's AndroidManifest.xml, a
// connected network). ActivityThread stands in for the part of Android that starts the launcher activity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.App
{
    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    /// <summary>The app's process-wide context.</summary>
    public class Application : Context
    {
        /// <summary>The context of the running app (set when the launcher activity starts).</summary>
        public static Context Context { get; internal set; }
    }

    public class Activity : ContextWrapper
    {
        Application application;
        public Intent Intent { get; set; } = new Intent();
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public Android.Views.LayoutInflater LayoutInflater => new Android.Views.LayoutInflater(this);
        public Android.Graphics.Color TitleColor { get; set; }
        public bool IsFinishing { get; private set; }
        public Application Application => application ?? (application = new Application { PackageInfo = PackageInfo });

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        /// <summary>
        /// Finish here only sets IsFinishing; on Android the activity then also ends and goes
        /// through onPause, onStop and onDestroy.
        /// </summary>
        public virtual void Finish() { IsFinishing = true; }
        /// <summary>Finishes this activity and those below it in the task: the app closes.</summary>
        public void FinishAffinity() => Finish();

        /// <summary>No other app on the stand-in phone answers: the activity gets a cancelled result.</summary>
        public virtual void StartActivityForResult(Intent intent, int requestCode) =>
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => OnActivityResult(requestCode, Result.Canceled, null));

        /// <summary>What Android does to create the activity (Activity.performCreate).</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            Application.Context = Application;
            OnCreate(savedInstanceState);
        }

        /// <summary>What Android does when an activity started for a result returns (dispatchActivityResult).</summary>
        public void DispatchActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);
    }

    /// <summary>
    /// The part of Android that starts an installed app: it reads the app's AndroidManifest.xml (embedded in
    /// the app's assembly under that name), creates the activity whose intent filter has the LAUNCHER
    /// category, gives it the launching intent and calls its OnCreate.
    /// </summary>
    public static class ActivityThread
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        public static Activity LaunchMainActivity(Assembly app, Intent intent = null, Bundle savedInstanceState = null)
        {
            var manifest = PackageInfo.ReadManifest(app);
            var launcher = manifest.Descendants("activity").First(a => a.Descendants("category")
                .Any(c => (string)c.Attribute(A + "name") == "android.intent.category.LAUNCHER"));
            var name = (string)launcher.Attribute(A + "name");
            var type = app.GetType(name.StartsWith(".") ? (string)manifest.Attribute("package") + name : name, true);
            var activity = (Activity)System.Activator.CreateInstance(type);
            activity.PackageInfo = PackageInfo.FromManifest(manifest);
            activity.Intent = intent ?? new Intent(Intent.ActionMain);
            activity.PerformCreate(savedInstanceState);
            return activity;
        }
    }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // A channel whose id already exists is left as it was in this stub, while Android
            // updates the stored channel's name and description from the new one.
            if (!channels.ContainsKey(channel.Id)) channels[channel.Id] = channel;
        }
        public NotificationChannel GetNotificationChannel(string id) => channels.TryGetValue(id, out var c) ? c : null;
        /// <summary>
        /// Always true in this stub; Android reports whether the user has turned the app's
        /// notifications off.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
    }
}

namespace Android.Content
{
    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearWhenTaskReset = 0x80000 }

    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string TelephonyService = "phone";

        readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        internal PackageInfo PackageInfo { get; set; } = new PackageInfo();

        /// <summary>What the app asks the phone to start (a dialer, a browser, a viewer): the device shows them.</summary>
        public static Action<Intent> ActivityStarted { get; set; }

        public string PackageName => PackageInfo.PackageName;
        public PackageManager PackageManager => new PackageManager(PackageInfo);
        public Resources Resources { get; } = new Resources();
        public Resources.Theme Theme => new Resources.Theme();

        public virtual void StartActivity(Intent intent)
        {
            if (ActivityStarted == null) throw new ActivityNotFoundException("No Activity found to handle " + intent);
            ActivityStarted(intent);
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            if (!services.TryGetValue(name, out var service))
            {
                switch (name)
                {
                    case ConnectivityService: service = new Android.Net.ConnectivityManager(); break;
                    case NotificationService: service = new Android.App.NotificationManager(); break;
                    case InputMethodService: service = new Android.Views.InputMethods.InputMethodManager(); break;
                    case LocationService: service = new Android.Locations.LocationManager(); break;
                    case TelephonyService: service = new Android.Telephony.TelephonyManager(); break;
                }
                services[name] = service;
            }
            return service;
        }
    }

    public class ContextWrapper : Context { }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        /// <summary>The extras the intent carries (null when it has none, as on Android).</summary>
        public Bundle Extras { get; set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public override string ToString() => "Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + (Type != null ? " typ=" + Type : "") + " }";
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; } = "";
        public string VersionName { get; set; } = "1.0";
        public int VersionCode { get; set; } = 1;

        internal static XElement ReadManifest(Assembly app)
        {
            using (var stream = app.GetManifestResourceStream("AndroidManifest.xml")
                ?? throw new FileNotFoundException("AndroidManifest.xml is not embedded in " + app.GetName().Name))
                return XElement.Load(stream);
        }

        internal static PackageInfo FromManifest(XElement manifest)
        {
            XNamespace a = "http://schemas.android.com/apk/res/android";
            return new PackageInfo
            {
                PackageName = (string)manifest.Attribute("package"),
                VersionName = (string)manifest.Attribute(a + "versionName") ?? "1.0",
                VersionCode = (int?)manifest.Attribute(a + "versionCode") ?? 1,
            };
        }
    }

    public class PackageManager : Java.Lang.Object
    {
        readonly PackageInfo installed;
        internal PackageManager(PackageInfo installed) { this.installed = installed; }

        public const string FeatureCamera = "android.hardware.camera";
        public const string FeatureCameraFront = "android.hardware.camera.front";
        public const string FeatureCameraFlash = "android.hardware.camera.flash";

        /// <summary>The stand-in phone has a rear and a front camera and a flash.</summary>
        public bool HasSystemFeature(string name) =>
            name == FeatureCamera || name == FeatureCameraFront || name == FeatureCameraFlash;

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            // Only the app's own package is found here: any other name throws
            // NameNotFoundException, while Android returns the info of whatever package is
            // installed under that name; the flags are ignored.
            if (packageName != installed.PackageName) throw new NameNotFoundException(packageName);
            return installed;
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = Java.Util.Locale.Default;
    }

    public class TypedArray : Java.Lang.Object
    {
        public void Recycle() { }
    }

    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// GetDrawable loads nothing in this stub: it returns an empty Drawable that only records
        /// the id, where Android throws Resources.NotFoundException for an id it does not know.
        /// </summary>
        [Obsolete("deprecated")]
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => new Android.Graphics.Drawables.Drawable { ResourceId = id };

        public class Theme : Java.Lang.Object
        {
            /// <summary>
            /// The requested attributes are ignored and the array holds no values, unlike Android,
            /// which looks each one up in the theme.
            /// </summary>
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray();
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 10.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        /// <summary>Null when the key is missing or its value is not a string.</summary>
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
        public ICollection<string> KeySet() => values.Keys;
    }

    /// <summary>The phone's shared storage: the user's home folder of the machine.</summary>
    public static class Environment
    {
        public const string DirectoryDownloads = "Download";
        public static Java.IO.File ExternalStorageDirectory =>
            new Java.IO.File(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
            new Java.IO.File(System.IO.Path.Combine(ExternalStorageDirectory.Path, type));
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.Path);
        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;
        /// <summary>The decoded path: for "file:///a/b.mp3" it is "/a/b.mp3".</summary>
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? System.Uri.UnescapeDataString(u.AbsolutePath) : text;
        public override string ToString() => text;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9 }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected { get; set; } = true;
        public ConnectivityType Type { get; set; } = ConnectivityType.Wifi;
        public ConnectivityType Subtype { get; set; } = ConnectivityType.Wifi;
    }

    /// <summary>The phone's network: connected over Wi-Fi unless the device says otherwise.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>The device's network (null: none).</summary>
        public static Func<NetworkInfo> Network { get; set; } = () => new NetworkInfo();
        public NetworkInfo ActiveNetworkInfo => Network();
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Telephony
{
    public class TelephonyManager : Java.Lang.Object
    {
        /// <summary>The carrier's name, as the Android emulator reports it.</summary>
        public string NetworkOperatorName => "Android";
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3f;
        public float ScaledDensity { get; set; } = 3f;
        public int DensityDpi { get; set; } = 480;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class Log
    {
        public static int Debug(string tag, string format, params object[] args)
        {
            // Writes the line to standard error and returns 0, where Android writes to logcat and
            // returns the number of bytes written.
            Console.Error.WriteLine("D/" + tag + ": " + string.Format(format, args));
            return 0;
        }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface ILocationListener : Android.Runtime.IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }

    /// <summary>The phone's location: the position the device's user gives.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        /// <summary>The device's position (null until it has one).</summary>
        public static Func<Location> DeviceLocation { get; set; } = () => null;
        /// <summary>Raised by the device when its position changes: every listener hears it.</summary>
        public static void ReportLocation(Location location)
        {
            ILocationListener[] all;
            lock (listeners) all = listeners.ToArray();
            foreach (var l in all) l.OnLocationChanged(location);
        }

        static readonly List<ILocationListener> listeners = new List<ILocationListener>();

        /// <summary>
        /// Every provider counts as enabled here, and GetProviders ignores enabledOnly; Android
        /// reports what the user has switched on.
        /// </summary>
        public bool IsProviderEnabled(string provider) => true;
        public IList<string> GetProviders(bool enabledOnly) => new List<string> { GpsProvider, NetworkProvider };
        /// <summary>
        /// The provider is ignored and each one gives the device's single position, where Android
        /// keeps a last fix per provider.
        /// </summary>
        public Location GetLastKnownLocation(string provider) => DeviceLocation();

        /// <summary>
        /// Unlike Android, this stub ignores the provider, minTime and minDistance, throws no
        /// SecurityException when location permission is missing, and posts the current position to
        /// the new listener at once when there is one.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            lock (listeners) if (!listeners.Contains(listener)) listeners.Add(listener);
            var now = DeviceLocation();
            if (now != null) Xamarin.Forms.Device.BeginInvokeOnMainThread(() => listener.OnLocationChanged(now));
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            lock (listeners) listeners.Remove(listener);
        }
    }
}
