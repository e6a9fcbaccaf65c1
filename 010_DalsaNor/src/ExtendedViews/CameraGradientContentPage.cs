using System;
using System.Windows.Input;
using Enums;

namespace ExtendedViews
{
    /// <summary>
    /// Gradient page with a camera preview drawn by the platform renderer. The page raises the
    /// On* delegates for the renderer (take a photo, show or hide the preview, switch cameras,
    /// start or stop the session); the renderer gives the photo to PhoneTakenCommand. Invoking a
    /// delegate throws when no renderer has attached to it.
    /// </summary>
    public class CameraGradientContentPage : BaseGradientContentPage
    {
        /// <summary>
        /// Executed by the renderer with the taken photo's bytes.
        /// </summary>
        public ICommand PhoneTakenCommand { get; set; }

        /// <summary>
        /// Raised by the renderer when it has captured an image.
        /// </summary>
        public EventHandler OnCaptureImage;

        public EventHandler OnPhotoCapture;
        public EventHandler<bool> OnToggleCameraVisibility;
        public EventHandler<bool> OnToggleCameraVisibility2;
        public EventHandler<PhoneCameraType> OnToggleFrontBackCamera;
        public EventHandler<bool> OnToggleCameraSessionOnOff;

        public CameraGradientContentPage() : base()
        {
        }
    }
}
