using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Picker with an image (a drop-down arrow) that the platform renderer draws at its right
    /// side.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);

        /// <summary>
        /// Name of the image; empty for none.
        /// </summary>
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
