/*
 * Builds and refreshes a page of benefit tiles for the benefits view model. The page listens to
 * static events on BaseMyBenefitsPageViewModel. When the benefit list changes,
 * OnBenefitsListChanged throws away the current content of BaseLayout and rebuilds a wrapping
 * layout of 120x120 tiles, each showing an icon, the remaining amount and a description. Tapping a
 * tile sends its benefit to the view model's selection command. The benefit-list handler is
 * attached on binding-context change and on appearing, and detached on disappearing. A separate
 * tap handler highlights one entry of the view model's future-benefits list and broadcasts its key
 * through MessagingCenter.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Autofac;
using Core;
using DataObjects;
using ExtendedViews;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using DraviRia;
using DraviRia.Config;
using DraviRia.Enums;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using DraviRia.MobileServiceAgent;
using DraviRia.ViewModels;
using DalsaNor;
using DalsaNor.Helpers;
using Xamarin.Forms;


namespace RALRIVEL.Views
{
    public partial class MyBenefitsPage : BaseGradientContentPage
    {
        /// <summary>
        /// Yields null when the binding context is unset or of another type; the members below that
        /// use it expect it to be set.
        /// </summary>
        private BaseMyBenefitsPageViewModel ViewModel => BindingContext as BaseMyBenefitsPageViewModel;
        /// <summary>
        /// Holds the scroll view built by the latest OnBenefitsListChanged run; each run replaces
        /// it.
        /// </summary>
        ScrollView scrollView;
        string _cellSelected;
        MobileAppointment _benefitSelected;
        string _alertMessage;

        /// <summary>
        /// Backs ViewModelString with an empty-string default and one-way binding.
        /// </summary>
        public static readonly BindableProperty ViewModelStringProperty = BindableProperty.Create("ViewModelString", typeof(string), typeof(MyAppointmentsPage), "",BindingMode.OneWay);
        public MyBenefitsPage(Interfaces.IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            // The static list-changed event is subscribed here once per page instance and is not
            // tied to appearing or disappearing like the benefit-list event below.
            BaseMyBenefitsPageViewModel.OnListChanged += OnListChanged;

            BindingContextChanged += (sender, e) =>
            {
                // Removing before adding keeps at most one copy of the handler attached, since a
                // static multicast event would otherwise call it once per subscription;
                // OnAppearing repeats the same pattern.
                if (BindingContext != null)
                {
                    (BaseMyBenefitsPageViewModel.OnBenefitListChange) -= OnBenefitsListChanged;
                    (BaseMyBenefitsPageViewModel.OnBenefitListChange) += OnBenefitsListChanged;
                }
            };
        }

        private async void OnListChanged(ObservableCollection<MobileBenefitGroup> benefits)
        {
            // Awaits a task that completes once a callback has run on the main thread.
            await BeginInvokeOnMainThreadAsync(benefits);
        }
       
        /// <summary>
        /// Wraps Device.BeginInvokeOnMainThread in a task: the TaskCompletionSource is completed
        /// inside the posted callback, so awaiting the result waits until the main thread has run
        /// it, and an exception there faults the task instead of being thrown.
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
                 catch (Exception ex)
                 {
                     tcs.SetException(ex);
                 }
             });
            return tcs.Task;
        }

        /// <summary>
        /// Highlights the tapped entry of the future-benefits list: every frame is first reset to
        /// the light background and placeholder border, then only the tapped one gets the entry
        /// background and navigation-bar border.
        /// </summary>
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            try
            {

                foreach (var frame in ViewModel.Futurebenefits)
                {
                    frame.BackgroundColorFrame = ViewModel.LightBorderColor;
                    frame.BorderColorFrame = ViewModel.PlaceholderTextColor;
                }

                // The sender must be a Grid whose binding context is a MobileBenefitList;
                // otherwise a null is dereferenced, the exception is caught below, and all frames
                // keep the reset colors.
                MobileBenefitList BenefitFrame = ((sender as Grid).BindingContext as MobileBenefitList);
                BenefitFrame.BackgroundColorFrame = ViewModel.EntryColorBackground;
                BenefitFrame.BorderColorFrame = ViewModel.NavigationBarBackground;



                // Takes the text before the first hyphen of the first gesture recognizer's command
                // parameter; for example, a parameter whose string form is "abc-def" sends "abc",
                // and one with no hyphen is sent whole.
                var check = ((TapGestureRecognizer)(((Grid)sender).GestureRecognizers[0])).CommandParameter.ToString().Split('-')[0];

                // Subscribers must use the same string sender type and the message name
                // "DateSelected" to receive the key.
                MessagingCenter.Send<string, string>("FutureDateSelect", "DateSelected", check);
            }
            catch (Exception ex) { var ss = ex.Message; }

        }

        public string CellSelected
        {
            get => _cellSelected;
            set
            {
                // Change notification is raised only when the text actually differs.
                if (_cellSelected != value)
                {
                    _cellSelected = value;
                    OnPropertyChanged("CellSelected");
                }
            }
        }

        public MobileAppointment BenefitSelected
        {
            get => _benefitSelected;
            set
            {
                // Casting both to object forces a reference comparison, so assigning a distinct
                // but equal appointment still notifies, while reassigning the same instance does
                // not.
                if ((object)_benefitSelected != (object)value)
                {
                    _benefitSelected = value;
                    OnPropertyChanged("BenefitSelected");
                }
            }
        }

        public string AlertMessage
        {

            get => _alertMessage;
            // Every assignment notifies and shows an alert, even when the value is unchanged; the
            // title and button text come from localized arrays indexed by the current language
            // number.
            set
            {
                _alertMessage = value;
                OnPropertyChanged("AlertMessage");
                DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], _alertMessage, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }


        public string ViewModelString
        {
            get => (string)GetValue(ViewModelStringProperty);
            // Only assignments through this property show the alert; values set by a binding go
            // straight through SetValue and skip it.
            set
            {
                SetValue(ViewModelStringProperty, value);
                DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], ViewModelString, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }

        public Color ButtonBackgroundColor { get; set; }

        /// <summary>
        /// Applies ButtonBackgroundColor only when the element is a Button; any other visual
        /// element is left unchanged.
        /// </summary>
        protected void Invoke(VisualElement visual)
        {
            var button = visual as Button;
            if (button == null)
            {
                return;
            }
            button.BackgroundColor = ButtonBackgroundColor;
        }
        /// <summary>
        /// Returning true consumes the hardware back press, so the platform does not pop the page;
        /// the page navigates through the default menu instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();
            return true;
        }

        public FormattedString FormattedDescription
        {
            get
            {
                return new FormattedString();
            }
            set
            {
            }
        }
        void NextMonth_Pressed(object sender, EventArgs e)
        {

        }

        void NextMonth_Released(object sender, EventArgs e)
        {

        }

        void PreviousMonth_Pressed(object sender, EventArgs e)
        {

        }

        void PreviousMonth_Released(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Re-attaches the benefit-list handler when the page shows again, since OnDisappearing
        /// detaches it; with no binding context nothing is attached.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext != null)
            {
                (BaseMyBenefitsPageViewModel.OnBenefitListChange) -= OnBenefitsListChanged;
                (BaseMyBenefitsPageViewModel.OnBenefitListChange) += OnBenefitsListChanged;
            }
        }

        protected override void OnDisappearing()
        {
            // Detached here so that list changes raised while the page is hidden do not rebuild
            // its layout.
            base.OnDisappearing();
            (BaseMyBenefitsPageViewModel.OnBenefitListChange) -= OnBenefitsListChanged;
        }

        /// <summary>
        /// Rebuilds the tiles from the given benefits. Null leaves the current content untouched,
        /// and an empty list clears BaseLayout. Otherwise one tile per benefit is added to a wrap
        /// layout, which then replaces BaseLayout's content inside a new ScrollView.
        /// </summary>
        private async void OnBenefitsListChanged(ObservableCollection<MobileBenefit> benefitItems)
        {
            var config = DependencyService.Get<Interfaces.IConfiguration>(DependencyFetchTarget.GlobalInstance);

            // The layout is created before the null and empty checks, so those early returns
            // simply discard it.
            var layout = new WrapLayoutLatest()
            {
                RowSpacing = 10,
                ColumnSpacing= 10,
		        Padding = new Thickness(5,Device.OnPlatform(0, 0, 0), 5, 10),
                HorizontalOptions=LayoutOptions.Center,
                VerticalOptions=LayoutOptions.Center
            };
            if (benefitItems is null)
            {
                return;
            }
            if (benefitItems.Count == 0)
            {
                BaseLayout.Children.Clear();
                return;
               
            }
            foreach (MobileBenefit group in benefitItems)
            {
                var iThemeManager = DependencyService.Get<Interfaces.IThemeManager>(DependencyFetchTarget.GlobalInstance);
                // FontNormalSize must parse as an integer, for example "14"; a value like "14.5"
                // makes int.Parse throw.
                var _textLink = new Label()
                {
                    TextColor = iThemeManager.TextFieldEntryTextColor,
                    VerticalOptions = Xamarin.Forms.LayoutOptions.StartAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontFamily = iThemeManager.FontFamily,
                    FontSize =int.Parse(iThemeManager.FontNormalSize),
                    Text = group.FoodShoppingListDescription?.Trim(),
                    VerticalTextAlignment = TextAlignment.Start,
                    MaxLines = 3,
                    Margin = new Thickness(5, 0, 5, 5),

                };

				// The amount label stacks the remaining quantity in extra-large type over the
				// package size, separated by a newline span whose 2-point font keeps the gap
				// between the two lines small.
				var lblBenefitAmount = new Label
				{
                    TextColor = Config.BaseThemeManager.BenefitQtyUOMColor,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = ViewModel.FontSize,
                    FontFamily = iThemeManager.FontFamilyMedium,
                    Margin = new Thickness(5, 5, 10, 0),
                    FormattedText = new FormattedString
                    {
                        Spans =
                        {
                               new Span
                               {
                                   Text = group.RemainingQuantityString,
                                   FontSize = ViewModel.FontSizeXLarge,
                                   FontAttributes = FontAttributes.None,
                                   FontFamily=iThemeManager.FontFamilyMedium
                               },
                               new Span
                               {
                                   Text = System.Environment.NewLine,
                                   FontSize=2.0
                               } ,
                               new Span
                               {
                                   Text=group.FoodPackageSize,
                                   FontSize=ViewModel.FontSize,
                                   FontAttributes=FontAttributes.None,
                                   FontFamily=iThemeManager.FontFamilyMedium,
                               }
                        }
                    }
                };

                var lblBenefitQty = new Label
                {
                    TextColor = Config.BaseThemeManager.BenefitQtyUOMColor,
                    VerticalOptions = LayoutOptions.Start,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    LineBreakMode = LineBreakMode.WordWrap,
                    FontSize = ViewModel.FontSizeXLarge,
                    FontFamily = iThemeManager.FontFamilyMedium,
                    Text = group.RemainingQuantityString,
                    Margin = new Thickness(5, 0, 10, 0),
                };
				var cachedImage = new Image()
                {
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    Aspect = Aspect.AspectFill,
                    Margin = new Thickness(0, 5, 0, 0),
                    Source=group.IconImage
                };


                // Circle backdrop image, chosen only when EnableCircleImage is set; it shares rows
                // 0–1 of column 0 with the icon and is added first, so it sits beneath it.
                var imageCustomback = new Image()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit,
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Margin = new Thickness(5, 0, 0, 0),
                    Source = config.EnableCircleImage ? "circle_white.png" :  ""
				};

                var _textLinkCell = new Button()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Margin = new Thickness(0, 0, 0, -4),
                    Opacity = 1.0,
                    CornerRadius = (int)Config.BaseThemeManager.Size10D
                };



                var frame = new RoundedCornerView()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BorderWidth = 1,
                    BackGroundColor = ViewModel.FrameBackgroundColor,
                    RoundedCornerRadius = Config.BaseThemeManager.Size10D,
                    WidthRequest = 120,
                    HeightRequest = 120,
                    BorderColor = ViewModel.NavigationBarBackground
                };
                
                // Column 0 takes the remaining width and column 1 fits the amount label; rows 0
                // and 1 split the free height equally for the images and the amount, and row 2
                // sizes to the description.
                var grid = new Grid()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    RowSpacing = 0,
                    ColumnSpacing = 5,
                    BackgroundColor = ViewModel.BenefitCellColor,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },//0
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) },//1
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },//0
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },//1
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) },//2
                               }
                };
                frame.Children.Add(grid);

                // Children added later draw above earlier ones in the same cell, so the add order
                // here sets the stacking: backdrop, then icon, then description and amount.
                grid.Children.Add(imageCustomback, 0, 0);
                Grid.SetRowSpan(imageCustomback, 2);
                Grid.SetColumnSpan(imageCustomback, 1);

                grid.Children.Add(cachedImage, 0, 0);
                Grid.SetRowSpan(cachedImage, 2);
                Grid.SetColumnSpan(cachedImage, 1);

                // The description spans both columns in the bottom row.
                grid.Children.Add(_textLink, 0, 2);
                Grid.SetRowSpan(_textLink, 1);
                Grid.SetColumnSpan(_textLink, 2);

                grid.Children.Add(lblBenefitAmount, 1, 0);
                Grid.SetRowSpan(lblBenefitAmount, 2);
                Grid.SetColumnSpan(lblBenefitAmount, 1);

                _textLinkCell.IsEnabled = false;

                // On Android the icon is sent to the back of the grid's z-order and the
                // description brought to the front; this is posted to the main thread, so it runs
                // after the current build step.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (Device.RuntimePlatform == "Android")
                    {
                        grid.LowerChild(cachedImage);
                        grid.RaiseChild(_textLink);
                    }
                });
                var cell = new StackLayout
                {
                    WidthRequest = 120,
                    HeightRequest = 120,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0, 0),
                    Spacing = 0,
                    Children =
                    {
                        frame
                    }
                };

                if (config.EnableZeroRemainingBenefitBalence)
                {
                    // A balance counts as empty when the number is 0 or the formatted amount before
                    // any unit is "0.00", for example "0.00 gal". Such tiles are dimmed to 30% but can still
                    // be tapped.
                    if (group.RemainingQuantity.Equals(0) || group.RemainingQuantityString.Trim().Split(' ')[0] == "0.00")
					{
                        cell.Opacity = 0.3;
                    }
				}

                // The benefit itself is the command parameter, so the tap handler reads it back
                // from TappedEventArgs.Parameter and passes that object to the view model's
                // selection command.
                var handler = new TapGestureRecognizer();
                handler.CommandParameter = group;
                handler.Tapped += (sender, e) =>
                {
                    var benefit = (Core.MobileBenefit)((TappedEventArgs)e).Parameter;
                    ViewModel.BenefitSelectedWithParameterCommand.Execute(benefit);
                };
                cell.GestureRecognizers.Add(handler);

				layout.Children.Add(cell);
                // Awaiting an empty task after each tile lets the method yield between tiles
                // instead of building the whole list in one uninterrupted pass.
                await Task.Factory.StartNew(() => { });
            }
            // The top margin is 0 when StackLayoutVisibleCurrent is true and 4 otherwise, with the
            // same value on every platform.
            scrollView = new ScrollView
            {
                VerticalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand,
                Content = layout,
                Margin = ViewModel.StackLayoutVisibleCurrent ? new Thickness(0, Device.OnPlatform(0, 0, 0), 0, 0) : new Thickness(0, Device.OnPlatform(4, 4, 4), 0, 0)
            };

            if (ViewModel != null)
            {
                // Both busy flags are cleared once all tiles are built.
                ViewModel.IsCurrentMonthsBusy = false;
                ViewModel.IsFutureBenefitsBusy = false;
            }
            // Replaces any earlier content of BaseLayout with the new ScrollView.
            BaseLayout.Children.Clear();
            BaseLayout.Children.Add(scrollView);
        }
    }
}
