// Stand-in device: the single place where the device starts the app (what LoadApplication(new MobileApp())
// does on the phone) and registers what the phone's platform project would (its location service).
using System;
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
            DeviceLocation.Device = device;
            DependencyService.Register<IMyLocation, DeviceLocation>();
        }
    }

    /// <summary>The phone's location service: reports the position the user gives with "location LAT LNG".</summary>
    public class DeviceLocation : IMyLocation
    {
        internal static Device Device;
        bool asked;

        public DeviceLocation() => Device.LocationChanged += () => { if (asked) Report(); };

        public event EventHandler<ILocationEventArgs> locationObtained;

        public void ObtainMyLocation()
        {
            asked = true;
            if (Device.Location != null) Xamarin.Forms.Device.BeginInvokeOnMainThread(Report);
        }

        void Report()
        {
            var (lat, lng) = Device.Location.Value;
            locationObtained?.Invoke(this, new Fix { lat = lat, lng = lng });
        }

        class Fix : ILocationEventArgs
        {
            public double lat { get; set; }
            public double lng { get; set; }
        }
    }
}
