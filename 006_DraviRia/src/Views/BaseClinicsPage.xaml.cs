/*
 * Drives a clinic-finder screen: a map of clinic pins behind the page's other controls, a radius
 * slider, an address search box and a per-clinic sheet for call, directions and e-mail. The view
 * model reaches the page through four static events. The page subscribes to them when its binding
 * context is set and again on appearing, and drops them on disappearing. The view model's commands
 * are handed to the map once the binding context arrives. A list change moves the map to the new
 * center and radius, then reloads every pin from the view model's clinic list on the main thread.
 * Slider moves are throttled and converted to miles for the view model, and radius values from the
 * view model are converted back to a slider position.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using System.Threading;
using System.Threading.Tasks;
using DalsaNor.Interfaces;
using DraviRia.Views;
using ExtendedViews;
using Interfaces;
using Config;
using DraviRia.Extensions.Views;
using System.Collections.ObjectModel;
using Enums;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member 'Type_or_Member'
namespace DraviRia.Views
{
    public partial class BaseClinicsPage : BaseGradientContentPage
    {
        /// <summary>
        /// Created and placed in the grid in the constructor; the event handlers below rely on it
        /// when they move the region or reload pins.
        /// </summary>
        private ExtendedMap _map;
        /// <summary>
        /// Radius in miles, as text, of the region last applied by BeginInvokeOnMainThreadAsync;
        /// read through CurrentDistance, which turns null into "0" so int.Parse works before the
        /// first update.
        /// </summary>
        private string _currentDistance;
        /// <summary>
        /// Whether the last applied region was centered on the user's own location; it is paired
        /// with the radius to skip repeated updates.
        /// </summary>
        private bool _currentlocation;
        /// <summary>
        /// Holds the token of the pending slider delay; each slider move swaps in a new source and
        /// cancels the old one.
        /// </summary>
        CancellationTokenSource throttleCts = new CancellationTokenSource();

        public BaseClinicsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            // The first region is the configured default position with a radius two miles beyond
            // the default clinic radius, the same two-mile margin used whenever the map is moved.
            MapSpan springHouse = MapSpan.FromCenterAndRadius(DependencyService.Get<IConfiguration>().DefaultMapLocation, Distance.FromMiles(BaseConfiguration.DefaultClinicRadius + 2));
            this._map = new ExtendedMap(springHouse);
            this._map.IsShowingUser = true;

            // The view model's commands can only be passed to the map once the binding context
            // exists, so this wiring waits for this event rather than running directly in the
            // constructor.
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {
                    _map.ShowDetailCommand = ViewModel.ShowDetailCommand;
                    _map.BusyCommand = ViewModel.BusyCommand;
                    _map.NotBusyCommand = ViewModel.NotBusyCommand;
                    _map.ShowMapDetailCommand = ViewModel.ShowMapDetailCommand;
                    _map.ShowEmailDetailCommand = ViewModel.ShowEmailDetailCommand;

                    // Remove before add so repeated binding-context changes do not attach the
                    // handler twice; these events are static, so they are removed in
                    // OnDisappearing and added again in OnAppearing.
                    BaseClinicsPageViewModel.OnListChange -= OnMasterTextChanged;
                    BaseClinicsPageViewModel.OnListChange += OnMasterTextChanged;

                    BaseClinicsPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
                    BaseClinicsPageViewModel.OnCurrentLocationChange += OnMasterCurrentLocationChanged;

                    BaseClinicsPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
                    BaseClinicsPageViewModel.OnSliderValueChange += OnSliderValueChanged;

                    BaseClinicsPageViewModel.OnShowDisplayActionSheet -= ShowDisplayActionSheet;
                    BaseClinicsPageViewModel.OnShowDisplayActionSheet += ShowDisplayActionSheet;

                }
            };

            // The map spans three columns and four rows from the top-left cell; LowerChild puts it
            // beneath the grid's other children so the search box and slider are drawn over it.
            ClinicsGrid.Children.Add(this._map, 0, 3, 0, 4);
            ClinicsGrid.LowerChild(this._map);

            // Decorative parts are hidden from screen readers, and the rest get labels built from
            // the localized text tables indexed by the current language.
            AccessibilityEffect.SetInAccessibleTree(CurrentLocationVoiceoverImage, false);
            AccessibilityEffect.SetAccessibilityLabel(CurrentLocationVoiceoverLocation, BaseConfiguration.TextUser[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextLocation[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Search, BaseConfiguration.TextSearch[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(Gradient, false);

            AccessibilityEffect.SetAccessibilityLabel(_map, BaseConfiguration.TextClinics[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMap[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetInAccessibleTree(_map, true);
            AccessibilityEffect.SetAccessibilityTraits(_map, AccessibilityTraitType.VIEW);

            // The end labels read a fixed 0 and the configured maximum radius in miles.
            AccessibilityEffect.SetAccessibilityLabel(MinimumRadius, BaseConfiguration.TextMinimum[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] + " 0 " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(MaximumRadius, BaseConfiguration.TextMaximum[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] + " " + BaseConfiguration.MaxClinicRadius + " " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(CurrentRadius, false);
            AccessibilityEffect.SetInAccessibleTree(SliderZoom, false);
            // Starts at 0 miles; SliderValueChanged rewrites this label with the current radius
            // after each settled move.
            AccessibilityEffect.SetAccessibilityLabel(rangeslider, string.Format(BaseConfiguration.TextCurrent[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextRadius[BaseConfiguration.LangNum] + " 0 " + BaseConfiguration.TextMiles[BaseConfiguration.LangNum]));
        }
        /// <summary>
        /// Converts a radius in miles from the view model into a slider position: (value /
        /// MaxClinicRadius) raised to LogScaleFactor, so 0 gives 0 and MaxClinicRadius gives 1.
        /// SliderValueChanged maps positions back to miles with LogValueFactor.
        /// </summary>
        private void OnSliderValueChanged(int value)
        {
            rangeslider.Value = Math.Pow(((double)value / BaseConfiguration.MaxClinicRadius), BaseConfiguration.LogScaleFactor);
        }
        /// <summary>
        /// Recenters the map on the new position with the default radius plus two miles and stores
        /// the position in CurrentUserSingleton. If the map is null, a new one is built with that
        /// region. Any exception is caught and ignored.
        /// </summary>
        private void OnMasterCurrentLocationChanged(Position currentLocation)
        {
            try
            {
                Position springHouse = currentLocation;
                CurrentUserSingleton.CurrentLocation = currentLocation;
                MapSpan region = MapSpan.FromCenterAndRadius(springHouse, Distance.FromMiles(BaseConfiguration.DefaultClinicRadius + 2));
                if (_map != null)
                {
                    _map.MoveToRegion(region);
                }
                else
                {
                    _map = new ExtendedMap(region);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Null when the binding context is missing or of another type; several handlers check for
        /// this before using it.
        /// </summary>
        public BaseClinicsPageViewModel ViewModel 
        {
            get { return this.BindingContext as BaseClinicsPageViewModel; }
        }

        /// <summary>
        /// Applies a list change from the view model by moving the map and then reloading the pins.
        /// It does nothing when both the new and the current radius are 0, or when the radius and
        /// the user-location flag both match the last applied ones. For example, distanceRange "10"
        /// moves the map to a 12-mile radius around currentLocation. The radius strings are parsed
        /// before the try block, so text that is not an integer throws to the caller.
        /// </summary>
        public void BeginInvokeOnMainThreadAsync(ObservableCollection<IMapModel> pinsList, Position currentLocation, string distanceRange, bool isUserLocation)
        {
            if (int.Parse(distanceRange) == 0 && int.Parse(CurrentDistance) == 0) return;
            if (int.Parse(CurrentDistance) == int.Parse(distanceRange) && CurrentLocation == isUserLocation) return;
            CurrentDistance = distanceRange;
            try 
            {
                MapSpan region = MapSpan.FromCenterAndRadius(currentLocation, Distance.FromMiles(int.Parse(CurrentDistance) + 2));
                CurrentUserSingleton.CurrentLocation = currentLocation;
                _map.MoveToRegion(region);
                CurrentLocation = isUserLocation;
                // Centering on the user's own location clears the typed address.
                if (isUserLocation)
                    AddressSearch.Text = "";
                // The reload is queued as a continuation and posted to the main thread, so it runs
                // after this method returns. IsBusy is true only around the synchronous UpdatePins
                // call. Pins come from ViewModel.MapClinics, not from the pinsList argument.
                Task.Delay(0).ContinueWith(_ =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ViewModel.IsBusy = true;
                        _map.UpdatePins(ViewModel.MapClinics);
                        ViewModel.IsBusy = false;
                    });
                });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handler for the static OnListChange event; passes its arguments through unchanged.
        /// </summary>
        void OnMasterTextChanged(ObservableCollection<IMapModel> pinsList, Position currentLocation, string distanceRange, bool isUserLocation)
        {
            BeginInvokeOnMainThreadAsync(pinsList, currentLocation, distanceRange, isUserLocation);
        }
        /// <summary>
        /// Collection-change handler that reloads all pins from the view model's clinic list,
        /// whatever kind of change occurred.
        /// </summary>
        void UpdatePins(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            _map.UpdatePins(ViewModel.MapClinics);
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public string CurrentDistance
        {
            get { return _currentDistance == null ? "0" : _currentDistance; }
            set
            {
                _currentDistance = value;
                OnPropertyChanged("CurrentDistance");
            }
        }

        public bool CurrentLocation
        {
            get { return _currentlocation; }
            set { _currentlocation = value; }
        }

        /// <summary>
        /// Shows the choices for a tapped clinic. On iOS there is no sheet: a missing or
        /// placeholder phone number gives an alert naming the clinic by the first line of its Name;
        /// otherwise the call starts at once. Elsewhere the sheet always offers Directions, adds
        /// Call when the number is usable, and adds Email only when there is also an e-mail
        /// address.
        /// </summary>
        public async void ShowDisplayActionSheet(IMapModel selectedItem)
        {
            string phonenumber = null;
            string ClinicEmail = null;

            if (!String.IsNullOrEmpty(selectedItem.PhoneNumber))
            {
                phonenumber = selectedItem.PhoneNumber.Trim();
            }

            if (!String.IsNullOrEmpty(selectedItem.email))
            {
                ClinicEmail = selectedItem.email;
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                // Empty strings and the listed placeholder patterns count as no number.
                if (String.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    await Application.Current.MainPage.DisplayAlert("", BaseConfiguration.TextNophonenumberavailablefor[BaseConfiguration.LangNum] + " " + selectedItem.Name.Split('\n')[0], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else
                {
                    if (ViewModel != null)
                        ViewModel.OnCallCommandPress(phonenumber);
                }
            }
            else
            {
                // On Android the second and third lines of Details, when present, replace the
                // phone number and e-mail taken from PhoneNumber and email. A Details text with
                // only two lines replaces just the phone number.
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (!string.IsNullOrEmpty(selectedItem.Details))
                    {
                        string[] values = selectedItem.Details.Split(new[] { "\n" }, StringSplitOptions.None);
                        if (values.Length > 1)
                        {
                            string deserialized;
                            deserialized = values[1];
                            phonenumber = deserialized.Trim();
                        }
                    }

                    if (!string.IsNullOrEmpty(selectedItem.Details))
                    {
                        string[] values = selectedItem.Details.Split(new[] { "\n" }, StringSplitOptions.None);
                        if (values.Length > 2)
                        {
                            string deserialized;
                            deserialized = values[2];
                            ClinicEmail = deserialized.Trim();
                        }
                    }
                }

                // Stays null or holds the Cancel text when the sheet is dismissed, which matches
                // none of the branches below.
                string actionPress = null;
                if (String.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    actionPress = await Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], BaseConfiguration.TextCancel[BaseConfiguration.LangNum], null, BaseConfiguration.TextDirections[BaseConfiguration.LangNum]);
                }
                else
                {
                    if (String.IsNullOrEmpty(ClinicEmail))
                    {
                        actionPress = await Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], BaseConfiguration.TextCancel[BaseConfiguration.LangNum], null, BaseConfiguration.TextDirections[BaseConfiguration.LangNum], BaseConfiguration.TextCall[BaseConfiguration.LangNum]);
                    }
                    else
                    {
                        actionPress = await Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], BaseConfiguration.TextCancel[BaseConfiguration.LangNum], null, BaseConfiguration.TextDirections[BaseConfiguration.LangNum], BaseConfiguration.TextCall[BaseConfiguration.LangNum], BaseConfiguration.TextEmail[BaseConfiguration.LangNum]);
                    }
                }
                // The chosen button is matched by prefix against the same localized labels used to
                // build the sheet.
                if (!String.IsNullOrEmpty(actionPress) && actionPress.StartsWith(BaseConfiguration.TextCall[BaseConfiguration.LangNum]))
                {
                    if (ViewModel != null)

                        ViewModel.OnCallCommandPress(phonenumber);
                }
                else if (!String.IsNullOrEmpty(actionPress) && actionPress.StartsWith(BaseConfiguration.TextDirections[BaseConfiguration.LangNum]))
                {
                    if (ViewModel != null)

                        ViewModel.OnMapCommandPress(selectedItem);

                }
                else if (!String.IsNullOrEmpty(actionPress) && actionPress.StartsWith(BaseConfiguration.TextEmail[BaseConfiguration.LangNum]))
                {
                    if (ViewModel != null)
                        ViewModel.OnEmailCommandPress(ClinicEmail);
                }

            }
        }

        #region Events

        /// <summary>
        /// The typed address is stored in CurrentUserSingleton.GeoAddress2 before the search
        /// button's command runs with a null parameter.
        /// </summary>
        private void Entry_Completed(object sender, EventArgs e)
        {
            CurrentUserSingleton.GeoAddress2 = AddressSearch.Text;
            SearchDone.Command.Execute(null);
        }

        /// <summary>
        /// A tap on a clinic in the list does what a tap on its pin does: the details with call,
        /// directions and e-mail.
        /// </summary>
        private void OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel?.ShowDetailCommand.Execute(e.Item);
        }

        /// <summary>
        /// Turns a slider move into a radius in miles for the view model. Position 0 sets 0 at
        /// once, without throttling. Any other position waits 500 ms, and each new move cancels the
        /// previous wait. Only a position left alone that long is converted, as the ceiling of the
        /// position raised to LogValueFactor, times MaxClinicRadius; position 1 gives exactly
        /// MaxClinicRadius.
        /// </summary>
        private void SliderValueChanged(object sender, EventArgs e)
        {
            if (rangeslider.Value == 0.0)
            {
                ViewModel.SomeAccurateValue = 0;
                return;
            }

            // Swaps in a fresh source and cancels the old one, which stops the earlier move's
            // delay; the token read on the next line belongs to the new source.
            Interlocked.Exchange(ref throttleCts, new CancellationTokenSource()).Cancel();
            // OnlyOnRanToCompletion skips the continuation when the delay is cancelled. The
            // captured synchronization context runs it on the thread that handled the move, so the
            // slider is read and the label is set there.
            Task.Delay(TimeSpan.FromMilliseconds(500), throttleCts.Token).ContinueWith(
                a =>
                {
                    var currvalue = String.Format("{0}", Math.Ceiling(Math.Pow(rangeslider.Value, BaseConfiguration.LogValueFactor) * BaseConfiguration.MaxClinicRadius));

                    decimal intval = 0;
                    // The double is formatted as text and parsed back as a decimal; if parsing
                    // fails, neither the view model nor the label is updated.
                    if (decimal.TryParse(currvalue, out intval))
                    {
                        ViewModel.SomeAccurateValue = intval;

                        AccessibilityEffect.SetAccessibilityLabel(rangeslider, string.Format("{0} {1} {2} {3}", BaseConfiguration.TextCurrent[BaseConfiguration.LangNum], BaseConfiguration.TextRadius[BaseConfiguration.LangNum],
                        decimal.Ceiling(ViewModel.SomeAccurateValue), BaseConfiguration.TextMiles[BaseConfiguration.LangNum]));
                    }

                },
                CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion,
                TaskScheduler.FromCurrentSynchronizationContext());
        }




        #endregion


        /// <summary>
        /// Subscribes again after OnDisappearing removed the handlers; removing before adding keeps
        /// a single subscription when the binding-context handler has already added them.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext != null)
            {
                BaseClinicsPageViewModel.OnListChange -= OnMasterTextChanged;
                BaseClinicsPageViewModel.OnListChange += OnMasterTextChanged;
                BaseClinicsPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
                BaseClinicsPageViewModel.OnCurrentLocationChange += OnMasterCurrentLocationChanged;
                BaseClinicsPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
                BaseClinicsPageViewModel.OnSliderValueChange += OnSliderValueChanged;
                BaseClinicsPageViewModel.OnShowDisplayActionSheet -= ShowDisplayActionSheet;
                BaseClinicsPageViewModel.OnShowDisplayActionSheet += ShowDisplayActionSheet;
            }
        }

        /// <summary>
        /// The events are static, so while subscribed they hold a reference to this page; removing
        /// the handlers here stops a hidden page from reacting.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            BaseClinicsPageViewModel.OnListChange -= OnMasterTextChanged;
            BaseClinicsPageViewModel.OnCurrentLocationChange -= OnMasterCurrentLocationChanged;
            BaseClinicsPageViewModel.OnSliderValueChange -= OnSliderValueChanged;
            BaseClinicsPageViewModel.OnShowDisplayActionSheet -= ShowDisplayActionSheet;
        }

        /// <summary>
        /// Without a signed-in user, the back button pops the root navigation stack; with one, it
        /// calls the base DefaultMenuNavigation. Returning true stops the platform's own back
        /// handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Extensions.CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }
            return true;
        }
    }
}
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member 'Type_or_Member'
