// Stand-in device: the single place where the device starts the app (what LoadApplication(new MobileApp())
// does on the phone) and registers the platform services that the app's Android project registers on a phone.
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace ConsoleDevice
{
    static class Launch
    {
        /// <summary>The app the phone runs. (When the Android stand-in runs, this becomes: launch RALRIVEL.Droid.MainActivity,
        /// whose OnCreate does the set-up below and LoadApplication; SetUpDevice's registrations then come from its project.)</summary>
        public static Application CreateApp()
        {
            // The Android-free part of MainActivity.OnCreate before LoadApplication: the package's version
            // (AndroidManifest versionName 1.0, versionCode 1), the phone's metrics (1080x1920 px at 3x) and font sizes.
            var config = DependencyService.Get<Interfaces.IConfiguration>();
            config.CurrentAppVersion = config.AppVersion = "1.0";
            config.CurrentAppBuildNumber = "1";
            Config.BaseConfiguration.DevHeight = 1920;
            Config.BaseConfiguration.DevWidth = 1080;
            Config.BaseConfiguration.DMDensity = Config.BaseConfiguration.DMScaledDensity = 3;
            Config.BaseConfiguration.DeviceHeight = 640;
            Config.BaseConfiguration.DeviceWidth = 360;
            Config.BaseConfiguration.LogoImageHeight = (int)(640 * 0.12);
            Config.BaseConfiguration.ScaleHeight = 1920f / Config.BaseConfiguration.StdHeightA * (4 / 3f);
            Config.BaseConfiguration.ScaleWidth = 1080f / Config.BaseConfiguration.StdWidthA * (4 / 3f);
            Config.BaseThemeManager.SFSAndroid();
            return new RALRIVEL.MobileApp();
        }

        /// <summary>Platform services the app gets from DependencyService on a phone.</summary>
        public static void SetUpDevice(Device device)
        {
            AppPlatform.Device = device;
            DependencyService.Register<IMyLocation, DeviceLocation>();
            DependencyService.Register<Interfaces.IBiometricAuthService, DeviceBiometrics>();
            DependencyService.Register<Interfaces.IHelper, DeviceHelper>();
            DependencyService.Register<IAppHelper, DeviceAppHelper>();
        }
    }
}
