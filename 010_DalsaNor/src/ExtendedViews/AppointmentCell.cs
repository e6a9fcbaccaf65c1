/*
 * Builds a Xamarin.Forms list cell for an appointment with ten string bindable properties, three
 * of which (ClientName, AppointmentTime and DocsToBring) write their values into labels. The
 * constructor creates the labels, styles the two large ones from a theme manager got through
 * DependencyService, places them on a three-by-three star grid and wraps that grid in a horizontal
 * StackLayout that becomes the cell's view. The labels are created once per cell and then only
 * have their Text replaced, so a recycled cell shows whatever values were last set or bound.
 */
using Xamarin.Forms;

namespace ExtendedViews
{
        public class AppointmentCell : ViewCell
        {
            /// <summary>
            /// Each callback casts the bindable object back to AppointmentCell and copies the new
            /// value into its label. Xamarin.Forms calls propertyChanged only when the new value
            /// differs from the old one, so setting the same text twice does not run it a second
            /// time.
            /// </summary>
            public static readonly BindableProperty ClientNameProperty = BindableProperty.Create("ClientName", typeof(string), typeof(AppointmentCell), defaultValue: "", propertyChanged: (b, o, n) => ((AppointmentCell)b)._textName.Text = (string)n);
            /// <summary>
            /// This property and the six others without a callback only store what is set or bound;
            /// nothing in this cell reads them or shows them.
            /// </summary>
            public static readonly BindableProperty AppointmentTypeProperty = BindableProperty.Create("AppointmentType", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty AppointmentDateProperty = BindableProperty.Create("AppointmentDate", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty AppointmentTimeProperty = BindableProperty.Create("AppointmentTime", typeof(string), typeof(AppointmentCell), defaultValue: "", propertyChanged: (b, o, n) => ((AppointmentCell)b)._textTime.Text = (string)n);
            /// <summary>
            /// The property is registered under the name AppointmentInfo, which matches the CLR
            /// wrapper below, so bindings and SetValue go by that name and not by the field's name.
            /// </summary>
            public static readonly BindableProperty AppointmentInfoImageFilenameProperty = BindableProperty.Create("AppointmentInfo", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty AppointmentDateTypeProperty = BindableProperty.Create("AppointmentDateType", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty DocsToBringProperty = BindableProperty.Create("DocsToBring", typeof(string), typeof(AppointmentCell), defaultValue: "", propertyChanged: (b, o, n) => ((AppointmentCell)b)._detailL.Text = (string)n);
            public static readonly BindableProperty ApptSeqIdProperty = BindableProperty.Create("ApptSeqId", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty PastAppProperty = BindableProperty.Create("PastApp", typeof(string), typeof(AppointmentCell), defaultValue: "");
            public static readonly BindableProperty AppointmentMethodProperty = BindableProperty.Create("AppointmentMethod", typeof(string), typeof(AppointmentCell), defaultValue: "");

            /// <summary>
            /// The label is updated whenever the property changes, whether through this setter, a
            /// binding or SetValue. The same applies to
            /// AppointmentTime and DocsToBring.
            /// </summary>
            public string ClientName { get => (string)this.GetValue(ClientNameProperty); set { this.SetValue(ClientNameProperty, value); _textName.Text = value; } }
            public string AppointmentType { get => (string)this.GetValue(AppointmentTypeProperty); set { this.SetValue(AppointmentTypeProperty, value);} }
            public string AppointmentDate { get => (string)this.GetValue(AppointmentDateProperty); set { this.SetValue(AppointmentDateProperty, value); } }
            public string AppointmentTime { get => (string)this.GetValue(AppointmentTimeProperty); set { this.SetValue(AppointmentTimeProperty, value); _textTime.Text = value; } }
            public string AppointmentInfo { get => (string)this.GetValue(AppointmentInfoImageFilenameProperty); set { this.SetValue(AppointmentInfoImageFilenameProperty, value); } }
            public string AppointmentDateType { get => (string)this.GetValue(AppointmentDateTypeProperty); set { this.SetValue(AppointmentDateTypeProperty, value); } }
            public string DocsToBring { get => (string)this.GetValue(DocsToBringProperty); set { this.SetValue(DocsToBringProperty, value); _detailL.Text = value; } }
            public string ApptSeqId { get => (string)this.GetValue(ApptSeqIdProperty); set { this.SetValue(ApptSeqIdProperty, value); } }
            public string PastApp { get => (string)this.GetValue(PastAppProperty); set { this.SetValue(PastAppProperty, value); } }
            public string AppointmentMethod { get => (string)this.GetValue(AppointmentMethodProperty); set { this.SetValue(AppointmentMethodProperty, value); } }

            /// <summary>
            /// These labels are filled in by the property callbacks and setters above, so they must
            /// exist before any of those properties is given a value.
            /// </summary>
            private Label _textName;
            private Label _textTime;
            private Label _detailL;
            private Image _background;

            public AppointmentCell()
            {
                // The theme manager must be registered with DependencyService before any cell is
                // built, because its colour and font family are read straight away for the name
                // and time labels.
                var themeManager = DependencyService.Get<Interfaces.IThemeManager>();
                _textName = new Label()
                {
                    TextColor = themeManager.HyperLinkColor,
                    FontFamily = themeManager.FontFamilyMedium,
                    FontSize = 20,
                    VerticalOptions = LayoutOptions.Center
                };
                _textTime = new Label()
                {
                    TextColor = themeManager.HyperLinkColor,
                    FontFamily = themeManager.FontFamilyMedium,
                    FontSize = 20,
                    VerticalOptions = LayoutOptions.Center
                };
                // The detail label sets only a smaller font size (12 against 20), so its colour
                // and font family come from the platform defaults.
                _detailL = new Label()
                {
                    FontSize = 12
                };
                _background = new Image()
                {
                    Source = "border_resources.png",
                    Aspect = Aspect.Fill,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                // Three star rows and three star columns share the space equally after the 20-unit
                // left and right padding. For a 360-wide cell that leaves 320, or about 106.7 per
                // column once the column spacing is set to zero below.
                var gf = new Xamarin.Forms.Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) }
                    },
                    RowDefinitions =
                        {
                            new RowDefinition{ Height = new GridLength(1, GridUnitType.Star) },
                            new RowDefinition{ Height = new GridLength(1, GridUnitType.Star) },
                            new RowDefinition{ Height = new GridLength(1, GridUnitType.Star) }
                        },
                    Padding = new Thickness(20, 0, 20, 0),
                    RowSpacing = 0,
                    ColumnSpacing = 10
                };
                Grid.SetColumnSpan(_background, 5);
                
                // The client name sits in the top-left cell and the documents text in the middle
                // row's second column.
                gf.Children.Add(_textName, 0, 0);
                gf.Children.Add(_textTime, 3, 0);
                gf.Children.Add(_detailL, 1, 1);
                // The final spacing is zero in both directions and replaces the ColumnSpacing of
                // 10 set in the initializer, so there are no gaps between grid cells.
                gf.ColumnSpacing = 0;
                gf.RowSpacing = 0;

                // The horizontal stack has no padding or spacing, so the grid alone decides the
                // cell's inner margins.
                var stp2 = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 0, 0, 0),
                    Spacing = 0
                };
                stp2.Children.Add(gf);
                
                // The stack, not the grid itself, becomes the cell's root view.
                View = stp2;
            }

        }
}
