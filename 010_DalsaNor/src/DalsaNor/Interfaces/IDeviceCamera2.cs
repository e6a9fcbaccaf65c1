/*
 * Photo capture contract that reports each result through the OnCaptureImage event, not through a
 * return value.
 */
using System;
using Xamarin.Forms;

namespace DalsaNor.Interfaces
{
    public interface IDeviceCamera2
    {
        event EventHandler<IDevicePhotoCaptureEventArgs> OnCaptureImage;
    }

    /// <summary>
    /// Says whether a photo was taken and carries a message string and the captured Xamarin.Forms
    /// Image.
    /// </summary>
    public interface IDevicePhotoCaptureEventArgs
    {
        bool isPhotoTaken { get; set; }
        string message { get; set; }
        Image CapturedImage { get; set; }
    }
}
