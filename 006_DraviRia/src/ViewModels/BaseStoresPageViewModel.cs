/*
 * Drives a store-locator map whose flow runs through a chain of events. A device location fix, an
 * address search or a command assigns MapCurrentLocation. That setter raises
 * OnCurrentLocationChange and starts GetStores, which fetches stores when RefreshStores is set and
 * rebuilds the pin cache. GetStores then raises OnSliderValueChange with a starting radius. When
 * the view feeds that value back into SomeAccurateValue, the matching pins are copied into
 * MapStores and OnListChange is raised. The four events are static, so every instance and every
 * subscriber shares them. IsBusyPins blocks a second fetch while one is running, and IsBusy stays
 * true as long as IsBusyPins is set.
 */
using Extensions;
using Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using SoldaRex.Models;
using Xamarin.Forms;
using System.Windows.Input;
using System.Globalization;
using Xamarin.Forms.Maps;
using SoldaRex.Exceptions;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using DalsaNor.Helpers;
using Core;
using Enums;
using Services;
using Factories;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model for the authorized stores map screen. Stores are fetched once per location
    /// change (GetNearbyAuthorizedStores, within the maximum radius) and cached in
    /// CustomPinsListMap. The slider value then chooses which cached pins go into MapStores.
    /// </summary>
    public class BaseStoresPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Built on every read from the current LangNum, so the refresh notifications pick up a
        /// language change. The two texts are joined with a single space character.
        /// </summary>
        public string TextEnterAddressZipForSearch => Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + ' ' +
            DependencyService.Get<IConfiguration>().GetTextAddressZipForSearch()[Config.BaseConfiguration.LangNum];

        /// <summary>
        /// These are the labels for the two ends of the slider: 0 and the configured maximum
        /// radius, in miles.
        /// </summary>
        public string Text0Miles => "0 " + Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum];
        public string TextMaxMiles => Config.BaseConfiguration.MaxStoreRadius.ToString() + " " + Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum];
        public string TextSlideToZoomInOut => Config.BaseConfiguration.TextSlideToZoomInOut[Config.BaseConfiguration.LangNum];

        /// <summary>
        /// Stores are fetched within the maximum radius, so the slider can filter locally without
        /// refetching.
        /// </summary>
        public string LocationRange => Config.BaseConfiguration.MaxStoreRadius.ToString();

        /// <summary>
        /// Every store type is shown on this screen.
        /// </summary>
        private bool[] FilterFlag = Enumerable.Repeat(true, 20).ToArray();

        /// <summary>
        /// Starts at the configured default and is recomputed by GetStores after each fetch.
        /// </summary>
        private int DefaultRadius = Config.BaseConfiguration.DefaultStoreRadius;

        public BaseStoresPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // GetStores, ShowError and the alerts use these fields for the web service, dialogs
            // and navigation.
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;
            // Starts empty, so an address search before typing takes the empty-address branch.
            AddressToSearch = "";
            Title = Config.BaseConfiguration.TextStores[Config.BaseConfiguration.LangNum];

            var myLocation = DependencyService.Get<IMyLocation>();
            // When no IMyLocation is registered, no location fix arrives. The map then waits for
            // an address search or a refresh with a valid MapCurrentLocation.
            if (myLocation != null)
            {
                // Only the first location fix is used, while CurrentLocation is still invalid.
                // Setting MapCurrentLocation starts a fetch.
                myLocation.locationObtained += (sender, e) =>
                {
                    if (!TELMEVOUtil.IsValid(CurrentLocation))
                    {
                        CurrentLocation = new Position(e.lat, e.lng);
                        IsUserCurrentLocation = true;
                        RefreshStores = true;
                        MapCurrentLocation = CurrentLocation;
                    }
                };
                // The handler is attached before the request, so a fix reported straight away
                // still reaches it.
                myLocation.ObtainMyLocation();
            }

            // "Refresh" and "Cleanup" are the subscriber keys, and "StoresPage" and
            // "StoresPageCleanup" are the message names. The sender and argument are ignored.
            MessagingCenter.Subscribe<string, string>("Refresh", "StoresPage", (sender, arg) => { refresh(); });
            MessagingCenter.Subscribe<string, string>("Cleanup", "StoresPageCleanup", (sender, arg) => { cleanup(); });
        }

        public BaseStoresPageViewModel()
        {
        }

        /// <summary>
        /// This empties the cached pins and the visible pins, so the next visit does not show
        /// stale data.
        /// </summary>
        private void cleanup()
        {
            // Both lists are cleared in place rather than replaced, so bound views see the
            // removals.
            if (CustomPinsListMap != null)
            {
                CustomPinsListMap.Clear();
            }
            if (MapStores != null)
            {
                MapStores.Clear();
            }
        }

        /// <summary>
        /// This reloads the texts and resets the slider to zero. If a map location is already
        /// known, it fetches again around the device location.
        /// </summary>
        public override void refresh()
        {
            FaTitle = Config.BaseConfiguration.TextStores[0];
            base.refresh();
            Title = Config.BaseConfiguration.TextStores[Config.BaseConfiguration.LangNum];
            OnPropertyChanged("TextEnterAddressZipForSearch");
            OnPropertyChanged("Text0Miles");
            OnPropertyChanged("TextMaxMiles");
            OnPropertyChanged("TextSlideToZoomInOut");
            // This resets the slider through SAV, which does not refilter the pins. If the value
            // is already 0, the setter's equality check makes this a no-op.
            SAV = decimal.Zero;
            // Without a valid map location nothing is fetched here; the first location fix starts
            // the fetch instead.
            if (TELMEVOUtil.IsValid(MapCurrentLocation))
            {
                // This gives a non-null, empty cache until GetStores replaces it.
                if (CustomPinsListMap == null)
                {
                    CustomPinsListMap = new List<IMapModel>();
                }
                IsUserCurrentLocation = true;
                AddressToSearch = "";
                RefreshStores = true;
                // When the device position is known the map returns to it. Otherwise the same
                // MapCurrentLocation is assigned again, which still starts GetStores because that
                // setter never compares values.
                MapCurrentLocation = TELMEVOUtil.IsValid(CurrentLocation) ? CurrentLocation : MapCurrentLocation;
            }
        }

        /// <summary>
        /// This fetches stores around currentLocation within range miles, when RefreshStores is
        /// set. Otherwise it re-uses the cached Stores. It rebuilds the pin cache, picks an initial
        /// slider radius, and pushes it out through OnSliderValueChange.
        /// </summary>
        private async void GetStores(Position currentLocation, string range)
        {
            // These steps run before the busy check, so even a call that is turned away empties
            // the visible pins and sets the slider to 0.
            if (MapStores != null)
            {
                MapStores.Clear();
            }
            OnSliderValueChange(0);
            // A call made while a fetch is running is dropped, not queued.
            if (IsBusyPins)
            {
                return;
            }
            IsBusyPins = true;

            var requestParams = new RequestParams();
            requestParams.Add("Token", "");
            // InvariantCulture keeps '.' as the decimal separator on every device locale, so 40.7
            // is sent as "40.7" and never as "40,7".
            requestParams.Add("Lat", currentLocation.Latitude.ToString(CultureInfo.InvariantCulture));
            requestParams.Add("Lng", currentLocation.Longitude.ToString(CultureInfo.InvariantCulture));
            // range is LocationRange, the maximum radius, so one fetch covers every slider
            // position.
            requestParams.Add("Distance", range);
            requestParams.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);

            try
            {
                // When RefreshStores is false, the Stores from the previous fetch are reused and
                // only the pins are rebuilt.
                if (RefreshStores)
                {
                    var stores = await _webservice.GetStores(requestParams, "GetNearbyAuthorizedStores", false, false);
                    // With no result, the map is still recentred on an empty store list. The
                    // exception then carries the not-available message to the catch blocks below.
                    if (stores == null)
                    {
                        Stores = new ObservableCollection<MobileAuthorizedStore>();
                        OnCurrentLocationChange(MapCurrentLocation);
                        throw new TELMEVONotAvailableException(Config.BaseMessages.StoresAreNotAvailable);
                    }
                    Stores = new ObservableCollection<MobileAuthorizedStore>(stores);
                }

                // The cache is rebuilt from Stores on every call, whether or not a new fetch ran.
                CustomPinsListMap = new List<IMapModel>();
                foreach (var store in Stores)
                {
                    var mapModel = new ClinicMapModel(store.Latitude, store.Longitude, store.StoreName, store.Address, store.PhoneNumber, null,
                        store.Distance, store.StoreType, store.FilterIndex, store.OperationHours1, store.OperationHours2, store.OperationHours3);
                    CustomPinsListMap.Add(mapModel);
                }

                // With no stores the slider starts at 0, otherwise at DefaultStoreRadius; it grows
                // while no store is within the radius, stopping at MaxStoreRadius.
                DefaultRadius = CustomPinsListMap.Count == 0 ? 0 : Config.BaseConfiguration.DefaultStoreRadius;
                // For example, with a default of 5 and a maximum of 50, if the first pin accepted
                // by DistanceRange is at radius 8, the loop runs 5, 6, 7, 8 and stops at 8.
                while (DefaultRadius > 0 && DefaultRadius < Config.BaseConfiguration.MaxStoreRadius && !CustomPinsListMap.Any(t => t.DistanceRange(DefaultRadius)))
                {
                    DefaultRadius++;
                }

                // Setting the slider makes the view feed the value back into SomeAccurateValue,
                // which builds MapStores.
                OnSliderValueChange(DefaultRadius);
            }
            catch (TELMEVOLoginException ex)
            {
                // A login failure returns to the root page and shows an alert, with no retry
                // offered.
                _error = ex;
                await _navigation.PopToRootAsync();
                ShowAlert(_error.Message, AlertType.ERROR);
            }
            catch (Exception ex)
            {
                // Any other failure, including the not-available case, goes to ShowError, which
                // offers a retry.
                _error = ex;
                ShowError();
            }
            finally
            {
                // Clearing RefreshStores here means later calls reuse the cached Stores unless a
                // caller sets the flag again.
                IsBusyPins = false;
                RefreshStores = false;
            }
        }

        /// <summary>
        /// The stored error is cleared after the dialog. A retry refetches around
        /// MapCurrentLocation.
        /// </summary>
        private async void ShowError()
        {
            if (_error == null) return;
            // DisplayAlert returns true when the user picks the Try again button and false for
            // Cancel.
            var tryAgain = await _dialogProvider.DisplayAlert(_error.Message, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            // The error is cleared before any retry, so a new failure during the retry is stored
            // fresh.
            _error = null;
            if (tryAgain)
            {
                RefreshStores = true;
                // The retry calls GetStores directly rather than assigning MapCurrentLocation, so
                // OnCurrentLocationChange is not raised again.
                GetStores(MapCurrentLocation, LocationRange);
            }
        }

        private string _distanceRange;
        public string DistanceRange
        {
            get
            {
                // Until a slider value has been formatted, the label reads 0 miles.
                if (string.IsNullOrEmpty(_distanceRange))
                {
                    return string.Format("0 {0}", Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum]);
                }
                else
                {
                    return string.Format("{0} {1}", _distanceRange, Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum]);
                }
            }
            set
            {
                // Change is raised only when the text differs. Slider values 3.2 and then 3.8 both
                // format to "4", so only the first one notifies.
                if (_distanceRange != value)
                {
                    _distanceRange = value;
                    OnPropertyChanged("DistanceRange");
                }
            }
        }

        private Position _currentLocation;
        public Position CurrentLocation
        {
            get => _currentLocation;
            set
            {
                // Position compares by value, so assigning the same coordinates raises no change.
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    OnPropertyChanged("CurrentLocation");
                }
            }
        }

        private bool _isUserCurrentLocation;
        public bool IsUserCurrentLocation
        {
            get
            {
                return _isUserCurrentLocation;
            }
            set
            {
                _isUserCurrentLocation = value;
                OnPropertyChanged("IsUserCurrentLocation");
            }
        }

        private Position _mapCurrentLocation;
        /// <summary>
        /// Every assignment, even of the same position, recentres the map and starts GetStores.
        /// </summary>
        public Position MapCurrentLocation
        {
            get => _mapCurrentLocation;
            set
            {
                _mapCurrentLocation = value;
                OnPropertyChanged("MapCurrentLocation");
                // The map is recentred before the fetch starts, so listeners see the new centre
                // first.
                OnCurrentLocationChange(MapCurrentLocation);
                GetStores(value, LocationRange);
            }
        }

        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers never meets
        /// null. Being static, it is shared by every instance of this class.
        /// </summary>
        public static event DalsaNor.Interfaces.PinsListChangeEventHandler OnListChange = delegate { };
        public static event DalsaNor.Interfaces.CurrentLocationEventHandler OnCurrentLocationChange = delegate { };
        public static event DalsaNor.Interfaces.SliderValueChangeEventHandler OnSliderValueChange = delegate { };
        public static event ShowDisplayActionSheetHandler OnShowDisplaySheet = delegate { };

        private decimal _someAccurateValue;
        /// <summary>
        /// The slider value in miles. The label is rounded up; the filter cast truncates. MapStores
        /// is rebuilt only when pins are cached.
        /// </summary>
        public decimal SomeAccurateValue
        {
            get => _someAccurateValue;
            set
            {
                // The equality check ends the round trip when the view echoes the same slider
                // value back.
                if (_someAccurateValue != value)
                {
                    _someAccurateValue = value;
                    OnPropertyChanged("SomeAccurateValue");
                    // For example, 4.2 shows the label "5" but filters with (int)4.2, which is 4.
                    DistanceRange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    var distancerange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    // With no cached pins, MapStores and listeners are left as they are.
                    if (CustomPinsListMap != null && CustomPinsListMap.Count > 0)
                    {
                        if (MapStores != null)
                        {
                            MapStores.Clear();
                        }
                        // A pin is kept only if it is inside the truncated radius and its type
                        // passes the FilterFlag array.
                        MapStores = new ObservableCollection<IMapModel>(CustomPinsListMap.Where(t => t.DistanceRange((int)_someAccurateValue)).Where(t => t.FilterFlag(FilterFlag)));
                        OnListChange(MapStores, MapCurrentLocation, distancerange, IsUserCurrentLocation);
                    }
                }
            }
        }

        /// <summary>
        /// This shares its backing field with SomeAccurateValue. Setting it moves the slider value
        /// and notifies listeners with the existing MapStores, without refiltering them.
        /// </summary>
        public decimal SAV
        {
            get => _someAccurateValue;
            set
            {
                // Both setters compare against the same field. So once a value has been set
                // through SAV, a later SomeAccurateValue assignment of that same value does
                // nothing and does not refilter.
                if (_someAccurateValue != value)
                {
                    _someAccurateValue = value;
                    OnPropertyChanged("SAV");

                    DistanceRange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    var distancerange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    // Listeners are notified whenever the cache exists, even if it is empty, and
                    // they receive MapStores as it stands.
                    if (CustomPinsListMap != null)
                    {
                        OnListChange(MapStores, MapCurrentLocation, distancerange, IsUserCurrentLocation);
                    }
                }
            }
        }

        private ObservableCollection<MobileAuthorizedStore> _stores;
        public ObservableCollection<MobileAuthorizedStore> Stores
        {
            get => _stores;
            set
            {
                _stores = value;
                OnPropertyChanged("Stores");
            }
        }

        private List<IMapModel> _customPinsListMap;
        public List<IMapModel> CustomPinsListMap
        {
            get => _customPinsListMap;
            set
            {
                _customPinsListMap = value;
                OnPropertyChanged("CustomPinsListMap");
            }
        }

        /// <summary>
        /// Starts as an empty collection, so the view never binds to null before the first fetch.
        /// </summary>
        ObservableCollection<IMapModel> _mapStores = new ObservableCollection<IMapModel>();
        public ObservableCollection<IMapModel> MapStores
        {
            get => _mapStores;
            set
            {
                _mapStores = value;
                OnPropertyChanged("MapStores");
            }
        }

        public string CurrentSearchImage => "search.png";
        public string CurrentLocationImage => "current_location_on.png";
        string _addressToSearch;
        public string AddressToSearch
        {
            get => _addressToSearch;
            set
            {
                _addressToSearch = value;
                OnPropertyChanged("AddressToSearch");
            }
        }

        /// <summary>
        /// Read from the theme manager on every access.
        /// </summary>
        public Color GradientColor => _themeManager.GradientTopColor;

        private bool _refreshStores;
        public bool RefreshStores
        {
            get => _refreshStores;
            set
            {
                _refreshStores = value;
                OnPropertyChanged("RefreshStores");
            }
        }

        private bool _isBusyPins;
        /// <summary>
        /// IsBusy stays true while the pins are being fetched.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                // The pin fetch keeps IsBusy up. For example, NotBusyCommand during a fetch still
                // leaves IsBusy true, because false || true is true.
                _isBusy = value || IsBusyPins;
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }
        }

        public bool IsBusyPins
        {
            get
            {
                return _isBusyPins;
            }
            set
            {
                // The field is set before IsBusy, so IsBusy's OR sees the new value. Setting
                // IsBusyPins to false therefore clears IsBusy as well.
                _isBusyPins = value;
                IsBusy = value;
                OnPropertyChanged("IsBusyPins");
            }
        }

        /// <summary>
        /// This geocodes the typed address and retries with shorter forms, dropping the first word
        /// or comma-separated piece after each failure, and trying the trailing zip code alone on
        /// the second failure. It gives up with an alert once a single piece is left.
        /// </summary>
        protected async void OnAddressSearchButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextStores[0], "OnAddressSearchButtonPress");

            var geo = new Geocoder();
            var isSearching = true;
            var fetchStarted = false;
            if (!string.IsNullOrEmpty(AddressToSearch))
            {
                // For example, "1 Main St, Town 12345" gives the zip 12345. Its first failure
                // retries "Main St, Town 12345", the second tries "12345", and the third retries
                // "St, Town 12345". Each later failure drops the next piece until no delimiter is
                // left, which brings the alert.
                var addressString = AddressToSearch;
                char[] delimiterChars = { ' ', ',' };
                var x = addressString.Split(delimiterChars);
                int zip;
                // When the last piece is not a number, zip stays 0 and the zip-only attempt is
                // skipped. A trailing comma leaves an empty last piece, which also gives 0.
                int.TryParse(x[x.Length - 1], out zip);
                var searchString = addressString;
                var failcount = 0;
                try
                {
                    do
                    {
                        var approximateLocations = await geo.GetPositionsForAddressAsync(searchString);
                        if (approximateLocations.Any())
                        {
                            isSearching = false;
                            // Only the first geocoded position is used.
                            Position position = approximateLocations.ToList().ElementAtOrDefault(0);
                            IsUserCurrentLocation = false;
                            RefreshStores = true;
                            // GetStores runs synchronously up to its first await, so by this point
                            // it has already set IsBusyPins. The finally below must not clear
                            // IsBusyPins while that fetch is running.
                            fetchStarted = true;
                            MapCurrentLocation = position;
                        }
                        else
                        {
                            failcount++;
                            // Splitting into at most 2 parts removes only the text before the
                            // first space or comma. A ", " pair removes an empty piece and keeps
                            // the leading space.
                            var addressParts = addressString.Split(delimiterChars, 2);
                            if (addressParts.Length > 1)
                            {
                                if (failcount == 2 && zip != 0)
                                {
                                    // addressString is left unchanged here, so the next failure
                                    // goes back to shortening the address itself.
                                    searchString = string.Format("{0}", zip);
                                }
                                else
                                {
                                    addressString = addressParts[1];
                                    searchString = addressString;
                                }
                            }
                            else
                            {
                                // Nothing shorter is left to try, so the loop ends and the user is
                                // asked for a valid address.
                                isSearching = false;
                                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum]
                                 + ' ' + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum]
                                 + ' ' + Config.BaseConfiguration.TextValidAddress[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                            }
                        }
                    } while (isSearching);
                }
                catch (Exception ex)
                {
                    // Geocoder errors are shown once and then cleared, with no retry offered.
                    _error = ex;
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], _error.Message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    _error = null;
                }
                finally
                {
                    if (!fetchStarted)
                    {
                        IsBusyPins = false;
                    }
                }
            }
            else
            {
                // An empty address never starts a fetch, so any busy state is cleared before the
                // alert.
                IsBusyPins = false;
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum]
                + ' ' + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum]
                + ' ' + Config.BaseConfiguration.TextValidAddress[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }

        public ICommand CurrentLocationCommand => new Command(execute: () =>
        {
            // The slider is reset without refiltering. A fetch starts only when a device location
            // is known.
            SAV = (decimal)0.0;
            IsUserCurrentLocation = true;
            AddressToSearch = "";

            if (TELMEVOUtil.IsValid(CurrentLocation))
            {
                RefreshStores = true;
                MapCurrentLocation = CurrentLocation;
            }
            else
            {
                // The alert is not awaited, so the command returns while it is still showing.
                _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + ' ' + Config.BaseConfiguration.TextgoToPhoneSettingsAndEnableLocationPermissionToIdentifyDeviceCurrentLocation[Config.BaseConfiguration.LangNum] + '.', Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        });

        public ICommand CurrentSearchCommand => new Command(execute: () =>
        {
            // This refetches around the device position but passes IsUserCurrentLocation as false
            // to the listeners.
            IsUserCurrentLocation = false;
            RefreshStores = true;
            MapCurrentLocation = CurrentLocation;
        });

        /// <summary>
        /// A tap on a store pin: the page shows the call and directions choices.
        /// </summary>
        public ICommand ShowDetailCommand => _showDetailCommand ?? (_showDetailCommand = new Command(param => OnShowDisplaySheet((IMapModel)param)));
        /// <summary>
        /// Both detail commands are created on first read and then reused.
        /// </summary>
        protected ICommand _showDetailCommand;

        ICommand _showMapDetailCommand;
        public ICommand ShowMapDetailCommand => _showMapDetailCommand ?? (_showMapDetailCommand = new Command(param => OnMapCommandPress((IMapModel)param)));

        /// <summary>
        /// The help toolbar item: lists the store types shown on the map.
        /// </summary>
        public ICommand QuestionMarkCommand => new Command(execute: async () =>
        {
            await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextStores[Config.BaseConfiguration.LangNum],
                "Grocery store\nGrocer with pharmacy\nPharmacy\nExempt formula grocer\nFarmers market",
                Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
        });

        /// <summary>
        /// These three commands are built anew on every read. BusyCommand and NotBusyCommand let
        /// the view toggle IsBusy, though it cannot drop below IsBusyPins.
        /// </summary>
        public ICommand AddressBasedSearchCommand => new Command(execute: () => { OnAddressSearchButtonPress(); });
        public ICommand BusyCommand => new Command(execute: () => { IsBusy = true; });
        public ICommand NotBusyCommand => new Command(execute: () => { IsBusy = false; });

        public async void OnCallCommandPress(string phone)
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextStores[0], "OnCallCommandPress");
            // When no IHelper is registered, the tap does nothing.
            var helper = DependencyService.Get<IHelper>();
            if (helper != null)
            {
                await helper.Dial(phone);
            }
        }

        /// <summary>
        /// This opens the platform maps app searching for the store's Details text.
        /// </summary>
        public void OnMapCommandPress(IMapModel selectedItem)
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextStores[0], "OnMapCommandPress");
            // string.Format turns a null Details into an empty string.
            var address = string.Format("{0}", selectedItem.Details);
            // Platforms not listed open nothing. UrlEncode writes a space as '+' while
            // EscapeDataString writes "%20", so "1 Main St" becomes "1+Main+St" on iOS and Android
            // and "1%20Main%20St" on Windows.
            switch (Device.OS)
            {
                case TargetPlatform.iOS:
                    Device.OpenUri(new Uri(string.Format("http://maps.apple.com/?q={0}", WebUtility.UrlEncode(address))));
                    break;
                case TargetPlatform.Android:
                    Device.OpenUri(new Uri(string.Format("geo:0,0?q={0}", WebUtility.UrlEncode(address))));
                    break;
                case TargetPlatform.Windows:
                case TargetPlatform.WinPhone:
                    Device.OpenUri(new Uri(string.Format("bingmaps:?where={0}", Uri.EscapeDataString(address))));
                    break;
            }
        }
    }
}
