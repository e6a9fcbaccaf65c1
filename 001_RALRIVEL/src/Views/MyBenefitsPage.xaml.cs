/*
 * Builds and manages a page of benefit tiles. Whenever MyBenefitsPageViewModel raises its static
 * OnBenefitListChange event, OnBenefitsListChanged runs on the main thread and rebuilds the tiles.
 * It makes one wrap layout with a tile for every benefit and a second one holding only the
 * zero-balance tiles. It then swaps the new scroll views into BaseLayout or BaseLayout1 in place
 * of the previous ones. Handlers attach to static view-model events, so OnAppearing re-subscribes
 * and OnDisappearing unsubscribes and removes the generated views tracked in scrollView,
 * scrollView1 and usedHeader. Tile taps go to the view model's
 * BenefitSelectedWithParameterCommand, and taps on future-benefit grids recolour those items and
 * publish the chosen date through MessagingCenter.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Core;
using ExtendedViews;
using DraviRia.Extensions.Views;
using DraviRia.Views;
using DalsaNor.Helpers;
using RALRIVEL.Interfaces;
using Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    public partial class MyBenefitsPage : ExtendedViews.BaseGradientContentPage
    {
        /// <summary>
        /// Bindable backing store for ViewModelString, defaulting to an empty string. A binding
        /// writes through SetValue on this property directly, so only code that assigns the CLR
        /// ViewModelString property triggers the alert in its setter.
        /// </summary>
        public static readonly BindableProperty ViewModelStringProperty =
      BindableProperty.Create("ViewModelString", typeof(string), typeof(MyBenefitsPage), "");

        /// <summary>
        /// Scroll view built on the latest rebuild around the layout holding every tile; it is
        /// added to either BaseLayout or BaseLayout1, so removal has to check both.
        /// </summary>
        private ScrollView scrollView;
        /// <summary>
        /// Scroll view built on the latest rebuild around the layout holding only zero-balance
        /// tiles; RemoveBenefitTiles clears it from both base layouts.
        /// </summary>
        private ScrollView scrollView1;
        /// <summary>
        /// The "used" heading grid, assigned only when zero-balance tiles are placed into
        /// BaseLayout; it keeps its last value across rebuilds, and removing a view that is no
        /// longer a child has no effect.
        /// </summary>
        private Grid usedHeader;
        private String _cellSelected;
        private MobileAppointment _benefitSelected;
        private string _alertMessage;

        /// <summary>
        /// Sets up the two list-view templates and the static event subscriptions.
        /// OnBenefitListChange is only subscribed once a binding context exists, because its
        /// handler reads the view model's colours, fonts and commands.
        /// </summary>
        public MyBenefitsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            // The factory runs once for each cell the list view creates. Each BenefitCell carries
            // three benefit slots (category, quantity, unit, description) and three tags, bound by
            // name to the row's ...1, ...2 and ...3 properties.
            benefitsListView.ItemTemplate = new DataTemplate(() =>
            {
                BenefitCell cell = new BenefitCell();
                cell.SetBinding(BenefitCell.BenefitCategoryProperty1, "BenefitCategory1");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty1, "BenefitQuantity1");
                cell.SetBinding(BenefitCell.BenefitUnitProperty1, "BenefitUnit1");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty1, "BenefitDescription1");
                cell.SetBinding(BenefitCell.BenefitCategoryProperty2, "BenefitCategory2");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty2, "BenefitQuantity2");
                cell.SetBinding(BenefitCell.BenefitUnitProperty2, "BenefitUnit2");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty2, "BenefitDescription2");
                cell.SetBinding(BenefitCell.BenefitCategoryProperty3, "BenefitCategory3");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty3, "BenefitQuantity3");
                cell.SetBinding(BenefitCell.BenefitUnitProperty3, "BenefitUnit3");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty3, "BenefitDescription3");
                cell.SetBinding(BenefitCell.Tag1Property, "Tag1");
                cell.SetBinding(BenefitCell.Tag2Property, "Tag2");
                cell.SetBinding(BenefitCell.Tag3Property, "Tag3");

                return cell;
            });
            // Same template as benefitsListView; a property added to BenefitCell has to be bound
            // in both factories to show in both lists.
            benefitsListView1.ItemTemplate = new DataTemplate(() =>
            {
                BenefitCell cell = new BenefitCell();
                cell.SetBinding(BenefitCell.BenefitCategoryProperty1, "BenefitCategory1");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty1, "BenefitQuantity1");
                cell.SetBinding(BenefitCell.BenefitUnitProperty1, "BenefitUnit1");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty1, "BenefitDescription1");
                cell.SetBinding(BenefitCell.BenefitCategoryProperty2, "BenefitCategory2");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty2, "BenefitQuantity2");
                cell.SetBinding(BenefitCell.BenefitUnitProperty2, "BenefitUnit2");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty2, "BenefitDescription2");
                cell.SetBinding(BenefitCell.BenefitCategoryProperty3, "BenefitCategory3");
                cell.SetBinding(BenefitCell.BenefitQuantityProperty3, "BenefitQuantity3");
                cell.SetBinding(BenefitCell.BenefitUnitProperty3, "BenefitUnit3");
                cell.SetBinding(BenefitCell.BenefitDescriptionProperty3, "BenefitDescription3");
                cell.SetBinding(BenefitCell.Tag1Property, "Tag1");
                cell.SetBinding(BenefitCell.Tag2Property, "Tag2");
                cell.SetBinding(BenefitCell.Tag3Property, "Tag3");

                return cell;
            });

            // Static event: while subscribed, the view model's static delegate keeps this page
            // instance reachable. OnDisappearing detaches it, and OnAppearing removes before
            // adding, so this subscription and the one in OnAppearing still leave a single
            // handler.
            RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnListChanged += OnListChanged;

            BindingContextChanged += (sender, e) =>
            {
                // A null binding context means no view model to serve the handler, so subscription
                // waits for a later change.
                if (BindingContext != null)
                {
                    // Removing first is a no-op when not subscribed and otherwise drops the
                    // earlier handler, so repeated binding-context changes leave exactly one
                    // subscription.
                    RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;
                    RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnBenefitListChange += OnBenefitsListChanged;
                }
            };
        }

        /// <summary>
        /// Null when BindingContext is not a MyBenefitsPageViewModel. The tap handlers and the tile
        /// builder read it directly, so they expect that type as the binding context.
        /// </summary>
        private RALRIVEL.ViewModels.MyBenefitsPageViewModel ViewModel => BindingContext as RALRIVEL.ViewModels.MyBenefitsPageViewModel;

        /// <summary>
        /// Receives the static OnListChanged event and awaits the main-thread round trip below.
        /// Being async void, any exception would surface on the synchronisation context rather than
        /// to the event raiser.
        /// </summary>
        private async void OnListChanged(ObservableCollection<MobileBenefitGroup> benefits)
        {
            await BeginInvokeOnMainThreadAsync(benefits);
        }

        /// <summary>
        /// Wraps Device.BeginInvokeOnMainThread in a TaskCompletionSource so a caller can await the
        /// moment the queued callback actually runs on the UI thread. The callback completes the
        /// task with null, and SetException is the path if completing throws.
        /// </summary>
        public Task BeginInvokeOnMainThreadAsync(ObservableCollection<MobileBenefitGroup> benefits)
        {
            var tcs = new TaskCompletionSource<object>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    tcs.SetResult(null);
                }
                catch (Exception e)
                {
                    tcs.SetException(e);
                }
            });
            return tcs.Task;
        }

        /// <summary>
        /// Handles a tap on a future-benefit grid. It first resets every item in
        /// ViewModel.Futurebenefits to the light background and placeholder border, then paints the
        /// tapped item with the entry background and navigation-bar border, so only one item looks
        /// selected. Skipping the reset would leave earlier selections highlighted.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {
                foreach (MobileBenefitList g in ViewModel.Futurebenefits)
                {
                    g.BackgroundColorFrame = ViewModel.LightBorderColor;
                    g.BorderColorFrame = ViewModel.PlaceholderTextColor;
                }
                // The sender must be a Grid whose BindingContext is a MobileBenefitList and whose
                // first gesture recognizer is a TapGestureRecognizer with a CommandParameter. If
                // any of these fails, the resulting exception is caught below and no message is
                // sent, though the colour reset has already happened.
                Grid g2 = sender as Grid;
                MobileBenefitList selectedItem = g2.BindingContext as MobileBenefitList;
                selectedItem.BackgroundColorFrame = ViewModel.EntryColorBackground;
                selectedItem.BorderColorFrame = ViewModel.NavigationBarBackground;
                var t1 = g2.GestureRecognizers[0] as TapGestureRecognizer;
                var parameter = t1.CommandParameter.ToString();
                // Keeps the text before the first hyphen. For example, a parameter of "abc-def"
                // yields "abc", and a parameter with no hyphen is passed on whole.
                string date2 = parameter.Split(new[] { "-" }, System.StringSplitOptions.None)[0];
                // Publishes the date text under the message name "DateSelected", with the string
                // "FutureDateSelect" as the sender, for any subscriber listening on that pair.
                MessagingCenter.Send<string, string>("FutureDateSelect", "DateSelected", date2);
            }
            catch (Exception ex)
            {
                string e3 = ex.Message;
            }
        }

        /// <summary>
        /// Raises a change notification only when the new value differs, so assigning the same
        /// string twice notifies once.
        /// </summary>
        public String CellSelected
        {
            get
            {
                return _cellSelected;
            }
            set
            {
                if (_cellSelected != value)
                {
                    _cellSelected = value;
                    OnPropertyChanged("CellSelected");
                }
            }
        }

        /// <summary>
        /// Same change-only notification as CellSelected, compared with the != operator of
        /// MobileAppointment.
        /// </summary>
        public MobileAppointment BenefitSelected
        {
            get
            {
                return _benefitSelected;
            }
            set
            {
                if (_benefitSelected != value)
                {
                    _benefitSelected = value;
                    OnPropertyChanged("BenefitSelected");
                }
            }
        }

        /// <summary>
        /// Every assignment, even of an unchanged value, notifies and pops an alert. The title and
        /// button text are chosen from the TextInfo and TextOK arrays by LangNum. DisplayAlert's
        /// task is not awaited, so the setter returns while the alert is still open.
        /// </summary>
        public string AlertMessage
        {
            get
            {
                return _alertMessage;
            }
            set
            {
                _alertMessage = value;
                OnPropertyChanged("AlertMessage");
                DisplayAlert(global::Config.BaseConfiguration.TextInfo[global::Config.BaseConfiguration.LangNum], _alertMessage, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// Assigning this CLR property stores the value and then shows it in an alert, using the
        /// same localised title and button as AlertMessage.
        /// </summary>
        public string ViewModelString
        {
            get => (string)GetValue(ViewModelStringProperty);
            set
            {
                SetValue(ViewModelStringProperty, value);
                DisplayAlert(global::Config.BaseConfiguration.TextInfo[global::Config.BaseConfiguration.LangNum], ViewModelString, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
            }
        }

        public Color ButtonBackgroundColor { get; set; }

        /// <summary>
        /// Applies ButtonBackgroundColor when the element is a Button. Any other element, or null,
        /// returns without a change.
        /// </summary>
        protected void Invoke(VisualElement visual)
        {
            var button = visual as Button;
            if (button == null) return;
            button.BackgroundColor = ButtonBackgroundColor;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so the platform does not pop the page.
        /// DefaultMenuNavigation decides where the user goes instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();
            return true;
        }

        /// <summary>
        /// Re-subscribes both static events each time the page shows, since OnDisappearing detached
        /// them. The remove-then-add pairs keep a single handler even when the constructor or
        /// binding-context handler already subscribed.
        /// </summary>
        protected override void OnAppearing()
        {
            RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnListChanged -= OnListChanged;
            RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnListChanged += OnListChanged;
            if (BindingContext != null)
            {
                RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;
                RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnBenefitListChange += OnBenefitsListChanged;
            }
            base.OnAppearing();
        }

        /// <summary>
        /// Detaches both static handlers, so events raised while the page is hidden do not rebuild
        /// its tiles.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnListChanged -= OnListChanged;
            RALRIVEL.ViewModels.MyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;

            // Only the views added by OnBenefitsListChanged are removed; the controls declared in
            // XAML inside these layouts stay in place.
            RemoveBenefitTiles();
        }

        /// <summary>
        /// Each tracked view is removed from both BaseLayout and BaseLayout1 because a rebuild may
        /// have placed it in either. Removing a view that is not a child leaves the collection
        /// unchanged, and null fields are skipped before the first rebuild.
        /// </summary>
        private void RemoveBenefitTiles()
        {
            foreach (View view in new View[] { scrollView, scrollView1, usedHeader })
            {
                if (view != null)
                {
                    BaseLayout.Children.Remove(view);
                    BaseLayout1.Children.Remove(view);
                }
            }
        }

        /// <summary>
        /// True when the string ends in "0.00" and that "0.00" is not the tail of a larger number.
        /// For example, "0.00" and "$0.00" return true, while "10.00" returns false because the
        /// character before is the digit 1. A null string throws.
        /// </summary>
        private static bool IsZeroAmount(string quantity)
        {
            return quantity.EndsWith("0.00") &&
                (quantity.Length == 4 || !char.IsDigit(quantity[quantity.Length - 5]));
        }

        /// <summary>
        /// Rebuilds the benefit tiles from the given list. The whole body is posted to the main
        /// thread because it creates views and changes the page's layouts. A null list returns and
        /// keeps the current tiles, while an empty list clears them.
        /// </summary>
        private async void OnBenefitsListChanged(ObservableCollection<MobileBenefit> benefitItems)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Supplies the two flags read below: EnableCircleImage for the white circle behind
                // icons, and EnableZeroRemainingBenefitBalence for dimming empty tiles.
                var config = DependencyService.Get<IConfiguration>();
                // Receives a tile for every benefit in the list.
                var layout = new WrapLayout
                {
                    Spacing = 10,
                    Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 10),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                // Receives a second tile only for benefits whose remaining balance is zero.
                var layout1 = new WrapLayout
                {
                    Spacing = 10,
                    Padding = new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 10),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                if (benefitItems == null)
                {
                    return;
                }

                // An empty list removes the benefit tiles and the "used" heading.
                if (benefitItems.Count == 0)
                {
                    RemoveBenefitTiles();
                    return;
                }

                // First pass: one 120x120 tile per benefit, in list order, added to layout.
                foreach (var benefitItem in benefitItems)
                {
                    IThemeManager themeManager = DependencyService.Get<IThemeManager>();
                    // Benefit description, wrapped to at most three lines. Int32.Parse throws if
                    // the theme's FontNormalSize is not a whole-number string.
                    var textLink = new Label
                    {
                        TextColor = themeManager.TextFieldEntryTextColor,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = Int32.Parse(themeManager.FontNormalSize),
                        Text = benefitItem.FoodDescription,
                        VerticalTextAlignment = TextAlignment.Start,
                        MaxLines = 3,
                        Margin = new Thickness(5, 0, 5, 5)
                    };

                    // Package size text; the grid places it in column 1, row 1, under the
                    // remaining quantity.
                    var textQty = new Label
                    {
                        TextColor = global::Config.BaseThemeManager.BenefitQtyUOMColor,
                        VerticalOptions = LayoutOptions.StartAndExpand,
                        VerticalTextAlignment = TextAlignment.Start,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = ViewModel.FontSize,
                        FontFamily = themeManager.FontFamilyMedium,
                        Margin = new Thickness(5, -2, 5, 5),
                        Text = benefitItem.FoodPackageSize,
                    };

                    // Remaining quantity as display text, placed in column 1, row 0, at the top
                    // right of the tile.
                    var textQty1 = new Label
                    {
                        TextColor = global::Config.BaseThemeManager.BenefitQtyUOMColor,
                        VerticalOptions = LayoutOptions.EndAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        LineBreakMode = LineBreakMode.WordWrap,
                        FontSize = ViewModel.FontSizeMedium,
                        FontFamily = themeManager.FontFamilyMedium,
                        Text = benefitItem.RemainingQuantityString,
                        Padding = new Thickness(5, -2, 5, 0),
                        VerticalTextAlignment = TextAlignment.Center,
                    };

                    var cachedImage = new Image
                    {
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Aspect = Aspect.AspectFit,
                        Margin = new Thickness(15, 10, 10, 10),
                        Source = benefitItem.IconImage
                    };

                    // Drawn under the icon in the same cell. With EnableCircleImage off, its
                    // source is an empty string, so only the icon shows.
                    var whiteImage = new Image
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Aspect = Aspect.AspectFit,
                        WidthRequest = 80,
                        HeightRequest = 80,
                        Margin = new Thickness(5, 0, 0, 0),
                        Source = config.EnableCircleImage ? "circle_white.png" : ""
                    };

                    var tempImage = new Image();
                    var button = new Button
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BackgroundColor = Color.White,
                        Margin = new Thickness(0, 0, 0, -4),
                        Opacity = 1,
                        CornerRadius = (int)global::Config.BaseThemeManager.Size10D
                    };

                    // Rounded, bordered 120x120 frame that holds the tile's grid.
                    var frame = new RoundedCornerView
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        BorderWidth = 1,
                        BackGroundColor = ViewModel.FrameBackgroundColor,
                        RoundedCornerRadius = global::Config.BaseThemeManager.Size10D,
                        WidthRequest = 120,
                        HeightRequest = 120,
                        BorderColor = ViewModel.NavigationBarBackground
                    };
                    // Two columns (star, auto) and three rows (star, star, auto). The icon takes
                    // the left column across the two star rows, the quantity texts take the auto
                    // right column, and the description fills the last row across both columns.
                    var grid = new Grid
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        RowSpacing = 5,
                        ColumnSpacing = 5,
                        BackgroundColor = ViewModel.BenefitCellColor,
                        ColumnDefinitions =
                        {
                            new ColumnDefinition
                            {
                                Width = new GridLength(1, GridUnitType.Star)
                            },
                            new ColumnDefinition
                            {
                                Width = new GridLength(1, GridUnitType.Auto)
                            }
                        },
                        RowDefinitions =
                        {
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Star)
                            },
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Star)
                            },
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Auto)
                            },
                        }
                    };
                    frame.Children.Add(grid);
                    // Children.Add(view, left, top) takes the column before the row. The white
                    // circle is added before the icon, so in the default order the icon draws
                    // above it.
                    grid.Children.Add(whiteImage, 0, 0);
                    Grid.SetRowSpan(whiteImage, 2);
                    Grid.SetColumnSpan(whiteImage, 1);

                    grid.Children.Add(cachedImage, 0, 0);
                    Grid.SetRowSpan(cachedImage, 2);
                    Grid.SetColumnSpan(cachedImage, 1);
                    grid.Children.Add(textLink, 0, 2);
                    Grid.SetRowSpan(textLink, 1);
                    Grid.SetColumnSpan(textLink, 2);
                    grid.Children.Add(textQty, 1, 1);
                    Grid.SetRowSpan(textQty, 1);
                    Grid.SetColumnSpan(textQty, 1);

                    grid.Children.Add(textQty1, 1, 0);
                    Grid.SetRowSpan(textQty1, 1);
                    Grid.SetColumnSpan(textQty1, 1);

                    button.IsEnabled = false;
                    // On Android this reorders drawing after the current callback finishes:
                    // LowerChild moves the icon to the back of the grid's children, and RaiseChild
                    // moves the description to the front. Other platforms keep insertion order.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (Device.RuntimePlatform == "Android")
                        {
                            grid.LowerChild(cachedImage);
                            grid.RaiseChild(textLink);
                        }
                    });
                    // Outer wrapper that carries the tap recognizer and the dimming opacity, so
                    // both apply to the whole tile.
                    var layout2 = new StackLayout
                    {
                        Padding = new Thickness(0, 0),
                        WidthRequest = 120,
                        HeightRequest = 120,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 0,
                        Children = { frame }
                    };
                    // The benefit travels as CommandParameter and is read back from
                    // TappedEventArgs.Parameter. Each tile therefore reports its own item to
                    // BenefitSelectedWithParameterCommand.
                    var tapGestureRecognizer = new TapGestureRecognizer();
                    tapGestureRecognizer.CommandParameter = benefitItem;

                    tapGestureRecognizer.Tapped += (object sender, EventArgs e) =>
                    {
                        var selectedItem = (MobileBenefit)((TappedEventArgs)e).Parameter;
                        ViewModel.BenefitSelectedWithParameterCommand.Execute(selectedItem);
                    };

                    // With the flag on, the tile drops to 30% opacity when either
                    // RemainingQuantity.Equals(0) or IsZeroAmount on the display string holds, for
                    // example a balance shown as "0.00". It still responds to taps.
                    if (config.EnableZeroRemainingBenefitBalence)
                    {
                        if (benefitItem.RemainingQuantity.Equals(0) ||
                        IsZeroAmount(benefitItem.RemainingQuantityString))
                        {
                            layout2.Opacity = 0.3;
                        }
                    }

                    layout2.GestureRecognizers.Add(tapGestureRecognizer);
                    layout.Children.Add(layout2);
                    if (layout.Children.Count != 0 && benefitItems.Count == layout.Children.Count)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                        });
                    }
                }
                // Second pass over the same list. Tiles for zero-balance items are built again
                // from scratch because a view can have only one parent, so the first-pass tiles
                // cannot also sit in layout1.
                foreach (var benefitItem in benefitItems)
                {
                    IThemeManager themeManager = DependencyService.Get<IThemeManager>();
                    // Same zero test as the dimming check, here deciding whether the benefit gets
                    // a tile in layout1 at all.
                    if (benefitItem.RemainingQuantity.Equals(0) ||
                        IsZeroAmount(benefitItem.RemainingQuantityString))
                    {
                        var textLink = new Label
                        {
                            TextColor = themeManager.TextFieldEntryTextColor,
                            VerticalOptions = LayoutOptions.StartAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            LineBreakMode = LineBreakMode.WordWrap,
                            FontSize = Int32.Parse(themeManager.FontNormalSize),
                            Text = benefitItem.FoodDescription,
                            VerticalTextAlignment = TextAlignment.Start,
                            MaxLines = 3,
                            Margin = new Thickness(5, 0, 5, 5)
                        };

                        var textQty = new Label
                        {
                            TextColor = global::Config.BaseThemeManager.BenefitQtyUOMColor,
                            VerticalOptions = LayoutOptions.StartAndExpand,
                            VerticalTextAlignment = TextAlignment.Start,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            LineBreakMode = LineBreakMode.WordWrap,
                            FontSize = ViewModel.FontSize,
                            FontFamily = themeManager.FontFamilyMedium,
                            Margin = new Thickness(5, -2, 5, 5),
                            Text = benefitItem.FoodPackageSize,
                        };

                        var textQty1 = new Label
                        {
                            TextColor = global::Config.BaseThemeManager.BenefitQtyUOMColor,
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            LineBreakMode = LineBreakMode.WordWrap,
                            FontSize = ViewModel.FontSizeMedium,
                            FontFamily = themeManager.FontFamilyMedium,
                            Text = benefitItem.RemainingQuantityString,
                            Padding = new Thickness(5, -2, 5, 0),
                            VerticalTextAlignment = TextAlignment.Center,
                        };

                        var cachedImage = new Image
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            VerticalOptions = LayoutOptions.CenterAndExpand,
                            Aspect = Aspect.AspectFit,
                            Margin = new Thickness(15, 10, 10, 10),
                            Source = benefitItem.IconImage
                        };

                        var whiteImage = new Image
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Aspect = Aspect.AspectFit,
                            WidthRequest = 80,
                            HeightRequest = 80,
                            Margin = new Thickness(5, 0, 0, 0),
                            Source = config.EnableCircleImage ? "circle_white.png" : ""
                        };

                        var tempImage = new Image();
                        var button = new Button
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BackgroundColor = Color.White,
                            Margin = new Thickness(0, 0, 0, -4),
                            Opacity = 1,
                            CornerRadius = (int)global::Config.BaseThemeManager.Size10D
                        };

                        var frame = new RoundedCornerView
                        {
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            BorderWidth = 1,
                            BackGroundColor = ViewModel.FrameBackgroundColor,
                            RoundedCornerRadius = global::Config.BaseThemeManager.Size10D,
                            WidthRequest = 120,
                            HeightRequest = 120,
                            BorderColor = ViewModel.NavigationBarBackground
                        };
                        var grid = new Grid
                        {
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            RowSpacing = 5,
                            ColumnSpacing = 5,
                            BackgroundColor = ViewModel.BenefitCellColor,
                            ColumnDefinitions =
                        {
                            new ColumnDefinition
                            {
                                Width = new GridLength(1, GridUnitType.Star)
                            },
                            new ColumnDefinition
                            {
                                Width = new GridLength(1, GridUnitType.Auto)
                            }
                        },
                            RowDefinitions =
                        {
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Star)
                            },
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Star)
                            },
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Auto)
                            },
                        }
                        };
                        frame.Children.Add(grid);

                        // Same cell placement and draw order as the first pass: circle then icon
                        // on the left, quantity texts on the right, description along the bottom.
                        grid.Children.Add(whiteImage, 0, 0);
                        Grid.SetRowSpan(whiteImage, 2);
                        Grid.SetColumnSpan(whiteImage, 1);

                        grid.Children.Add(cachedImage, 0, 0);
                        Grid.SetRowSpan(cachedImage, 2);
                        Grid.SetColumnSpan(cachedImage, 1);
                        grid.Children.Add(textLink, 0, 2);
                        Grid.SetRowSpan(textLink, 1);
                        Grid.SetColumnSpan(textLink, 2);
                        grid.Children.Add(textQty, 1, 1);
                        Grid.SetRowSpan(textQty, 1);
                        Grid.SetColumnSpan(textQty, 1);

                        grid.Children.Add(textQty1, 1, 0);
                        Grid.SetRowSpan(textQty1, 1);
                        Grid.SetColumnSpan(textQty1, 1);

                        button.IsEnabled = false;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            if (Device.RuntimePlatform == "Android")
                            {
                                grid.LowerChild(cachedImage);
                                grid.RaiseChild(textLink);
                            }
                        });
                        var layout2 = new StackLayout
                        {
                            Padding = new Thickness(0, 0),
                            WidthRequest = 120,
                            HeightRequest = 120,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            Spacing = 0,
                            Children = { frame }
                        };
                        // This branch only runs for zero-balance items, so with the flag on every
                        // tile in layout1 is dimmed.
                        if (config.EnableZeroRemainingBenefitBalence)
                        {
                            if (benefitItem.RemainingQuantity.Equals(0) ||
                            IsZeroAmount(benefitItem.RemainingQuantityString))
                            {
                                layout2.Opacity = 0.3;
                            }
                        }

                        var tapGestureRecognizer = new TapGestureRecognizer();
                        tapGestureRecognizer.CommandParameter = benefitItem;
                        // Same parameter-passing tap as the first pass, so a tile in the
                        // zero-balance section selects the same benefit as its counterpart.
                        tapGestureRecognizer.Tapped += (object sender, EventArgs e) =>
                        {
                            var selectedItem = (MobileBenefit)((TappedEventArgs)e).Parameter;
                            ViewModel.BenefitSelectedWithParameterCommand.Execute(selectedItem);
                        };

                        layout2.GestureRecognizers.Add(tapGestureRecognizer);
                        layout1.Children.Add(layout2);
                    }
                }
                // Removes the previous rebuild's scroll views and heading before new ones are
                // added, so repeated events do not stack duplicate tiles.
                RemoveBenefitTiles();
                // Device.OnPlatform takes iOS, Android and Windows values in that order. When the
                // current section is visible, the top margin is -7 on iOS and Android and 0 on
                // Windows; otherwise it is 4 everywhere.
                scrollView = new ScrollView { Content = layout, VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = ViewModel.StackLayoutVisibleCurrent ? new Thickness(0, Device.OnPlatform(-7, -7, 0), 0, 0) : new Thickness(0, Device.OnPlatform(4, 4, 4), 0, 0) };
                // Heading row for the zero-balance section: a black bar, the localised "used" text
                // and another black bar, in three auto-sized columns.
                Grid grid1 = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 5,
                    ColumnSpacing = 5,
                    BackgroundColor = ViewModel.GradientColor,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Auto)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Auto)
                        },
                        new ColumnDefinition
                        {
                            Width = new GridLength(1, GridUnitType.Auto)
                        }
                    },
                    RowDefinitions = {
                            new RowDefinition
                            {
                                Height = new GridLength(1, GridUnitType.Auto)
                            }
                        }
                };
                IThemeManager titleThemeManager = DependencyService.Get<IThemeManager>();
                // Each bar is a third of DeviceWidth plus 5. For example, a DeviceWidth of 360
                // gives 360 / 3 + 5 = 125 units.
                var t1boxView = new BoxView
                {
                    HeightRequest = 3,
                    WidthRequest = ((global::Config.BaseConfiguration.DeviceWidth / 3) + 5),
                    BackgroundColor = Color.Black,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(5, Device.OnPlatform(20, 20, 0), 0, 10)
                };
                Label t1lbl = new Label
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = Convert.ToDouble(titleThemeManager.FontSizeRobotolargest),
                    FontAttributes = FontAttributes.Bold,
                    Text = global::Config.BaseConfiguration.TextUsed[global::Config.BaseConfiguration.LangNum],
                    MaxLines = 1,
                    Padding = new Thickness(10, Device.OnPlatform(-10, 2, 0), 10, 5)
                };

                var t2boxView = new BoxView
                {
                    HeightRequest = 3,
                    WidthRequest = ((global::Config.BaseConfiguration.DeviceWidth / 3) + 5),
                    BackgroundColor = Color.Black,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Margin = new Thickness(0, Device.OnPlatform(20, 20, 0), 10, 10)
                };

                grid1.Children.Add(t1boxView);
                Grid.SetColumn(t1boxView, 0);
                Grid.SetRow(t1boxView, 0);
                grid1.Children.Add(t1lbl);
                Grid.SetColumn(t1lbl, 1);
                Grid.SetRow(t1lbl, 0);
                grid1.Children.Add(t2boxView);
                Grid.SetColumn(t2boxView, 2);
                Grid.SetRow(t2boxView, 0);
                // Scroll view around the zero-balance tiles, using the same visibility-dependent
                // margin as scrollView.
                scrollView1 = new ScrollView { Content = layout1, VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Margin = ViewModel.StackLayoutVisibleCurrent ? new Thickness(0, Device.OnPlatform(-7, -7, 0), 0, 0) : new Thickness(0, Device.OnPlatform(4, 4, 4), 0, 0) };

                if (ViewModel != null)
                {
                    // Both busy indicators are cleared once the new views are built, before they
                    // are attached.
                    ViewModel.IsCurrentMonthsBusy = false;
                    ViewModel.IsFutureBenefitsBusy = false;
                }

                // In the current section, tiles go into BaseLayout. When zero-balance tiles exist,
                // the "used" heading is added first so it sits above the tile scroll view, and it
                // is remembered in usedHeader for later removal.
                if (ViewModel.StackLayoutVisibleCurrent)
                {
                    scrollView.Content = layout;
                    // Without zero-balance tiles there is no heading, and the scroll view is added
                    // only when it holds at least one tile.
                    if (layout1.Children.Count == 0)
                    {
                        if (layout.Children.Count != 0)
                        {
                            BaseLayout.Children.Add(scrollView);
                        }
                    }
                    else
                    {
                        if (layout1.Children.Count != 0)
                        {
                            BaseLayout.Children.Add(grid1);
                            usedHeader = grid1;
                        }
                        BaseLayout.Children.Add(scrollView);
                    }
                }
                else
                {
                    // Otherwise the scroll view with every tile goes into BaseLayout1, and no
                    // "used" heading is shown.
                    BaseLayout1.Children.Add(scrollView);
                }
            });
        }
    }
}
