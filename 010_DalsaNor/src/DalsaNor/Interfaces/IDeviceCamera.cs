/*
 * Asynchronous camera query: calling ObtainCameraSettings asks for the settings, and the answer
 * arrives only through the cameraSettingsObtained event.
 */
using Xamarin.Forms;
using ExtendedViews;
using System;
using Enums;

namespace DalsaNor.Interfaces
{
    /// <summary>
    /// Subscribe to cameraSettingsObtained before calling ObtainCameraSettings, because the method
    /// returns nothing and the flags come only through the event.
    /// </summary>
    public interface IDeviceCamera
    {
        void ObtainCameraSettings();
        event EventHandler<IDeviceCameraEventArgs> cameraSettingsObtained;
    }

    /// <summary>
    /// Each flag says whether one camera feature is available: the flash, the front camera, the
    /// rear camera, or any camera at all.
    /// </summary>
    public interface IDeviceCameraEventArgs
    {
        bool isFlashAvailable { get; set; }
        bool isFrontCameraAvailable { get; set; }
        bool isCameraAvailable { get; set; }
        bool isRearCameraAvailable { get; set; }
    }
}
