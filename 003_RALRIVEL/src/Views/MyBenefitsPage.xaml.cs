/*
 * Renders the benefit tiles for a benefits page and relays user taps back to its view model.
 * Static events on BaseMyBenefitsPageViewModel push new benefit lists in, and
 * OnBenefitsListChanged rebuilds BaseLayout from them as a wrapping grid of tappable tiles inside
 * a scroll view. Handlers are attached in the constructor, when the binding context is set and in
 * OnAppearing, and detached in OnDisappearing, always by removing before adding so a handler is
 * never attached twice. Taps on a future-benefit row recolour every row and broadcast the chosen
 * value over MessagingCenter, while taps on a tile run the view model's selection command.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

using DataObjects;
using RALRIVEL.ObjectModels;
using static Config.BaseConfiguration;
using Config;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ExtendedViews;
using DraviRia.Views;
using DraviRia.ViewModels;
using DalsaNor.Helpers;
using ObdeNia.Converters;

using DraviRia.Extensions.Views;
using Interfaces;
using Core;
using RALRIVEL.ViewModels;

namespace RALRIVEL.Views
{
    public partial class MyBenefitsPage : BaseGradientContentPage
    {

        private ScrollView scrollView;
        public static readonly BindableProperty ViewModelStringProperty = BindableProperty.Create(nameof(ViewModelString), typeof(string), typeof(BaseMyAppointmentsPage), "");
        /// <summary>
        /// The as-cast yields null whenever BindingContext is not a MyBenefitsPageViewModel.
        /// </summary>
        private MyBenefitsPageViewModel ViewModel => BindingContext as MyBenefitsPageViewModel;

        public MyBenefitsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            // Invoked when the ObservableCollection of benefit groups changes
            BaseMyBenefitsPageViewModel.OnListChanged += OnListChanged;
            // The events are static, so the tile handler is attached only once a binding context
            // exists, because the handler reads ViewModel while building tiles.
            this.BindingContextChanged += (sender, e) =>
            {
               if(this.BindingContext != null)
               {
                    // Removing before adding keeps exactly one subscription when the binding
                    // context changes more than once.
                    BaseMyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;
                    BaseMyBenefitsPageViewModel.OnBenefitListChange += OnBenefitsListChanged;
               }
            };
        }
        private async void OnListChanged(ObservableCollection<MobileBenefitGroup> benefits)
        {
            await BeginInvokeOnMainThreadAsync(benefits);
        }

        /// <summary>
        /// The returned task completes only after the main thread reaches the queued callback, so
        /// awaiting it waits until earlier queued UI work has run.
        /// </summary>
        public System.Threading.Tasks.Task BeginInvokeOnMainThreadAsync(ObservableCollection<MobileBenefitGroup> benefits)
        {
            var tcs = new System.Threading.Tasks.TaskCompletionSource<object>();

            Device.BeginInvokeOnMainThread(() => {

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
        public string CellSelected
        {
            get { return _cellSelected; }
            set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (_cellSelected != value)
                {
                    _cellSelected = value;
                    OnPropertyChanged("CellSelected");
                }
            }
        }
        string _cellSelected;
        /// <summary>
        /// Highlights the tapped future-benefit row and broadcasts the part of its command
        /// parameter before the first "-".
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {

                // Every row is reset to the unselected colours first, so only the tapped row stays
                // highlighted.
                var FutureBenefits = ViewModel.Futurebenefits;
                foreach (MobileBenefitList item in FutureBenefits)
                {
                    item.BackgroundColorFrame = ViewModel.LightBorderColor;
                    item.BorderColorFrame = ViewModel.PlaceholderTextColor;
                }

                ((sender as Grid).BindingContext as MobileBenefitList).BackgroundColorFrame = ViewModel.EntryColorBackground;
                ((sender as Grid).BindingContext as MobileBenefitList).BorderColorFrame = ViewModel.NavigationBarBackground;

                // The value is read from the tapped Grid's first gesture recognizer, so that
                // recognizer must be the TapGestureRecognizer carrying the parameter.
                var futurebenefitsDate = ((View)sender as Grid).GestureRecognizers[0] as TapGestureRecognizer;
                var futurebenefitsToPass = ((object)futurebenefitsDate.CommandParameter).ToString();


                // For a parameter "12-3" the split yields "12"; a parameter with no "-" is sent
                // whole.
                string dateSelected = futurebenefitsToPass.Split(new string[] { "-" }, StringSplitOptions.None)[0];
                // Subscribers must listen with sender type string and message "DateSelected" to
                // receive this.
                MessagingCenter.Send<string, string>("FutureDateSelect", "DateSelected", dateSelected);

            }
            catch(Exception error)
            {
                string error2 = error.Message;

            }
        }
        public MobileAppointment BenefitSelected
        {
            get { return _benefitSelected; }
            set
            {
                if (_benefitSelected != value)
                {
                    _benefitSelected = value;
                    OnPropertyChanged("BenefitSelected");
                }
            }
        }
        MobileAppointment _benefitSelected;

        string _alertMessage;
        public string AlertMessage
        {
            get { return _alertMessage; }
            set
            {
                // Every assignment shows an alert, including one that repeats the current message.
                _alertMessage = value;
                OnPropertyChanged("AlertMessage");

                // TextInfo and TextOK are indexed by LangNum to pick the strings for the current
                // language.
                DisplayAlert(TextInfo[LangNum], _alertMessage, TextOK[LangNum]);
            }
        }

        public string ViewModelString
        {
            get { return (string)GetValue(ViewModelStringProperty); }
            set
            {
                SetValue(ViewModelStringProperty, value);
                // The alert shows the value just stored through the bindable property.
                DisplayAlert(TextInfo[LangNum], ViewModelString, TextOK[LangNum]);
            }
        }

        #region Button Background Color Change Helpers
        public Color ButtonBackgroundColor { get; set; }

        protected void Invoke(VisualElement visual)
        {
            var button = visual as Button;

            if (button == null)
                return;

            var backgroundColor = ButtonBackgroundColor;
            button.BackgroundColor = ButtonBackgroundColor;
        }
        #endregion
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so DefaultMenuNavigation alone decides where
            // the user goes.
            DefaultMenuNavigation();
            return true;
        }
        private void NextMonth_Pressed(object sender, EventArgs e)
        {

        }

        private void NextMonth_Released(object sender, EventArgs e)
        {

        }

        private void PreviousMonth_Pressed(object sender, EventArgs e)
        {

        }

        private void PreviousMonth_Released(object sender, EventArgs e)
        {

        }

        protected override void OnAppearing()
        {
            // OnAppearing can run many times, so each handler is removed before it is added to
            // keep a single subscription.
            BaseMyBenefitsPageViewModel.OnListChanged -= OnListChanged;
            BaseMyBenefitsPageViewModel.OnListChanged += OnListChanged;
            if (BindingContext != null)
            {
                BaseMyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;
                BaseMyBenefitsPageViewModel.OnBenefitListChange += OnBenefitsListChanged;
            }
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Detaching here stops the static events from rebuilding this page while it is hidden.
            BaseMyBenefitsPageViewModel.OnListChanged -= OnListChanged;
            BaseMyBenefitsPageViewModel.OnBenefitListChange -= OnBenefitsListChanged;
        }
        /// <summary>
        /// Rebuilds the tile area from benefitItems, replacing whatever BaseLayout held; a null
        /// list leaves the page unchanged.
        /// </summary>
        private async void OnBenefitsListChanged(ObservableCollection<MobileBenefit> benefitItems)
        {
            var config = Xamarin.Forms.DependencyService.Get<IConfiguration>();
            var layout = new WrapLayoutLatest
            {
                RowSpacing = 10,
                ColumnSpacing = 10,
                Padding = new Thickness(5, Device.OnPlatform(5,5,5), 5, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            if (benefitItems == null)
                return;
            if (benefitItems.Count == 0){
                // An empty list only clears the existing children; a non-empty list replaces
                // them with its label and scroll view.
                BaseLayout.Children.Clear();
                return;
            }
            foreach (var benefitItem in benefitItems)
            {
                // FontMediumSize and FontNormalSize must hold integer strings, because Int32.Parse
                // throws on anything else.
                IThemeManager themeManager = DependencyService.Get<IThemeManager>();
                Label _textLink = new Label
                {
                    TextColor = themeManager.TextFieldEntryTextColor,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    FontSize = Device.RuntimePlatform == Device.Android ? Int32.Parse(themeManager.FontMediumSize) : Int32.Parse(themeManager.FontNormalSize),
                    Text = System.Threading.Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(benefitItem.FoodDescription.ToLower()),
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 3,
                    Margin = new Thickness(5, 0, 5, 5)
                };
                // Quantity label stacks the remaining amount in the large font above the package
                // size, separated by a 2-point line break.
                Label _remainingQuantityDesc = new Label
                {
                    TextColor = BaseThemeManager.BenefitQtyUOMColor,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = (double)ViewModel.FontSize,
                    FontFamily = themeManager.FontFamilyMedium,
                    Margin = new Thickness(5, 5, 10, 0),
                    FormattedText = new FormattedString
                    {
                        Spans = {
                                    new Span {
                                        Text = benefitItem.RemainingQuantityString,
                                        FontSize = (double)ViewModel.FontSizeXLarge,
                                        FontAttributes = FontAttributes.None,
                                        FontFamily = themeManager.FontFamilyMedium
                                        },
                                    new Span {
                                        Text = System.Environment.NewLine,
                                        FontSize = 2
                                        },
                                    new Span {
                                        Text = benefitItem.FoodPackageSize,
                                        FontSize = (double)ViewModel.FontSize,
                                        FontAttributes = FontAttributes.None,
                                        FontFamily = themeManager.FontFamilyMedium
                                        }
                                  }
                    }
                };
                // The icon is loaded from a fixed base path joined with IconImage.
                ImageSource imagesource = ImageSource.FromUri(new Uri("https://app-qa.example/mobileservice/Resources/Resources/" + benefitItem.IconImage));
                Image cachedImage = new Image
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Aspect = Aspect.AspectFit,
                    Margin = new Thickness(5, 5, 5, 5),
                    Source = imagesource
                };
                Image _circle = new Image
                {

                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit,
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Margin = new Thickness(5, 0, 0, 0),
                    Source = config.EnableCircleImage ? "circle_white.png" : ""
                };
                RoundedCornerView ImageFrame = new RoundedCornerView
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BorderWidth = 1,
                    BackGroundColor = ViewModel.FrameBackgroundColor,
                    RoundedCornerRadius = BaseThemeManager.Size10D,
                    WidthRequest = 120,
                    HeightRequest = 120,
                    BorderColor = ViewModel.NavigationBarBackground
                };
                // Two columns (star, auto) and three rows (star, star, auto): the circle and icon
                // share column 0 across rows 0–1, the quantity fills column 1 across rows 0–1, and
                // the description spans both columns in row 2.
                Grid grid = new Grid
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 5,
                    BackgroundColor = ViewModel.BenefitCellColor,
                    ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                                new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) }
                            },
                    RowDefinitions =
                            {
                                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                                new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) }
                            }
                };
                ImageFrame.Children.Add(grid);
                grid.Children.Add(_circle, 0, 0);
                Grid.SetRowSpan(_circle, 2);
                Grid.SetColumnSpan(_circle, 1);
                grid.Children.Add(cachedImage, 0, 0);
                Grid.SetRowSpan(cachedImage, 2);
                Grid.SetColumnSpan(cachedImage, 1);
                grid.Children.Add(_textLink, 0, 2);
                Grid.SetRowSpan(_textLink, 1);
                Grid.SetColumnSpan(_textLink, 2);
                grid.Children.Add(_remainingQuantityDesc, 1, 0);
                Grid.SetRowSpan(_remainingQuantityDesc, 2);
                Grid.SetColumnSpan(_remainingQuantityDesc, 1);
                // On Android, child order sets drawing order, so the icon is sent to the bottom of
                // the stack and the description brought to the top.
                Device.BeginInvokeOnMainThread(() =>
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                grid.LowerChild(cachedImage);
                                grid.RaiseChild(_textLink);
                            }
                        });

                var _mainLayout = new StackLayout()
                {
                    WidthRequest = 120,
                    HeightRequest = 120,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0),
                    Spacing = 0,

                    Children = {
                                ImageFrame
                            }
                };
                // If zero remaining balence
                if (config.EnableZeroRemainingBenefitBalence)
                {
                    // With this option on, a tile is dimmed to 30% opacity when the quantity is
                    // zero or its text ends in a standalone "0.00" amount.
                    if (benefitItem.RemainingQuantity.Equals(decimal.Zero) || Regex.IsMatch(benefitItem.RemainingQuantityString, @"(^|[^0-9])0\.00$"))
                    {
                        _mainLayout.Opacity = 0.3;
                    }
                }
                var sl_tap = new TapGestureRecognizer();
                // The benefit rides on the gesture as its parameter, so each tile's handler gets
                // its own item rather than the loop variable.
                sl_tap.CommandParameter = benefitItem;
                sl_tap.Tapped += (s, e) =>
                {
                    MobileBenefit benefit = (MobileBenefit)((TappedEventArgs)e).Parameter;
                    ViewModel.BenefitSelectedWithParameterCommand.Execute(benefit);
                };
                _mainLayout.GestureRecognizers.Add(sl_tap);


                layout.Children.Add(_mainLayout);
                // Awaiting this empty background task makes the method yield after each tile
                // before the next one is built.
                await Task.Factory.StartNew(() =>
                {
                });


            }

            // Top margin is 0 when the current-month section is visible and 4 otherwise, identical
            // on every platform.
            scrollView = new ScrollView { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, Content = layout, Margin = ViewModel.StackLayoutVisibleCurrent == true ? new Thickness(0, Device.OnPlatform(0,0,0), 0, 0) : new Thickness(0, Device.OnPlatform(4,4,4), 0, 0)};

            if (ViewModel != null)
            {
                // Both busy flags are cleared once the tiles are built, so the view model's
                // loading state ends here.
                ViewModel.IsCurrentMonthsBusy = false;
                ViewModel.IsFutureBenefitsBusy = false;
            }

            Label ClickLabel = new Label{Text = TextTapForBenefitsDisplay[LangNum], TextColor = Color.Black,HorizontalOptions = LayoutOptions.Center,Padding = new Thickness(5)};
            // Old content is cleared just before the new label and scroll view are added, so the
            // swap happens in one step.
            BaseLayout.Children.Clear();
            BaseLayout.Children.Add(ClickLabel);
            BaseLayout.Children.Add(scrollView);
        }
    }
}
