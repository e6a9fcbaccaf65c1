using System;
using Android.Content;
using Android.Locations;
using Android.OS;
using DalsaNor.Interfaces;

namespace BralaNia
{
    /// <summary>
    /// Android location service: ObtainMyLocation asks the location manager for GPS updates, and each
    /// position it reports raises locationObtained. The platform project's GetMyLocation stops the
    /// updates when it is collected.
    /// </summary>
    public class NativeGetMyLocation : Java.Lang.Object, ILocationListener
    {
        protected LocationManager lm;

        public event EventHandler<ILocationEventArgs> locationObtained;

        public NativeGetMyLocation()
        {
            lm = (LocationManager)Android.App.Application.Context?.GetSystemService(Context.LocationService);
        }

        public void ObtainMyLocation()
        {
            if (lm == null)
            {
                lm = (LocationManager)Android.App.Application.Context.GetSystemService(Context.LocationService);
            }
            lm.RequestLocationUpdates(LocationManager.GpsProvider, 2000, 1, this);
        }

        public void OnLocationChanged(Location location)
        {
            locationObtained?.Invoke(this, new LocationEventArgs { lat = location.Latitude, lng = location.Longitude });
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }
    }

    /// <summary>
    /// Latitude and longitude in degrees of one location update.
    /// </summary>
    public class LocationEventArgs : EventArgs, ILocationEventArgs
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
