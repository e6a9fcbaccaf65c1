/*
 * Reports Android network reachability as a NetworkStatusType through the Xamarin.Forms dependency
 * service. All three public methods return the result of the same single check of the active
 * network, so remote-host, internet and local-Wi-Fi queries give the same answer.
 */
using Android.Net;
using Enums;
using BralaNia.Extensions;
using Xamarin.Forms;

[assembly: Dependency(typeof(NativeReachability))]
namespace BralaNia.Extensions
{
    //Class to get internet connectivity status in android
    public class NativeReachability : Interfaces.IReachable
    {
        private ConnectivityManager connectivityManager;
        public NetworkStatusType RemoteHostStatus()
        {
            return InternetConnectionStatus();
        }

        public NetworkStatusType InternetConnectionStatus()
        {
            var context = Xamarin.Forms.Forms.Context;
            connectivityManager = (ConnectivityManager)context.GetSystemService(Android.Content.Context.ConnectivityService);
            var networkInfo = connectivityManager.ActiveNetworkInfo;
            // A missing active network or one that is not connected gives NOTREACHABLE. A
            // connected network is classed only by whether it is Mobile, so any other connected
            // type reports as Wi-Fi.
            if (networkInfo != null && networkInfo.IsConnected)
            {
                if (networkInfo.Type == ConnectivityType.Mobile)
                {
                    return NetworkStatusType.REACHABLEVIACARRIERDATANETWORK;
                }
                else
                {
                    return NetworkStatusType.REACHABLEVIAWIFINETWORK;
                }
            }

            return NetworkStatusType.NOTREACHABLE;
        }

        public NetworkStatusType LocalWifiConnectionStatus()
        {
            return InternetConnectionStatus();
        }
    }
}
