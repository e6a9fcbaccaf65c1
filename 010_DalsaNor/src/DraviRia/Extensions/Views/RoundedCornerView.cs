/*
 * Grid subclass that carries a corner radius, a border colour, a border width and a fill colour as
 * bindable properties. They start at zero or transparent, so a new view has square corners and no
 * visible border until they are set. In this code only BackGroundColor takes effect, by copying
 * itself into the inherited BackgroundColor.
 */
using Xamarin.Forms;

namespace DraviRia.Extensions.Views
{
    /// <summary>
    /// Grid drawn as a rounded box: the platform renderer clips it to RoundedCornerRadius and
    /// strokes a BorderWidth border in BorderColor. BackGroundColor fills the box.
    /// </summary>
    public class RoundedCornerView : Grid
    {
        public static readonly BindableProperty RoundedCornerRadiusProperty =
            BindableProperty.Create(nameof(RoundedCornerRadius), typeof(double), typeof(RoundedCornerView), 0d);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(RoundedCornerView), Color.Transparent);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(double), typeof(RoundedCornerView), 0d);

        /// <summary>
        /// The callback runs only when the value changes, so the Transparent default is never
        /// copied and BackgroundColor keeps the Grid's own default until BackGroundColor is first
        /// set.
        /// </summary>
        public static readonly BindableProperty BackGroundColorProperty =
            BindableProperty.Create(nameof(BackGroundColor), typeof(Color), typeof(RoundedCornerView), Color.Transparent,
                propertyChanged: (bindable, oldValue, newValue) => ((RoundedCornerView)bindable).BackgroundColor = (Color)newValue);

        public double RoundedCornerRadius
        {
            get { return (double)GetValue(RoundedCornerRadiusProperty); }
            set { SetValue(RoundedCornerRadiusProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public double BorderWidth
        {
            get { return (double)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        public Color BackGroundColor
        {
            get { return (Color)GetValue(BackGroundColorProperty); }
            set { SetValue(BackGroundColorProperty, value); }
        }

        /// <summary>
        /// Zeroing the padding and both spacings makes children sit flush against the box edges and
        /// against each other.
        /// </summary>
        public RoundedCornerView()
        {
            Padding = 0;
            RowSpacing = 0;
            ColumnSpacing = 0;
        }
    }
}
