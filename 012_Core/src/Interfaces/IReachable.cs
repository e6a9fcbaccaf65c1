/*
 * Contract reporting remote host, internet and local Wi-Fi reachability, each as a
 * NetworkStatusType.
 */
using Enums;


namespace Interfaces
{
    public interface IReachable
    {
        NetworkStatusType RemoteHostStatus();
        NetworkStatusType InternetConnectionStatus();
        NetworkStatusType LocalWifiConnectionStatus();
    }
}
