namespace RALRIVEL
{
    /// <summary>
    /// Resource video source.
    /// </summary>
    [Xamarin.Forms.Internals.Preserve(AllMembers = true)]
    public class ResourceVideoSource : VideoSource
    {
        /// <summary>
        /// The path bindable property.
        /// </summary>
        public static readonly Xamarin.Forms.BindableProperty PathProperty =
            Xamarin.Forms.BindableProperty.Create(nameof(Path), typeof(string), typeof(ResourceVideoSource), default(string));

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path
        {
            // Path is backed by a bindable property so XAML and bindings can set it. When it is
            // unset, it returns null, the declared default.
            get { return ((string)GetValue(PathProperty)); }
            set { SetValue(PathProperty, value); }
        }
    }
}
