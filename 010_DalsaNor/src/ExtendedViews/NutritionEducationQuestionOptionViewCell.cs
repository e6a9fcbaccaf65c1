/*
 * Draws an answer row as a horizontal stack of an image, a label and a check box, each bound to
 * the cell's own bindable properties rather than to its binding context. A template binds those
 * properties to the row's item. IsOption then shows or hides the image and the check box together,
 * and IsSelected ticks the box.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Answer row of a lesson question: the option image (selected or not) and its text.
    /// Rows that are not options (IsOption false) show the text only.
    /// </summary>
    public class NutritionEducationQuestionOptionViewCell : ViewCell
    {
        /// <summary>
        /// Defaults to true, so a row shows its image and check box unless a template sets IsOption
        /// to false.
        /// </summary>
        public static readonly BindableProperty IsOptionProperty = BindableProperty.Create("IsOption", typeof(bool), typeof(NutritionEducationQuestionOptionViewCell), true);
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create("IsSelected", typeof(bool), typeof(NutritionEducationQuestionOptionViewCell), false);
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(NutritionEducationQuestionOptionViewCell), "");
        public static readonly BindableProperty ImageSourceResourceProperty = BindableProperty.Create("ImageSourceResource", typeof(string), typeof(NutritionEducationQuestionOptionViewCell), "");
        public static readonly BindableProperty IndexProperty = BindableProperty.Create("Index", typeof(int), typeof(NutritionEducationQuestionOptionViewCell), 0);

        // The row's own bindings read these by name, so each bindable property needs its property.
        public bool IsOption { get { return (bool)GetValue(IsOptionProperty); } set { SetValue(IsOptionProperty, value); } }
        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public string ImageSourceResource { get { return (string)GetValue(ImageSourceResourceProperty); } set { SetValue(ImageSourceResourceProperty, value); } }

        public NutritionEducationQuestionOptionViewCell()
        {
            var image = new Image { WidthRequest = 25, HeightRequest = 25, VerticalOptions = LayoutOptions.Center };
            // source: this points the binding at the cell itself; without it, the path would be
            // looked up on the row's item.
            image.SetBinding(Image.SourceProperty, new Binding("ImageSourceResource", source: this));
            image.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOption", source: this));

            // FillAndExpand lets the text take the width between the image and the check box,
            // which pushes the box to the right edge.
            var text = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            text.SetBinding(Label.TextProperty, new Binding("Text", source: this));

            // Disabled so that a tap cannot tick it; the mark changes only through IsSelected.
            var check = new CheckBox { IsEnabled = false, VerticalOptions = LayoutOptions.Center };
            check.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsSelected", source: this));
            check.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsOption", source: this));

            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5),
                Children = { image, text, check }
            };
        }
    }
}
