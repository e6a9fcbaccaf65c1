/*
 * Sets up the Android side of a Xamarin.Forms app before and after handing control to the shared
 * MobileApp. OnCreate records screen and locale values in Config.BaseConfiguration and initialises
 * the plugins. It clears secure storage when the stored version or build differs from the
 * installed package, and builds web service strings from the package name and app name through
 * GenerateString. It then starts analytics and loads the app; with push notifications enabled it
 * also checks Play Services and creates the notification channel. Permission results and Google
 * sign-in results are forwarded to their libraries.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Text;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Gms.Common;
using Xamarin.Forms;
using Android.Gms.Auth.Api;
using Android.Content;
using Xamarin.Essentials;
using System.Net;
using NetworkAccess = Xamarin.Essentials.NetworkAccess;
using Android.Graphics;
using Config;
using Flurry.Analytics.Portable;
using Android.Net;
using Core;
using ZXing.Net.Mobile.Forms;
using BralaNia.Extensions;

namespace RALRIVEL.Droid
{
    using Config = global::Config;
    using Interfaces = global::Interfaces;

    /// <summary>
    /// The listed configuration changes are handled in place, so rotation does not recreate the
    /// activity and rerun OnCreate; SingleTop reuses an instance already at the top of the stack.
    /// </summary>
    [Activity(Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true,
        ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation, LaunchMode=global::Android.Content.PM.LaunchMode.SingleTop, NoHistory = false, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static BralaNia.Renderers.NativeLoginGradientContentPageRenderer loginGradientContentRenderer;
        /// <summary>
        /// Assigned in OnCreate, so it refers to the most recently created instance.
        /// </summary>
        public static Activity activity;
        readonly string[] PermissionsLocation =
        {
          Android.Manifest.Permission.AccessCoarseLocation,
          Android.Manifest.Permission.AccessFineLocation
        };
        const int RequestLocationId = 0;

        const string TAG = "MainActivity";
        /// <summary>
        /// Used as the channel id in CreateNotificationChannel.
        /// </summary>
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        internal static readonly int TYPE_NOTIFICATION = 200;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Both layouts are assigned before base.OnCreate, which Forms AppCompat activities
            // need in order to inflate them.
            global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            //Certificate validation
            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };

            Rg.Plugins.Popup.Popup.Init(this);

            Config.BaseConfiguration.Content_Base = "file:///android_asset/Content/";
            // Locale.ToString gives a language_COUNTRY form such as "en_US".
            Config.BaseConfiguration.DevLang = Resources.Configuration.Locale.ToString();

            activity = this;

            //Logo Image height for Login and Create View screens
            if ((this.Resources.DisplayMetrics.HeightPixels) >= 1024)
            {
                // The threshold is tested on raw pixels, but the result is in dp: 1920 px at
                // density 3 gives 640 dp times 0.12, which is 76 after truncation. At 800 px and
                // density 1.5, the result is 533.3 dp times 0.08, or 42.
                Config.BaseConfiguration.LogoImageHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density * 0.12);
            }
            else
            {
                Config.BaseConfiguration.LogoImageHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density * 0.08);
            }

            // Dividing by density converts pixels to dp, and the cast truncates.
            Config.BaseConfiguration.DeviceHeight = (int)(this.Resources.DisplayMetrics.HeightPixels / this.Resources.DisplayMetrics.Density);
            Config.BaseConfiguration.DeviceWidth = (int)(this.Resources.DisplayMetrics.WidthPixels / this.Resources.DisplayMetrics.Density);

            base.OnCreate(savedInstanceState);

            Plugin.Media.CrossMedia.Current.Initialize();
            // Forms.Init must run before LoadApplication further down.
            Forms.Init(this, savedInstanceState);
			Xamarin.FormsMaps.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
			FFImageLoading.Forms.Droid.CachedImageRenderer.Init(true);
            MediaManager.MediaManagerExtensions.Init(MediaManager.CrossMediaManager.Current, this);
            Plugin.GoogleClient.GoogleClientManager.Initialize(this);
            ZXing.Mobile.MobileBarcodeScanner.Initialize(Application);

            PackageManager manager = this.PackageManager;
            // Version name and code come from the installed package and are compared with the
            // stored values below.
            global::Android.Content.PM.PackageInfo info = manager.GetPackageInfo(this.PackageName, 0);
            var config = DependencyService.Get<Interfaces.IConfiguration>();
            // Secure storage is wiped if either stored value is empty, if either differs from the
            // package, or if anything throws. For example, stored "1.2"/"15" against installed
            // build 16 clears it.
            try
            {
                if (!string.IsNullOrEmpty(config.CurrentAppVersion))
                {
                    if (!string.IsNullOrEmpty(config.CurrentAppBuildNumber))
                    {
                        if (!config.CurrentAppVersion.Equals(info.VersionName) || !config.CurrentAppBuildNumber.Equals(info.VersionCode.ToString()))
                        {
                            Xamarin.Essentials.SecureStorage.RemoveAll();
                        }
                    }
                    else
                    {
                        Xamarin.Essentials.SecureStorage.RemoveAll();
                    }
                }
                else
                {
                    Xamarin.Essentials.SecureStorage.RemoveAll();
                }
            }
            catch (Exception)
            {
                Xamarin.Essentials.SecureStorage.RemoveAll();
            }

            // Each launch derives the same strings from the same package name and app name. The
            // key, pass phrase and salt each pass a different ordering of those parts through
            // GenerateString.
            var WebServiceApi = this.PackageName.Replace(".sigma", ".ixnetor");
            WebServiceApi = WebServiceApi.Replace("quavevik", "garvivikwic");
            string token = config.ApplicationName.Replace(" ", String.Empty);
            config.WebServiceAPIKey = GenerateString(WebServiceApi + token);
            Config.BaseConfiguration.WebServiceAPIPassPhrase = GenerateString(token + WebServiceApi);
            Config.BaseConfiguration.WebServiceAPISaltValue = GenerateString(token);
            // These are written only after the comparison above, so the next launch compares
            // against this install.
            config.CurrentAppVersion = info.VersionName;
            config.CurrentAppBuildNumber = info.VersionCode.ToString();
            config.AppVersion = info.VersionName;

            AnalyticsApi.Init(this, config.AnalyticsAndroidAPIKey);
            AnalyticsApi.SetUserId("Garvivik");
            AnalyticsApi.SetAppVersion(config.AppVersion);
			AnalyticsApi.StartSession(this);

            //System scaling settings
            Config.BaseConfiguration.DevHeight = this.Resources.DisplayMetrics.HeightPixels;
            Config.BaseConfiguration.DevWidth = this.Resources.DisplayMetrics.WidthPixels;
            Config.BaseConfiguration.DMDensity = this.Resources.DisplayMetrics.Density;
            Config.BaseConfiguration.DMScaledDensity = this.Resources.DisplayMetrics.ScaledDensity;

            // The factor 4 divided by scaled density leaves the ratio unchanged at scaled density
            // 4 and doubles it at 2.
            Config.BaseConfiguration.ScaleHeight = (float)(Config.BaseConfiguration.DevHeight) / (float)(Config.BaseConfiguration.StdHeightA) * (4 / (Config.BaseConfiguration.DMScaledDensity));
            Config.BaseConfiguration.ScaleWidth = (float)(Config.BaseConfiguration.DevWidth) / (float)(Config.BaseConfiguration.StdWidthA) * (4 / (Config.BaseConfiguration.DMScaledDensity));

            Config.BaseThemeManager.SFSAndroid();

            // LoadApplication comes after all configuration, theme and plugin setup, so MobileApp
            // starts with those values in place.
            LoadApplication(new MobileApp());

            // Replaces the window background with the splash drawable after the app has loaded.
            this.Window.DecorView.Background = Resources.GetDrawable(Resource.Drawable.splash_quavevik_blue);

            if (config.EnablePushNotification)
            {
                if (Intent.Extras != null)
                {
                    foreach (var key in Intent.Extras.KeySet())
                    {
                        // Bundle.GetString returns null for values that are not strings, so those
                        // extras are logged with an empty value.
                        if (key != null)
                        {
                            var value = Intent.Extras.GetString(key);
                            Android.Util.Log.Debug(TAG, "Key: {0} Value: {1}", key, value);
                        }
                    }
                }

                // The result is ignored here; the method may itself finish the activity.
                IsPlayServicesAvailable();
                CreateNotificationChannel();
            }           
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // The result goes to both permission libraries and then to the base class, so a
            // request from either library gets its answer.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);

            if (resultCode != ConnectionResult.Success)
            {
                // A resolvable error returns false but keeps the activity open; any other failure
                // finishes it.
                if (!GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Finish();
                }
                return false;
            }
            else
            {
                return true;
            }

        }


        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Base handling runs first, and any request code other than the sign-in one is left to
            // it.
            base.OnActivityResult(requestCode, resultCode, data);

            // Any result with the Google sign-in request code is treated as a Google sign-in result.
            if (requestCode == GoogleManager.SignInRequestCode)
            {
                var result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);

                GoogleManager.Instance.OnAuthCompleted(result);
            }           
        }

        /// <summary>
        /// While authentication is in progress, or when it is no longer required, any certificate
        /// is accepted. A matching key clears the requirement, so later connections skip the
        /// comparison. A mismatch erases the stored key and rejects the connection. A null
        /// certificate yields a null key, which matches only a null stored key.
        /// </summary>
        private static bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            var publicKey = certificate?.GetPublicKeyString();
            Interfaces.IConfiguration config;
            config = DependencyService.Get<Interfaces.IConfiguration>();
            if (config.PublicKeyAuthenticationInProgress)
                return true;
            if (!config.PublicKeyAuthenticationIsRequired)
                return true;

            if (config.PublicKey == publicKey)
            {
                config.PublicKeyAuthenticationIsRequired = false;
                return true;
            }
            else
            {
                config.PublicKey = null;
                return false;
            }
        }

        private void CreateNotificationChannel()
        {
            // SdkInt below O means API levels under 26.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). There is no need to create a notification
                // channel on older versions of Android.
                return;
            }

            // High importance applies to every notification posted with CHANNEL_ID.
            var channel = new NotificationChannel(CHANNEL_ID, "MD RALRIVEL Notifications", NotificationImportance.High)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }


        /// <summary>
        /// Rotates the text left by one character and changes letter case along the way. Each
        /// character from index k of 1 or more moves to index k minus 1, and is upper-cased when k
        /// is even. The first character is upper-cased and carried to the end. For example, "abcd"
        /// becomes "bCdA". Empty and one-character inputs are returned unchanged.
        /// </summary>
        private static string GenerateString(string input)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(input);
            int builderSize = builder.Length;

            for (int i = 0; i < builderSize; i++)
            {
                int j = i;
                int j1 = j + 1;
                // The last index has no right neighbour, so the final step does nothing and the
                // carried character stays there.
                if (j1 < builderSize)
                {
                    // ch holds the character carried from the previous swap, so the original first
                    // character moves one place right on every step.
                    char ch = j % 2 == 0 ? Char.ToUpper(builder[j]) : builder[j];
                    builder[j] = j1 % 2 == 0 ? Char.ToUpper(builder[j1]) : builder[j1];
                    builder[j1] = ch;
                }
            }
            return builder.ToString();
        }
    }
}
