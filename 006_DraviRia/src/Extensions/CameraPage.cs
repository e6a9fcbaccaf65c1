using ExtendedViews;
using Xamarin.Forms;

namespace DraviRia.Extensions
{
    /// <summary>
    /// Page that reports a taken or selected photo through OnPhotoResult. Success and Cancel raise
    /// the same event and differ only in the arguments passed.
    /// </summary>
    public class CameraPage : BaseGradientContentPage2
    {
        public delegate void PhotoResultEventHandler(PhotoResultEventArgs result);
        public event PhotoResultEventHandler OnPhotoResult;


        /// <summary>
        /// Sets the photo result when an image as been taken or selected.
        /// </summary>
        /// <param name="image">Image.</param>
        /// <param name="width">Optional width.</param>
        /// <param name="height">Optional height.</param>
        public void SetPhotoResult(byte[] image, int width = -1, int height = -1)
        {
            // Copying the delegate first means an unsubscribe between the null check and the call
            // cannot cause a NullReferenceException.
            var handler = OnPhotoResult;
            if (handler != null)
                handler(new PhotoResultEventArgs(image, width, height));
        }

        public CameraPage()
        {
            NavigationPage.SetHasNavigationBar(this, true);
          
        }

        /// <summary>
        /// Call to cancel the operation.
        /// </summary>
        public void Cancel()
        {
            var handler = OnPhotoResult;
            // Sent with parameterless arguments, which is how subscribers tell a cancel from a
            // photo.
            if (handler != null)
                handler(new PhotoResultEventArgs());
        }
    }
}
