/*
 * Builds a lesson-slide text row from a stack of an image, a label and a thin line, and shows or
 * hides each part from the cell's bindable properties. Update maps the property values onto the
 * views; it runs on every property change once the views exist, and again when the binding context
 * changes. On a new binding context the row also starts hidden and fades in after a delay that
 * grows with its Index, so a list of rows appears one by one.
 */
using System;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of a lesson slide's text list: a paragraph (default or large), a bullet item, a line,
    /// a link or an image. Unless StopAnimation is set, rows fade in one after another,
    /// AnimationDuration seconds apart.
    /// </summary>
    public class NutritionEducationListViewCell : ViewCell
    {
        /// <summary>
        /// Shared by all rows: true shows them at once, without the fade.
        /// </summary>
        public static bool StopAnimation;

        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(NutritionEducationListViewCell), "");
        public static readonly BindableProperty TextTypeIDProperty = BindableProperty.Create("TextTypeID", typeof(string), typeof(NutritionEducationListViewCell), "");
        public static readonly BindableProperty IsBulletProperty = BindableProperty.Create("IsBullet", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty IsLineProperty = BindableProperty.Create("IsLine", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty IsParagraphDefaultProperty = BindableProperty.Create("IsParagraphDefault", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty IsParagraphLargeProperty = BindableProperty.Create("IsParagraphLarge", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty IndexProperty = BindableProperty.Create("Index", typeof(int), typeof(NutritionEducationListViewCell), 0);
        public static readonly BindableProperty IsLinkProperty = BindableProperty.Create("IsLink", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty LinkProperty = BindableProperty.Create("Link", typeof(string), typeof(NutritionEducationListViewCell), null);
        public static readonly BindableProperty IsTopSpacingRequiredProperty = BindableProperty.Create("IsTopSpacingRequired", typeof(bool), typeof(NutritionEducationListViewCell), false);
        public static readonly BindableProperty IsBottomSpacingRequiredProperty = BindableProperty.Create("IsBottomSpacingRequired", typeof(bool), typeof(NutritionEducationListViewCell), false);
        /// <summary>
        /// Kept as text and parsed in OnBindingContextChanged; an empty, unparseable, zero or
        /// negative value turns the fade off for the row.
        /// </summary>
        public static readonly BindableProperty AnimationDurationProperty = BindableProperty.Create("AnimationDuration", typeof(string), typeof(NutritionEducationListViewCell), "");
        public static readonly BindableProperty ListImageSourceProperty = BindableProperty.Create("ListImageSource", typeof(ImageSource), typeof(NutritionEducationListViewCell), null);

        private readonly Label _text;
        private readonly BoxView _line;
        private readonly Image _image;
        private readonly StackLayout _layout;

        public NutritionEducationListViewCell()
        {
            _text = new Label();
            _line = new BoxView { HeightRequest = 1, Color = Color.Gray, IsVisible = false };
            _image = new Image { IsVisible = false, Aspect = Aspect.AspectFit };
            // Children run top to bottom, with the image above the text and the line below it. The
            // line is one unit high and stays hidden until IsLine is set.
            _layout = new StackLayout { Padding = new Thickness(10, 0), Spacing = 0, Children = { _image, _text, _line } };
            View = _layout;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Update runs before the fade is set up, so the row already has its final content when
            // it starts to appear.
            Update();
            if (!StopAnimation && double.TryParse((string)GetValue(AnimationDurationProperty), out double seconds) && seconds > 0)
            {
                _layout.Opacity = 0;
                // The delay is AnimationDuration times Index. With "0.5" and Index 3 the fade
                // starts after 1.5 seconds and then takes 250 ms, and Index 0 fades in at once.
                // Returning false makes the timer fire only once.
                Device.StartTimer(TimeSpan.FromSeconds(seconds * (int)GetValue(IndexProperty)), () =>
                {
                    _layout.FadeTo(1, 250);
                    return false;
                });
            }
            else
            {
                // Needed when the cell is bound again, because an earlier binding may have left
                // the layout at opacity 0.
                _layout.Opacity = 1;
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Property changes can arrive while base setup runs, before the constructor has
            // created the views. Update would then touch null fields, so it waits until _layout
            // exists.
            if (_layout != null)
            {
                Update();
            }
        }

        /// <summary>
        /// Shows the row as its flags say.
        /// </summary>
        private void Update()
        {
            var text = (string)GetValue(TextProperty) ?? "";
            bool isLine = (bool)GetValue(IsLineProperty);
            // A row counts as a link when IsLink is set or when it carries a non-empty Link, and
            // it is then underlined.
            bool isLink = (bool)GetValue(IsLinkProperty) || !string.IsNullOrEmpty((string)GetValue(LinkProperty));
            var image = (ImageSource)GetValue(ListImageSourceProperty);

            _text.Text = (bool)GetValue(IsBulletProperty) ? "\u2022 " + text : text;
            // Visibility follows the raw text, so a bullet row with empty text is hidden rather
            // than showing a lone bullet.
            _text.IsVisible = !string.IsNullOrEmpty(text);
            _text.FontSize = Device.GetNamedSize((bool)GetValue(IsParagraphLargeProperty) ? NamedSize.Large : NamedSize.Default, typeof(Label));
            _text.TextDecorations = isLink ? TextDecorations.Underline : TextDecorations.None;
            _line.IsVisible = isLine;
            _image.Source = image;
            _image.IsVisible = image != null;
            // Top and bottom spacing are each 10 when required and 0 otherwise; the horizontal
            // padding stays on the layout.
            _layout.Margin = new Thickness(0, (bool)GetValue(IsTopSpacingRequiredProperty) ? 10 : 0, 0, (bool)GetValue(IsBottomSpacingRequiredProperty) ? 10 : 0);
        }
    }
}
