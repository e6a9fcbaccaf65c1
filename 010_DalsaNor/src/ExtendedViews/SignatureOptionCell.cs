/*
 * Builds a signer-choice row from an image, a label and a check box in a horizontal stack. Each
 * view is bound to the cell's own properties, which a template binds to the row's item.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of the signer choices: the option's image, its text, and a check mark while it is
    /// selected.
    /// </summary>
    public class SignatureOptionCell : ViewCell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SignatureOptionCell), "");
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected), typeof(bool), typeof(SignatureOptionCell), false);
        public static readonly BindableProperty ImageSourceResourceProperty = BindableProperty.Create(nameof(ImageSourceResource), typeof(string), typeof(SignatureOptionCell), "");

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public bool IsSelected { get => (bool)GetValue(IsSelectedProperty); set => SetValue(IsSelectedProperty, value); }
        public string ImageSourceResource { get => (string)GetValue(ImageSourceResourceProperty); set => SetValue(ImageSourceResourceProperty, value); }

        public SignatureOptionCell()
        {
            // The image stays visible on every row, and its fixed 30 by 30 size keeps the text
            // lined up.
            var image = new Image { WidthRequest = 30, HeightRequest = 30, VerticalOptions = LayoutOptions.Center };
            image.SetBinding(Image.SourceProperty, new Binding(nameof(ImageSourceResource), source: this));

            // FillAndExpand gives the text the width between the image and the check box, so the
            // box sits at the right edge.
            var text = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            text.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));

            // Disabled so that tapping cannot change it; it only mirrors IsSelected, which stays
            // false until it is set.
            var check = new CheckBox { IsEnabled = false, VerticalOptions = LayoutOptions.Center };
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(IsSelected), source: this));

            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5),
                Children = { image, text, check }
            };
        }
    }
}
