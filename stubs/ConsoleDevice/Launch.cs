// Stand-in device: the single place where the device starts the app (what LoadApplication(new MobileApp())
// does on the phone) and registers the platform services that the app's Android project registers on a phone.
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace ConsoleDevice
{
    static class Launch
    {
        /// <summary>The app the phone runs. (When the Android stand-in runs, this becomes: launch RALRIVEL.Droid.MainActivity.)</summary>
        public static Application CreateApp() => new RALRIVEL.MobileApp();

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
