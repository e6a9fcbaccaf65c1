/*
 * Builds a signatures-list row with a status image on the left and a column of four labels for the
 * name, status, date and signer. Each view is bound to the cell's own bindable properties. A
 * template binds those properties to the row's item, either with SetBinding or through the indexer
 * in an object initializer. The status image comes from StatusImage passed through
 * StatusImageConverter.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of the signatures list: a status image, the document name, its status, the date it
    /// was signed and who signed it. The document ids and tag are kept for the page; they are not
    /// shown.
    /// </summary>
    public class SignatureCell : ViewCell
    {
        /// <summary>
        /// nameof keeps each registered name equal to its property name, which the bindings below
        /// use as their path.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty StatusDateProperty = BindableProperty.Create(nameof(StatusDate), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty StatusInfoProperty = BindableProperty.Create(nameof(StatusInfo), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty StatusImageProperty = BindableProperty.Create(nameof(StatusImage), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty DocIDProperty = BindableProperty.Create(nameof(DocID), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty CDLIDProperty = BindableProperty.Create(nameof(CDLID), typeof(string), typeof(SignatureCell), "");
        public static readonly BindableProperty TagProperty = BindableProperty.Create(nameof(Tag), typeof(string), typeof(SignatureCell), "");

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Status { get => (string)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
        public string StatusDate { get => (string)GetValue(StatusDateProperty); set => SetValue(StatusDateProperty, value); }
        public string StatusInfo { get => (string)GetValue(StatusInfoProperty); set => SetValue(StatusInfoProperty, value); }
        public string StatusImage { get => (string)GetValue(StatusImageProperty); set => SetValue(StatusImageProperty, value); }
        public string DocID { get => (string)GetValue(DocIDProperty); set => SetValue(DocIDProperty, value); }
        public string CDLID { get => (string)GetValue(CDLIDProperty); set => SetValue(CDLIDProperty, value); }
        public string Tag { get => (string)GetValue(TagProperty); set => SetValue(TagProperty, value); }

        /// <summary>
        /// Binds a property of the cell, so a template can list its bindings in the initializer.
        /// </summary>
        public BindingBase this[BindableProperty property]
        {
            // Set-only, so an initializer such as new SignatureCell { [SignatureCell.TextProperty]
            // = new Binding(...) } calls SetBinding for that property.
            set { SetBinding(property, value); }
        }

        public SignatureCell()
        {
            // The fixed 30 by 30 size keeps the rows aligned whatever the image's own size.
            var image = new Image { WidthRequest = 30, HeightRequest = 30, VerticalOptions = LayoutOptions.Center };
            // The converter turns the status code into a file image. "1", "y " (trimmed, with case
            // ignored) or "True" give status_completed.png, while "0" or any other text gives
            // status_pending.png.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(StatusImage), source: this, converter: new StatusImageConverter()));

            // Bold sets the document name apart from the three status lines below it.
            var name = new Label { FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            var status = new Label();
            status.SetBinding(Label.TextProperty, new Binding(nameof(Status), source: this));
            var date = new Label();
            date.SetBinding(Label.TextProperty, new Binding(nameof(StatusDate), source: this));
            var info = new Label();
            info.SetBinding(Label.TextProperty, new Binding(nameof(StatusInfo), source: this));

            // The inner column fills the width to the right of the 30-unit image, with 2 units
            // between its lines.
            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5),
                Children =
                {
                    image,
                    new StackLayout { Spacing = 2, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { name, status, date, info } }
                }
            };
        }
    }
}
