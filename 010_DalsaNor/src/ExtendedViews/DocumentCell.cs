/*
 * Builds a document row that binds its views to the cell's own properties, with the cell as the
 * binding source. Each property has a CLR wrapper and an empty-string default. Only Text, Status
 * and StatusImage reach the screen: the image sits at a fixed size on the left, and the name above
 * the status fills the rest.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of the documents list: a status image, the document name and its status text. The
    /// document ids and tag are kept for the page; they are not shown.
    /// </summary>
    public class DocumentCell : ViewCell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(DocumentCell), "");
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status), typeof(string), typeof(DocumentCell), "");
        public static readonly BindableProperty StatusImageProperty = BindableProperty.Create(nameof(StatusImage), typeof(string), typeof(DocumentCell), "");
        /// <summary>
        /// No view binds to DocID, CDLID or Tag; they only hold values on the cell.
        /// </summary>
        public static readonly BindableProperty DocIDProperty = BindableProperty.Create(nameof(DocID), typeof(string), typeof(DocumentCell), "");
        public static readonly BindableProperty CDLIDProperty = BindableProperty.Create(nameof(CDLID), typeof(string), typeof(DocumentCell), "");
        public static readonly BindableProperty TagProperty = BindableProperty.Create(nameof(Tag), typeof(string), typeof(DocumentCell), "");

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Status { get => (string)GetValue(StatusProperty); set => SetValue(StatusProperty, value); }
        public string StatusImage { get => (string)GetValue(StatusImageProperty); set => SetValue(StatusImageProperty, value); }
        public string DocID { get => (string)GetValue(DocIDProperty); set => SetValue(DocIDProperty, value); }
        public string CDLID { get => (string)GetValue(CDLIDProperty); set => SetValue(CDLIDProperty, value); }
        public string Tag { get => (string)GetValue(TagProperty); set => SetValue(TagProperty, value); }

        public DocumentCell()
        {
            var image = new Image { WidthRequest = 30, HeightRequest = 30, VerticalOptions = LayoutOptions.Center };
            // The status string reaches the image only through StatusImageConverter, so that
            // converter decides what is drawn for a given status.
            image.SetBinding(Image.SourceProperty, new Binding(nameof(StatusImage), source: this, converter: new StatusImageConverter()));

            var name = new Label { FontAttributes = FontAttributes.Bold };
            name.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));

            var status = new Label();
            status.SetBinding(Label.TextProperty, new Binding(nameof(Status), source: this));

            // Padding is 10 on the left and right and 5 on the top and bottom. The inner stack's
            // FillAndExpand gives the labels all the width that the 30-wide image leaves.
            View = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(10, 5),
                Children =
                {
                    image,
                    new StackLayout { Spacing = 2, HorizontalOptions = LayoutOptions.FillAndExpand, Children = { name, status } }
                }
            };
        }
    }
}
