/*
 * Wraps Xamarin.Essentials permission checks so that each method returns a PermissionStatus,
 * asking the user only when the status isn't already Granted. Location on iOS and push
 * notifications work differently: they start a request and then poll until the status settles.
 * Notifications go through a platform IHelper from the DependencyService rather than through
 * Essentials.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;
using Interfaces;
using Xamarin.Forms;


namespace DraviRia.Extensions
{
    public static class PermissionsManager
	{		
		public static async Task<Xamarin.Essentials.PermissionStatus> RequestLocationPermissions()
		{
		    if (DeviceInfo.Platform == DevicePlatform.iOS)
		    { 
		        // The request task isn't awaited. Instead the status is polled every 50 ms and
		        // returned as soon as it leaves Unknown.
		        Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                PermissionStatus currentStatus;
                while ((currentStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>()) == PermissionStatus.Unknown)
                {
                    await Task.Delay(50);
                }
                return currentStatus;
            }

            // On other platforms the request is made only when the status isn't already Granted.
            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

            if(status == PermissionStatus.Granted) return status;

            status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            return status;
		}

        public static async Task<Xamarin.Essentials.PermissionStatus> RequestPhotoLibraryPermissions()
		{
            // iOS asks for photo library access, other platforms for storage read access.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var photosStatus = await Permissions.CheckStatusAsync<Permissions.Photos>();

                if(photosStatus == PermissionStatus.Granted) return photosStatus;

                photosStatus = await Permissions.RequestAsync<Permissions.Photos>();

                return photosStatus;
            }

            var storageStatus = await Permissions.CheckStatusAsync<Permissions.StorageRead>();

            if(storageStatus == PermissionStatus.Granted) return storageStatus;

            storageStatus = await Permissions.RequestAsync<Permissions.StorageRead>();

            return storageStatus;

		}

		public static async Task<Xamarin.Essentials.PermissionStatus> RequestCameraPermission()
		{
            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

            if (status == PermissionStatus.Granted) return status;

		    status = await Permissions.RequestAsync<Permissions.Camera>();

		    return status;
        }

        public static async Task<Xamarin.Essentials.PermissionStatus> RequestNotificationPermissions()
        {
            var helper = DependencyService.Get<IHelper>();

            if (helper.IsPushNotificationPermissionGranted) return PermissionStatus.Granted;
            helper.RequestPushNotificationPermission();
            // Polls once a second until the helper reports the authorization state as known. The
            // loop has no timeout.
            while (await helper.CheckNotificationsAuthorizationStatus() == false)
            {
                await Task.Delay(1000);
            }
            if (helper.IsPushNotificationPermissionGranted) return PermissionStatus.Granted;
            // A refusal is reported as Unknown, never as Denied.
            return PermissionStatus.Unknown;
        }

        public static async Task<Xamarin.Essentials.PermissionStatus> RequestCalendarPermissions()
        {
            // Only read access to the calendar is checked and requested.
            var status = await Permissions.CheckStatusAsync<Permissions.CalendarRead>();

            if (status == PermissionStatus.Granted) return status;

		    status = await Permissions.RequestAsync<Permissions.CalendarRead>();

		    return status;
        }
	}
}
