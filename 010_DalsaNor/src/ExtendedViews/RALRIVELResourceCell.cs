/*
 * Builds a resource link row from two stacked labels bound to the cell's own properties: an
 * underlined title coloured by Color, with a smaller line showing the Detail2 text under it.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Row of the resource links list: the link's title in the hyperlink colour and its address.
    /// </summary>
    public class RALRIVELResourceCell : ViewCell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create("Text", typeof(string), typeof(RALRIVELResourceCell), "");
        public static readonly BindableProperty DetailProperty = BindableProperty.Create("Detail", typeof(string), typeof(RALRIVELResourceCell), "");
        public static readonly BindableProperty DetailProperty2 = BindableProperty.Create("Detail2", typeof(string), typeof(RALRIVELResourceCell), "");
        /// <summary>
        /// Blue unless a template binds another colour.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create("Color", typeof(Color), typeof(RALRIVELResourceCell), Color.Blue);

        // Bindings find a bindable property through its CLR property, so each one has one.
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        public string Detail { get { return (string)GetValue(DetailProperty); } set { SetValue(DetailProperty, value); } }
        public string Detail2 { get { return (string)GetValue(DetailProperty2); } set { SetValue(DetailProperty2, value); } }
        public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }

        public RALRIVELResourceCell()
        {
            // The underline is fixed; only the text and its colour come from bindings.
            var text = new Label { TextDecorations = TextDecorations.Underline };
            text.SetBinding(Label.TextProperty, new Binding("Text", source: this));
            text.SetBinding(Label.TextColorProperty, new Binding("Color", source: this));

            // The small named size sets the address line apart from the title. It is read once,
            // when the cell is created.
            var link = new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)) };
            link.SetBinding(Label.TextProperty, new Binding("Detail2", source: this));

            // Spacing 2 keeps the two lines close together, and padding of 10 by 5 insets the row
            // from the list edges.
            View = new StackLayout { Padding = new Thickness(10, 5), Spacing = 2, Children = { text, link } };
        }
    }
}
