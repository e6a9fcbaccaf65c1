using System;
using Android.Content.PM;
using BralaNia.Extensions;
using DalsaNor.Interfaces;
using Xamarin.Forms;

[assembly: Dependency(typeof(NativeDeviceCamera))]
namespace BralaNia.Extensions
{
    /// <summary>
    /// Reads the phone's camera capabilities from the package manager and reports them through
    /// cameraSettingsObtained.
    /// </summary>
    public class NativeDeviceCamera : IDeviceCamera
    {
        public event EventHandler<IDeviceCameraEventArgs> cameraSettingsObtained;

        public void ObtainCameraSettings()
        {
            var packageManager = Xamarin.Forms.Forms.Context.PackageManager;
            var settings = new NativeDeviceCameraEventArgs
            {
                isRearCameraAvailable = packageManager.HasSystemFeature(PackageManager.FeatureCamera),
                isFrontCameraAvailable = packageManager.HasSystemFeature(PackageManager.FeatureCameraFront),
                isFlashAvailable = packageManager.HasSystemFeature(PackageManager.FeatureCameraFlash)
            };

            // Any camera, rear or front, is enough to scan and take photos.
            settings.isCameraAvailable = settings.isRearCameraAvailable || settings.isFrontCameraAvailable;
            cameraSettingsObtained?.Invoke(this, settings);
        }
    }

    /// <summary>
    /// The camera capabilities found by NativeDeviceCamera.
    /// </summary>
    public class NativeDeviceCameraEventArgs : EventArgs, IDeviceCameraEventArgs
    {
        public bool isFlashAvailable { get; set; }
        public bool isFrontCameraAvailable { get; set; }
        public bool isCameraAvailable { get; set; }
        public bool isRearCameraAvailable { get; set; }
    }
}
