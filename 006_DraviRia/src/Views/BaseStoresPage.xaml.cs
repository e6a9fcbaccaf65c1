/*
 * Runs a store-finder page that lays an address search, store list and radius slider over a map
 * drawn behind them. The page subscribes its handlers to static events on BaseStoresPageViewModel
 * when a binding context arrives and when it appears, and removes them when it disappears. Through
 * those events the view model re-centers the map, redraws pins from MapStores, moves the slider
 * and asks for a call-or-directions choice for a store. The radius travels both ways through a
 * power curve: slider moves are debounced for 500 ms before the mile value is written to the view
 * model. The location and the typed address are also written into CurrentUserSingleton.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Flurry.Analytics;
using Newtonsoft.Json;
using Config;
using Enums;
using DraviRia.Extensions;
using Interfaces;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using ExtendedViews;
using IContainer = Autofac.IContainer;
using System.Net.Http;
using DalsaNor.Interfaces;
using IConfiguration = Interfaces.IConfiguration;

namespace DraviRia.Views
{
    public partial class BaseStoresPage : BaseGradientContentPage
    {
        /// <summary>
        /// Built in the constructor and placed in StoresGrid; every later camera move and pin
        /// refresh goes through this instance.
        /// </summary>
        private ExtendedMap _map;
        private ToolbarItem item;
        /// <summary>
        /// Last radius in miles, kept as text; read through CurrentDistance, which turns null into
        /// "0".
        /// </summary>
        string _currentDistance;
        /// <summary>
        /// Whether the last accepted update was centered on the user's own location; used with the
        /// radius to skip repeated updates.
        /// </summary>
        bool _currentlocation;
        /// <summary>
        /// Swapped and cancelled on each nonzero slider move, so only the last move in a 500 ms
        /// quiet spell reaches the view model.
        /// </summary>
        private CancellationTokenSource throttleCts = new CancellationTokenSource();

        public BaseStoresPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            // The first view is centered on the configured default location, two miles wider than
            // the default store radius.
            var spot = MapSpan.FromCenterAndRadius(
            DependencyService.Get<IConfiguration>().DefaultMapLocation, Distance.FromMiles(BaseConfiguration.DefaultStoreRadius + 2));
            _map = new ExtendedMap(spot);
            _map.IsShowingUser = true;
            // Command wiring and event subscription wait for the binding context, since ViewModel
            // is null until then.
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {
                    _map.ShowDetailCommand = ViewModel.ShowDetailCommand;
                    _map.BusyCommand = ViewModel.BusyCommand;
                    _map.NotBusyCommand = ViewModel.NotBusyCommand;
                    _map.ShowMapDetailCommand = ViewModel.ShowMapDetailCommand;
                    // The events are static, so each handler is removed before it is added;
                    // re-binding or re-appearing then never doubles a subscription.
                    BaseStoresPageViewModel.OnListChange -= OnMasterTextChanged;
                    BaseStoresPageViewModel.OnListChange += OnMasterTextChanged;
                    BaseStoresPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
                    BaseStoresPageViewModel.OnCurrentLocationChange += OnMasterCurrentLocationChanged;
                    BaseStoresPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
                    BaseStoresPageViewModel.OnSliderValueChange += OnSliderValueChanged;
                    BaseStoresPageViewModel.OnShowDisplaySheet -= ShowDisplayActionSheet;
                    BaseStoresPageViewModel.OnShowDisplaySheet += ShowDisplayActionSheet;
                    if (DependencyService.Get<IConfiguration>().EnableHelpForStoreTypes)
                    {
                        // Clearing first leaves exactly one Help item however many times the
                        // binding context changes.
                        ToolbarItems.Clear();

                        item = new ToolbarItem
                        {
                            Name = "Help",
                            Icon = "question.png",
                            Order = ToolbarItemOrder.Primary,
                            Command = new Command(() => { ViewModel.QuestionMarkCommand.Execute(null); })
                        };
                        ToolbarItems.Add(item);
                        AccessibilityEffect.SetAccessibilityLabel(item, BaseConfiguration.TextNotifications[BaseConfiguration.LangNum]);
                    }
                }
            };
            // Spans columns 0 to 2 and rows 0 to 3; LowerChild then moves the map behind the other
            // grid children so the controls stay on top.
            StoresGrid.Children.Add(_map, 0, 3, 0, 4);
            StoresGrid.LowerChild(_map);
            AccessibilityEffect.SetInAccessibleTree(CurrentLocationVoiceoverImage, false);
            // Spoken labels are built from per-language text arrays indexed by
            // BaseConfiguration.LangNum.
            AccessibilityEffect.SetAccessibilityLabel(CurrentLocationVoiceoverLocation, BaseConfiguration.TextUser[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextLocation[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Search, BaseConfiguration.TextSearch[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(Gradient, false);
            AccessibilityEffect.SetAccessibilityLabel(_map, BaseConfiguration.TextStores[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMap[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(_map, true);
            AccessibilityEffect.SetAccessibilityTraits(_map, AccessibilityTraitType.VIEW);
            AccessibilityEffect.SetAccessibilityLabel(MinimumRadius, BaseConfiguration.TextMinimum[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] + " " + "0" + " " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(MaximumRadius, BaseConfiguration.TextMaximum[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] +
                                                    " " + BaseConfiguration.MaxStoreRadius.ToString() + " " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(CurrentRadius, false);
            AccessibilityEffect.SetInAccessibleTree(SliderZoom, false);
            // Starts at zero miles; SliderValueChanged rewrites this label once a debounced value
            // is accepted.
            AccessibilityEffect.SetAccessibilityLabel(rangeslider, string.Format(BaseConfiguration.TextCurrent[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] + " " + "0" + " " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]));
        }

        /// <summary>
        /// Turns a mile value into a slider position in 0..1 as (value / MaxStoreRadius) raised to
        /// LogScaleFactor; with a maximum of 100 and a factor of 0.5, 25 miles gives sqrt(0.25) =
        /// 0.5.
        /// </summary>
        private void OnSliderValueChanged(int value)
        {
            rangeslider.Value = Math.Pow((double)value / BaseConfiguration.MaxStoreRadius, BaseConfiguration.LogScaleFactor);
        }

        /// <summary>
        /// Re-centers the map on a new location at the default radius plus two miles and records it
        /// in CurrentUserSingleton; any exception is swallowed.
        /// </summary>
        void OnMasterCurrentLocationChanged(Position currentLocation)
        {
            try
            {
                var definedLocation = currentLocation;
                CurrentUserSingleton.CurrentLocation = currentLocation;
                var spot = MapSpan.FromCenterAndRadius(
                      definedLocation, Distance.FromMiles(BaseConfiguration.DefaultStoreRadius + 2));
                if (_map != null)
                {
                    _map.MoveToRegion(spot);
                }
                else
                {
                    _map = new ExtendedMap(spot);
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Null until a BaseStoresPageViewModel is bound, and also null when the context is of
        /// another type.
        /// </summary>
        public BaseStoresPageViewModel ViewModel
        {
            get { return BindingContext as BaseStoresPageViewModel; }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext != null)
            {
                // Subscribes again on each appearance because OnDisappearing removes these
                // handlers; removing first keeps a single subscription.
                BaseStoresPageViewModel.OnListChange -= OnMasterTextChanged;
                BaseStoresPageViewModel.OnListChange += OnMasterTextChanged;
                BaseStoresPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
                BaseStoresPageViewModel.OnCurrentLocationChange += OnMasterCurrentLocationChanged;
                BaseStoresPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
                BaseStoresPageViewModel.OnSliderValueChange += OnSliderValueChanged;
                BaseStoresPageViewModel.OnShowDisplaySheet -= ShowDisplayActionSheet;
                BaseStoresPageViewModel.OnShowDisplaySheet += ShowDisplayActionSheet;
            }
        }

        protected override void OnDisappearing()
        {
            // Without this removal the static events would keep calling a page that is off screen
            // and keep it reachable.
            BaseStoresPageViewModel.OnListChange -= OnMasterTextChanged;
            BaseStoresPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
            BaseStoresPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
            BaseStoresPageViewModel.OnShowDisplaySheet -= ShowDisplayActionSheet;
            base.OnDisappearing();
        }

        /// <summary>
        /// Applies a list update from the view model: moves the camera to the given location at the
        /// range plus two miles, then redraws the pins from ViewModel.MapStores.
        /// </summary>
        public void BeginInvokeOnMainThreadAsync(ObservableCollection<IMapModel> pinsList, Position currentLocation, string distanceRange, bool isUserLocation)
        {
            // The parsing happens before the try block, so a range that is not a whole number
            // throws to the caller.
            if (int.Parse(distanceRange) == 0 && int.Parse(CurrentDistance) == 0)
            {
                return;
            }
            // Example: a stored "5" and a new "5" with the same user-location flag skip the
            // update; changing either the range or the flag lets it through.
            if (int.Parse(CurrentDistance) == int.Parse(distanceRange) && CurrentLocation == isUserLocation)
            {
                return;
            }
            // Stored before the move, so an exception later on still leaves the new radius in
            // place.
            CurrentDistance = distanceRange;
            int delay = 0; // default set to 0 as it is resulting in wrong location for ios. for android was set to 500.
            try
            {
                var definedLocation = currentLocation;
                CurrentUserSingleton.CurrentLocation = currentLocation;
                var spot = MapSpan.FromCenterAndRadius(
                      definedLocation, Distance.FromMiles(int.Parse(CurrentDistance) + 2));
                _map.MoveToRegion(spot);
                CurrentLocation = isUserLocation;
                // Centering on the user's own location clears any typed search address.
                if (isUserLocation)
                {
                    AddressSearch.Text = "";
                }
                // The delayed work runs off the UI thread, so the pin refresh is posted back to
                // the main thread; IsBusy is raised around the redraw.
                Task.Delay(delay).ContinueWith((_) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ViewModel.IsBusy = true;
                        _map.UpdatePins(ViewModel.MapStores);
                        ViewModel.IsBusy = false;
                    });
                }); //Xamarin bug on IOS where UpdatePins is not updating it in the first run. Works if we delay it a bit.
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handler for OnListChange; it passes everything unchanged to
        /// BeginInvokeOnMainThreadAsync.
        /// </summary>
        void OnMasterTextChanged(ObservableCollection<IMapModel> pinsList, Position currentLocation, string distanceRange, bool isUserLocation)
        {
            BeginInvokeOnMainThreadAsync(pinsList, currentLocation, distanceRange, isUserLocation);
        }

        /// <summary>
        /// Has the collection-changed signature, ignores the event details and redraws every pin
        /// from MapStores.
        /// </summary>
        void UpdatePins(object sender, NotifyCollectionChangedEventArgs e)
        {
            _map.UpdatePins(ViewModel.MapStores);
        }

        public string CurrentDistance
        {
            // Falls back to "0" so the int.Parse calls work before any range has been set.
            get { return _currentDistance ?? "0"; }
            set
            {
                _currentDistance = value;
                // Raises a change notification, which the CurrentLocation setter does not.
                OnPropertyChanged("CurrentDistance");
            }
        }
        public bool CurrentLocation
        {
            get
            {
                return _currentlocation;
            }
            set { _currentlocation = value; }
        }

        /// <summary>
        /// The typed address goes into the shared singleton first so it is in place when the search
        /// button's command runs.
        /// </summary>
        void Entry_Completed(object sender, EventArgs e)
        {
            CurrentUserSingleton.GeoAddress2 = AddressSearch.Text;
            SearchDone.Command.Execute(null);
        }

        /// <summary>
        /// A tap on a store in the list does what a tap on its pin does: the call and directions
        /// choices.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // A tap made while no view model is bound does nothing.
            ViewModel?.ShowDetailCommand.Execute(e.Item);
        }

        void SliderValueChanged(object sender, EventArgs e)
        {
            // Zero is written straight away with no debounce, so the list can drop to zero miles
            // at once.
            if (rangeslider.Value == 0)
            {
                ViewModel.SomeAccurateValue = 0;
            }
            else
            {
                //Increase while moving fast
                Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
                // Each new move cancels the earlier delay; OnlyOnRanToCompletion skips
                // continuations of cancelled delays, and the captured context runs the surviving
                // one on the UI thread, where rangeslider can be read.
                Task.Delay(TimeSpan.FromMilliseconds(500), throttleCts.Token).ContinueWith((a) =>
                {
                    // Reverses the curve: position raised to LogValueFactor, times MaxStoreRadius,
                    // rounded up; with a factor of 2 and a maximum of 100, position 0.5 gives 25
                    // miles. This gets back the value set through OnSliderValueChanged only when
                    // LogValueFactor is the reciprocal of LogScaleFactor.
                    var differenceString = string.Format("{0}", Math.Ceiling(Math.Pow(rangeslider.Value, BaseConfiguration.LogValueFactor) * BaseConfiguration.MaxStoreRadius));
                    decimal someAccurateValue;
                    if (decimal.TryParse(differenceString, out someAccurateValue))
                    {
                        this.ViewModel.SomeAccurateValue = someAccurateValue;
                        AccessibilityEffect.SetAccessibilityLabel(rangeslider, string.Format("{0} {1} {2} {3}", BaseConfiguration.TextCurrent[BaseConfiguration.LangNum], BaseConfiguration.TextRadius[BaseConfiguration.LangNum],
                                                            decimal.Ceiling(this.ViewModel.SomeAccurateValue), BaseConfiguration.TextMiles[BaseConfiguration.LangNum]));
                    }
                }, CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Chooses what a store tap offers. On iOS it dials at once, or shows an alert when there
        /// is no usable number; on other platforms it opens an action sheet.
        /// </summary>
        public async void ShowDisplayActionSheet(IMapModel selectedItem)
        {
            string phonenumber = null;
            if (!string.IsNullOrEmpty(selectedItem.PhoneNumber))
            {
                phonenumber = selectedItem.PhoneNumber.Trim();
            }
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Blank numbers and these fixed placeholder patterns all count as having no phone
                // number; the alert names the store by the first line of its Name.
                if (string.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    await Application.Current.MainPage.DisplayAlert("", BaseConfiguration.TextNophonenumberavailablefor[BaseConfiguration.LangNum] + " " + selectedItem.Name.Split(new char[] { '\n' })[0], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else
                {
                    if (ViewModel != null)
                    {
                        ViewModel.OnCallCommandPress(phonenumber);
                    }
                }
            }
            else
            {
                string selectedAction = null;
                // Without a usable number the sheet offers Directions only; otherwise it offers
                // Directions and Call.
                if (string.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    selectedAction = await Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split(new char[] { '\n' })[0], BaseConfiguration.TextCancel[BaseConfiguration.LangNum], null, BaseConfiguration.TextDirections[BaseConfiguration.LangNum]);
                }
                else
                {
                    selectedAction = await Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split(new char[] { '\n' })[0], BaseConfiguration.TextCancel[BaseConfiguration.LangNum], null, BaseConfiguration.TextDirections[BaseConfiguration.LangNum], BaseConfiguration.TextCall[BaseConfiguration.LangNum]);
                }
                // The choice is matched by prefix against the localized labels; Cancel, or a sheet
                // closed with no choice, matches neither and does nothing.
                if (!string.IsNullOrEmpty(selectedAction))
                {
                    //If the action is cancel, nothing will happend
                    if (selectedAction.StartsWith(BaseConfiguration.TextCall[BaseConfiguration.LangNum]))
                    {
                        if (ViewModel != null)
                        {
                            ViewModel.OnCallCommandPress(phonenumber);
                        }
                    }
                    else if (selectedAction.StartsWith(BaseConfiguration.TextDirections[BaseConfiguration.LangNum]))
                    {
                        if (ViewModel != null)
                        {
                            ViewModel.OnMapCommandPress(selectedItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returning true stops the platform's default back handling: with no signed-in user the
        /// root navigation stack is popped, otherwise DefaultMenuNavigation runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                DefaultMenuNavigation();
            }
            return true;
        }
    }
}
