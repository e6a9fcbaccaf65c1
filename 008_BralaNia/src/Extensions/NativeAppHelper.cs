using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using Enums;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(BralaNia.Extensions.NativeAppHelper))]
namespace BralaNia.Extensions
{
    /// <summary>
    /// Android helpers: runtime permissions through PermissionsManager, JPEG re-encoding through
    /// BitmapFactory, and closing the app's activities.
    /// </summary>
    public class NativeAppHelper : IAppHelper
    {
        /// <summary>
        /// Storage and photos both need storage read access on Android, which
        /// RequestPhotoLibraryPermissions asks for.
        /// </summary>
        public async Task<bool> CheckPermission(PermissionType permissionType)
        {
            PermissionStatus status;
            // Every type other than camera, location and notifications, such as storage and
            // photos, falls to the photo-library request.
            if (permissionType.Equals(PermissionType.CAMERA))
            {
                status = await PermissionsManager.RequestCameraPermission();
            }
            else if (permissionType.Equals(PermissionType.LOCATION))
            {
                status = await PermissionsManager.RequestLocationPermissions();
            }
            else if (permissionType.Equals(PermissionType.NOTIFICATIONS))
            {
                status = await PermissionsManager.RequestNotificationPermissions();
            }
            else
            {
                status = await PermissionsManager.RequestPhotoLibraryPermissions();
            }
            // Any status other than Granted gives false.
            return status == PermissionStatus.Granted;
        }

        public Task<Stream> ConvertToJpegAsync(double quality, Stream imageStream)
        {
            // Decoding and compressing run on a thread-pool thread, not the calling one.
            return Task.Run<Stream>(() =>
            {
                Bitmap bitmap = BitmapFactory.DecodeStream(imageStream);
                var jpegStream = new MemoryStream();
                // Quality is a fraction mapped to 0 to 100 and truncated: 0.8 gives 80, 0.555
                // gives 55.
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, (int)(quality * 100), jpegStream);
                // The stream is rewound so the caller reads the JPEG from its first byte. The
                // caller owns the returned stream.
                jpegStream.Position = 0;
                return jpegStream;
            });
        }

        public void CloseApp()
        {
            // Forms.Context must be an Activity here; FinishAffinity closes it and the activities
            // below it in the same task.
            var activity = (Android.App.Activity)Forms.Context;
            activity.FinishAffinity();
        }
    }
}
