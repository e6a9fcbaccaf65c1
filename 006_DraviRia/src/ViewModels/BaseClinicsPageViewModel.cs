/*
 * Backs a map page that lists clinics near a position. It fetches clinics from the web service for
 * the maximum radius, turns them into map models, and then filters them locally by slider radius
 * and by per-category flags. Assigning MapCurrentLocation is the central trigger: its setter
 * recentres the map and runs GetClinics, which counts clinics per category in _countTotal and
 * picks a default radius. The SomeAccurateValue setter then rebuilds MapClinics and _countFiltered
 * and publishes the result through static events. Filter labels and pin images come from shared
 * configuration arrays that GetFilterParams rewrites, and commands handle address search, calling,
 * directions and email.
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
    /// Category indices 0 and 11 to 14 are the ones exposed to bindings through the numbered
    /// Filter, PinColor, ShowFilter, CountFilter and ToggleFlag members. The 20-slot arrays hold
    /// every index a clinic's FilterIndex may use. Each user-facing string is picked from a
    /// configuration array by Config.BaseConfiguration.LangNum.
    /// </summary>
    public class BaseClinicsPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Joins the localized enter prompt and the platform address/zip prompt with a single
        /// space. Both arrays are indexed by the current language number, so refresh raises this
        /// name again after a language change.
        /// </summary>
        public string TextEnterAddressZipForSearch => Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + ' ' +
            DependencyService.Get<IConfiguration>().GetTextAddressZipForSearch()[Config.BaseConfiguration.LangNum];

        /// <summary>
        /// These are the slider end labels. With a MaxClinicRadius of 50, TextMaxMiles reads "50 "
        /// followed by the localized miles word.
        /// </summary>
        public string Text0Miles => "0 " + Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum];
        public string TextMaxMiles => Config.BaseConfiguration.MaxClinicRadius.ToString() + " " + Config.BaseConfiguration.TextMiles[Config.BaseConfiguration.LangNum];
        public string TextSlideToZoomInOut => Config.BaseConfiguration.TextSlideToZoomInOut[Config.BaseConfiguration.LangNum];
        /// <summary>
        /// The five public label names map to category indices: FilterLabel1 to FilterLabel4 read
        /// slots 11 to 14, and FilterLabel0 reads slot 0. GetFilterParams rewrites these shared
        /// slots, so the values change for every reader of the configuration.
        /// </summary>
        public string FilterLabel1 => Config.BaseConfiguration.FilterLabel[11];
        public string FilterLabel2 => Config.BaseConfiguration.FilterLabel[12];
        public string FilterLabel3 => Config.BaseConfiguration.FilterLabel[13];
        public string FilterLabel4 => Config.BaseConfiguration.FilterLabel[14];
        public string FilterLabel0 => Config.BaseConfiguration.FilterLabel[0];
        /// <summary>
        /// Appends the image extension to the stored pin name, so "pin_red" becomes "pin_red.png".
        /// The names are set by GetFilterParams.
        /// </summary>
        public string PinColor11 => Config.BaseConfiguration.PinColor[11] + ".png";
        public string PinColor12 => Config.BaseConfiguration.PinColor[12] + ".png";
        public string PinColor13 => Config.BaseConfiguration.PinColor[13] + ".png";
        public string PinColor14 => Config.BaseConfiguration.PinColor[14] + ".png";
        public string PinColor0 => Config.BaseConfiguration.PinColor[0] + ".png";
        /// <summary>
        /// Returns the text "true" or "false", not a bool, so a category with no fetched clinics is
        /// hidden. The values depend on _countTotal, which GetClinics fills.
        /// </summary>
        public string ShowFilter11 => _countTotal[11] <= 0 ? "false" : "true";
        public string ShowFilter12 => _countTotal[12] <= 0 ? "false" : "true";
        public string ShowFilter13 => _countTotal[13] <= 0 ? "false" : "true";
        public string ShowFilter14 => _countTotal[14] <= 0 ? "false" : "true";
        public string ShowFilter0 => _countTotal[0] <= 0 ? "false" : "true";
        /// <summary>
        /// Shows the in-radius count over the total for the category; for example, 3 of 7 clinics
        /// within the slider radius gives "(3/7)". The first number comes from the
        /// SomeAccurateValue setter and counts by radius only, whether or not the category's flag
        /// is on.
        /// </summary>
        public string CountFilter11 => '(' + _countFiltered[11].ToString() + '/' + _countTotal[11].ToString() + ')';
        public string CountFilter12 => '(' + _countFiltered[12].ToString() + '/' + _countTotal[12].ToString() + ')';
        public string CountFilter13 => '(' + _countFiltered[13].ToString() + '/' + _countTotal[13].ToString() + ')';
        public string CountFilter14 => '(' + _countFiltered[14].ToString() + '/' + _countTotal[14].ToString() + ')';
        public string CountFilter0 => '(' + _countFiltered[0].ToString() + '/' + _countTotal[0].ToString() + ')';
        /// <summary>
        /// Holds per-category counts of clinics within the current slider radius, indexed by
        /// FilterIndex. They are rebuilt on every slider change and zeroed by GetClinics and
        /// cleanup.
        /// </summary>
        private int[] _countFiltered = new int[20] { 0, 0, 0, 0, 0,  // 0-4
                                                     0, 0, 0, 0, 0,  // 5-9
                                                     0, 0, 0, 0, 0,  // 10-14
                                                     0, 0, 0, 0, 0 } ;//15-19
        /// <summary>
        /// Holds per-category counts of all clinics in the last fetched list, indexed by
        /// FilterIndex. A FilterIndex outside 0 to 19 throws while counting and ends in the general
        /// catch of GetClinics.
        /// </summary>
        private int[] _countTotal = new int[20] { 0, 0, 0, 0, 0,  // 0-4
                                                  0, 0, 0, 0, 0,  // 5-9
                                                  0, 0, 0, 0, 0,  // 10-14
                                                  0, 0, 0, 0, 0 } ;//15-19

        /// <summary>
        /// Per-category visibility flags are passed to each map model's FilterFlag check, and true
        /// means shown. The constructor and refresh set every flag to true, and OnToggleFlag flips
        /// one at a time.
        /// </summary>
        private bool[] FilterFlag = new bool[20];

        /// <summary>
        /// The fetch always asks the service for the maximum radius, as a string. Narrowing to the
        /// slider radius happens locally in the SomeAccurateValue setter.
        /// </summary>
        public string LocationRange => Config.BaseConfiguration.MaxClinicRadius.ToString();
        /// <summary>
        /// This is the radius reported to slider subscribers after a fetch. GetClinics overwrites
        /// it each time, so this initial value matters only before the first fetch.
        /// </summary>
        private int DefaultRadius = Config.BaseConfiguration.DefaultClinicRadius;

        /// <summary>
        /// Stores the injected services in fields shared with the base class and enables all
        /// categories. It then starts a device location request whose first fix triggers the first
        /// clinic fetch.
        /// </summary>
        public BaseClinicsPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;
            AddressToSearch = "";
            // Every flag starts enabled. Raising Filter{i}CB for all 20 indices updates the five
            // checkbox images that exist.
            for (var i = 0; i < FilterFlag.Length; i++)
            {
                FilterFlag[i] = true;
                OnPropertyChanged("Filter" + i.ToString() + "CB");
            }
            // FiltersChanged starts true, so ShowFiltersBL would read the apply text if the panel
            // were opened before any refresh. Refresh sets it back to false.
            FiltersChanged = true;
            Title = Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[Config.BaseConfiguration.LangNum];

            // When no IMyLocation implementation is registered, the page waits for refresh or an
            // address search to supply a position.
            var myLocation = DependencyService.Get<IMyLocation>();
            if (myLocation != null)
            {
                // Only the first valid fix is used; once CurrentLocation is valid, later events
                // are ignored. MapCurrentLocation is assigned last because its setter starts
                // GetClinics, which reads the RefreshClinics value set just before to decide
                // whether to call the web service.
                myLocation.locationObtained += (sender, e) =>
                {
                    if (!TELMEVOUtil.IsValid(CurrentLocation))
                    {
                        CurrentLocation = new Position(e.lat, e.lng);
                        IsUserCurrentLocation = true;
                        RefreshClinics = true;
                        MapCurrentLocation = CurrentLocation;
                    }
                };
                myLocation.ObtainMyLocation();
            }

            // The ClinicsPage message reloads labels and clinics through refresh. The
            // ClinicsPageCleanup message empties the lists and counts through cleanup.
            MessagingCenter.Subscribe<string, string>("Refresh", "ClinicsPage", (sender, arg) => { refresh(); });
            MessagingCenter.Subscribe<string, string>("Cleanup", "ClinicsPageCleanup", (sender, arg) => { cleanup(); });
        }

        /// <summary>
        /// The parameterless constructor leaves services, flags and subscriptions unset.
        /// </summary>
        public BaseClinicsPageViewModel()
        {
        }

        /// <summary>
        /// Empties the master pin list, the displayed pins and both count arrays. The null checks
        /// let it run before any fetch. It raises no property notifications itself.
        /// </summary>
        private void cleanup()
        {
            if (CustomPinsListMap != null)
            {
                CustomPinsListMap.Clear();
            }
            if (MapClinics != null)
            {
                MapClinics.Clear();
            }
            for (var i = 0; i < _countTotal.Length; i++)
            {
                _countTotal[i] = 0;
                _countFiltered[i] = 0;
            }
        }

        /// <summary>
        /// Resets the page to its initial state. Language-dependent texts are raised again, all
        /// categories are re-enabled, the filter panel is closed and the slider value is zeroed.
        /// Clinics are then fetched again if a map position is already known.
        /// </summary>
        public override void refresh()
        {
            // FaTitle uses language slot 0 whatever the current language, the same slot used as
            // the page name in the analytics calls of this class.
            FaTitle = Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[0];
            base.refresh();
            // GetFilterParams is async void, so this call returns at its first await. The labels
            // and pin colours it sets are announced when its request completes, possibly after the
            // rest of refresh has run.
            GetFilterParams();
            Title = Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[Config.BaseConfiguration.LangNum];
            OnPropertyChanged("TextEnterAddressZipForSearch");
            OnPropertyChanged("Text0Miles");
            OnPropertyChanged("TextMaxMiles");
            OnPropertyChanged("TextSlideToZoomInOut");
            OnPropertyChanged("TextClinic");
            OnPropertyChanged("TextClinicWithPhone");
            OnPropertyChanged("TextHospital");
            OnPropertyChanged("TextHospitalWithPhone");
            OnPropertyChanged("TextOther");
            for (var i = 0; i < FilterFlag.Length; i++)
            {
                FilterFlag[i] = true;
                OnPropertyChanged("Filter" + i.ToString() + "CB");
            }
            ShowFilters = false;
            FiltersChanged = false;
            // Going through SAV zeroes the shared slider value without rebuilding MapClinics. If a
            // pin list exists, it only republishes the current list with a "0" range through
            // OnListChange.
            SAV = decimal.Zero;
            if (TELMEVOUtil.IsValid(MapCurrentLocation))
            {
                // The list is created empty only when missing; GetClinics replaces it after a
                // successful fetch.
                if (CustomPinsListMap == null)
                {
                    CustomPinsListMap = new List<IMapModel>();
                }
                IsUserCurrentLocation = true;
                AddressToSearch = "";
                RefreshClinics = true;
                // This assigns CurrentLocation, the device position, when it is valid, and
                // otherwise keeps the current map position. The setter triggers GetClinics.
                MapCurrentLocation = TELMEVOUtil.IsValid(CurrentLocation) ? CurrentLocation : MapCurrentLocation;
            }
        }

        /// <summary>
        /// Sets default labels and pin names for categories 0 and 11 to 14, then lets the service's
        /// filter parameters override any index they name. Defaults are written first, so
        /// categories the service omits, or a failed request, still have text and an image.
        /// </summary>
        public async void GetFilterParams()
        {
            Config.BaseConfiguration.FilterLabel[11] = Config.BaseConfiguration.TextClinic[Config.BaseConfiguration.LangNum];
            Config.BaseConfiguration.PinColor[11] = "pin_pink";
            Config.BaseConfiguration.FilterLabel[12] = Config.BaseConfiguration.TextClinicWithPhone[Config.BaseConfiguration.LangNum];
            Config.BaseConfiguration.PinColor[12] = "pin_red";
            Config.BaseConfiguration.FilterLabel[13] = Config.BaseConfiguration.TextHospital[Config.BaseConfiguration.LangNum];
            Config.BaseConfiguration.PinColor[13] = "pin_pink";
            Config.BaseConfiguration.FilterLabel[14] = Config.BaseConfiguration.TextHospitalWithPhone[Config.BaseConfiguration.LangNum];
            Config.BaseConfiguration.PinColor[14] = "pin_red";
            Config.BaseConfiguration.FilterLabel[0] = Config.BaseConfiguration.TextOther[Config.BaseConfiguration.LangNum];
            Config.BaseConfiguration.PinColor[0] = "pin_pink";

            // The result is cast to MobileFilterParams[]; a null result leaves the defaults in
            // place.
            var result = await ProcessWebServiceRequest(WebServiceRequestType.GETFILTERPARAMS);
            var filterParams = (MobileFilterParams[])result;
            if (filterParams != null)
            {
                foreach (var filterParam in filterParams)
                {
                    // Each entry is handled in its own try block, so an entry whose index is out
                    // of range or whose colour is null is skipped without stopping the rest. The
                    // label is stored before the colour is read, so an entry with a bad colour
                    // still keeps its new label.
                    try
                    {
                        Config.BaseConfiguration.FilterLabel[filterParam.FilterIndex] = filterParam.FilterLabel;
                        // Colours are compared in lower case, and only values beginning with
                        // "pin_" are considered. For example, "PIN_Grey" becomes "pin_grey" and is
                        // stored as "pin_gray", while a name not listed leaves the default pin.
                        var pinColor = filterParam.FilterPinColor.ToLower();
                        if (pinColor.StartsWith("pin_"))
                        {
                            switch (pinColor)
                            {
                                case "pin_blue":
                                case "pin_gray":
                                case "pin_pink":
                                case "pin_brown":
                                case "pin_green":
                                case "pin_purple":
                                case "pin_yellow":
                                case "pin_red":
                                    Config.BaseConfiguration.PinColor[filterParam.FilterIndex] = pinColor;
                                    break;
                                case "blue":
                                case "gray":
                                case "pink":
                                case "brown":
                                case "green":
                                case "purple":
                                case "yellow":
                                case "red":
                                    Config.BaseConfiguration.PinColor[filterParam.FilterIndex] = "pin_" + pinColor;
                                    break;
                                case "pin_grey":
                                case "grey":
                                    Config.BaseConfiguration.PinColor[filterParam.FilterIndex] = "pin_gray";
                                    break;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Raises FilterLabel0 to FilterLabel19 and PinColor0 to PinColor19. This covers the
            // bound names FilterLabel0 to FilterLabel4, PinColor0 and PinColor11 to PinColor14, so
            // every displayed label and image is refreshed.
            for (var i = 0; i < FilterFlag.Length; i++)
            {
                OnPropertyChanged("FilterLabel" + i.ToString());
                OnPropertyChanged("PinColor" + i.ToString());
            }
        }

        /// <summary>
        /// Loads clinics for a position, builds map models and per-category totals, and chooses the
        /// radius the slider should start at. It runs from the MapCurrentLocation setter and from
        /// the retry in the error dialogs. The range argument is the radius sent to the service;
        /// filtering to the slider radius happens afterwards in the SomeAccurateValue setter.
        /// </summary>
        private async void GetClinics(Position currentLocation, string range)
        {
            // Counts and displayed pins are cleared and the slider is reset to 0 before the busy
            // check. A second call while a fetch is running still empties the visible state and
            // then returns.
            for (var i = 0; i < _countTotal.Length; i++)
            {
                _countTotal[i] = 0;
                _countFiltered[i] = 0;
            }
            if (CustomPinsList != null)
            {
                CustomPinsList.Clear();
            }
            if (MapClinics != null)
            {
                MapClinics.Clear();
            }
            OnSliderValueChange(0);
            // IsBusyPins prevents overlapping fetches. Once a fetch has started, the finally block
            // below is where this method clears it.
            if (IsBusyPins)
            {
                return;
            }
            IsBusyPins = true;

            var requestParams = new RequestParams();
            requestParams.Add("Token", "");
            // Invariant culture keeps a dot as the decimal separator, so a latitude of 40.5 is
            // sent as "40.5" even in locales that would write "40,5".
            requestParams.Add("Lat", currentLocation.Latitude.ToString(CultureInfo.InvariantCulture));
            requestParams.Add("Lng", currentLocation.Longitude.ToString(CultureInfo.InvariantCulture));
            requestParams.Add("Distance", range);
            requestParams.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);

            // Returns the pins within a radius whose category flag is on. It is used only to size
            // the default radius, and it reads CustomPinsListMap as rebuilt below.
            List<IMapModel> ClinicsWithin(int radius) =>
                new List<IMapModel>(CustomPinsListMap.Where(t => t.DistanceRange(radius)).Where(t => t.FilterFlag(FilterFlag)));

            MobileClinic[] clinics = null;
            try
            {
                // When RefreshClinics is false, the previously fetched Clinics are reused and only
                // the models, counts and radius are rebuilt. Assigning Clinics to itself still
                // raises its change notification.
                if (RefreshClinics)
                {
                    clinics = await _webservice.GetClinics(requestParams, "GetNearbyClinics", false, false);
                    // With no result, the counts are already zero, so their labels are refreshed,
                    // the list is emptied and the map recentred. The thrown exception is then
                    // turned into a retry dialog by the catch below.
                    if (clinics == null)
                    {
                        for (var i = 0; i < _countTotal.Length; i++)
                        {
                            OnPropertyChanged("ShowFilter" + i.ToString());
                            OnPropertyChanged("CountFilter" + i.ToString());
                        }
                        Clinics = new ObservableCollection<MobileClinic>();
                        OnCurrentLocationChange(MapCurrentLocation);
                        throw new TELMEVONotAvailableException(Config.BaseConfiguration.ClinicsAreNotAvailable[Config.BaseConfiguration.LangNum]);
                    }
                    Clinics = new ObservableCollection<MobileClinic>(clinics);
                }
                else
                {
                    Clinics = Clinics;
                }

                // A fresh list replaces the old one, so the SomeAccurateValue setter and the
                // radius search see only this fetch. Each clinic increments the total for its
                // FilterIndex.
                CustomPinsListMap = new List<IMapModel>();
                foreach (var clinic in Clinics)
                {
                    var mapModel = new ClinicMapModel(clinic.Latitude, clinic.Longitude, clinic.ClinicName, clinic.Address, clinic.PhoneNumber, clinic.email,
                        clinic.Distance, clinic.ClinicType, clinic.FilterIndex, clinic.OperationHours1, clinic.OperationHours2, clinic.OperationHours3);
                    CustomPinsListMap.Add(mapModel);
                    _countTotal[clinic.FilterIndex]++;
                }

                // anyVisible is true when at least one enabled category has clinics; otherwise the
                // slider is sent 0.
                var anyVisible = false;
                for (var i = 0; i < _countTotal.Length; i++)
                {
                    if (_countTotal[i] > 0 && FilterFlag[i])
                    {
                        anyVisible = true;
                    }
                }
                if (!anyVisible)
                {
                    DefaultRadius = 0;
                }
                else
                {
                    // With clinics visible, the fixed default is DefaultStoreRadius. The dynamic
                    // search below replaces it when DynamicDefaultRadius is on.
                    DefaultRadius = Config.BaseConfiguration.DefaultStoreRadius;
                }

                // The dynamic search starts at DefaultClinicRadius, shrinks by one mile while too
                // many pins are in range, then grows while too few are. The shrink loop's break
                // tests the count from the previous radius, and the grow loop stops at
                // MaxClinicRadius without recounting. For example, with MaxClinics 10, MinClinics
                // 3 and a start of 20, 15 pins at radius 20 lead to radius 19; if 19 holds 9, both
                // loops end and 19 is used.
                if (Config.BaseConfiguration.DynamicDefaultRadius && anyVisible)
                {
                    DefaultRadius = Config.BaseConfiguration.DefaultClinicRadius;
                    var nearby = ClinicsWithin(DefaultRadius);
                    while (nearby.Count > Config.BaseConfiguration.MaxClinics)
                    {
                        DefaultRadius--;
                        if (DefaultRadius == 1 || nearby.Count < Config.BaseConfiguration.MinClinics)
                        {
                            break;
                        }
                        nearby = ClinicsWithin(DefaultRadius);
                    }
                    while (nearby.Count < Config.BaseConfiguration.MinClinics)
                    {
                        DefaultRadius++;
                        if (DefaultRadius == Config.BaseConfiguration.MaxClinicRadius)
                        {
                            break;
                        }
                        nearby = ClinicsWithin(DefaultRadius);
                    }
                }

                // Announces every ShowFilter and CountFilter name now that the totals are final,
                // then passes the chosen radius to slider subscribers.
                for (var i = 0; i < _countTotal.Length; i++)
                {
                    OnPropertyChanged("ShowFilter" + i.ToString());
                    OnPropertyChanged("CountFilter" + i.ToString());
                }
                OnSliderValueChange(DefaultRadius);
            }
            catch (TELMEVOLoginException ex)
            {
                // A login failure returns navigation to the root page before showing the message
                // as an error alert.
                _error = ex;
                await _navigation.PopToRootAsync();
                ShowAlert(_error.Message, AlertType.ERROR);
            }
            catch (TELMEVONotAvailableException ex)
            {
                // Not-available, format and other failures all go to ShowError, which offers a
                // retry.
                _error = ex;
                ShowError();
            }
            catch (FormatException ex)
            {
                _error = ex;
                ShowError();
            }
            catch (Exception ex)
            {
                _error = ex;
                ShowError();
            }
            finally
            {
                // Clears the busy flag and the refresh request and closes the filter panel,
                // whether the fetch succeeded, failed or threw.
                IsBusyPins = false;
                RefreshClinics = false;
                ShowFilters = false;
            }
        }

        /// <summary>
        /// Shows a message with try-again and cancel buttons. Choosing try again forces a new
        /// service call for the current map position at the maximum radius. A null message shows
        /// nothing.
        /// </summary>
        private async void ShowErrorWithMessage(string msg)
        {
            if (msg == null) return;
            if (await _dialogProvider.DisplayAlert(msg, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]))
            {
                RefreshClinics = true;
                GetClinics(MapCurrentLocation, LocationRange);
            }
        }

        /// <summary>
        /// Shows the same retry dialog as ShowErrorWithMessage, but for the stored _error. The
        /// field is cleared after the dialog closes and before any retry, so a failure during the
        /// retry can store and show its own error.
        /// </summary>
        private async void ShowError()
        {
            if (_error == null) return;
            var tryAgain = await _dialogProvider.DisplayAlert(_error.Message, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            _error = null;
            if (tryAgain)
            {
                RefreshClinics = true;
                GetClinics(MapCurrentLocation, LocationRange);
            }
        }

        private string _distanceRange;
        /// <summary>
        /// Gives the display text for the slider value. An empty value reads as "0"; otherwise the
        /// number is followed by the current language's TextMiles, so "5" gives "5 " plus that
        /// word. The setter raises a notification only on change.
        /// </summary>
        public string DistanceRange
        {
            get
            {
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
                if (_distanceRange != value)
                {
                    _distanceRange = value;
                    OnPropertyChanged("DistanceRange");
                }
            }
        }

        private Position _currentLocation;
        /// <summary>
        /// Holds the device position from the location service; the equality check avoids redundant
        /// notifications. TELMEVOUtil.IsValid on this value decides whether location-based actions
        /// can run.
        /// </summary>
        public Position CurrentLocation
        {
            get => _currentLocation;
            set
            {
                if (_currentLocation != value)
                {
                    _currentLocation = value;
                    OnPropertyChanged("CurrentLocation");
                }
            }
        }

        private bool _isUserCurrentLocation;
        /// <summary>
        /// Marks whether the map centre is the device position rather than a searched address. It
        /// is passed on to OnListChange subscribers.
        /// </summary>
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
        /// Setting this always starts a fetch, even when the value is unchanged, which is why
        /// OnToggleFilters assigns it to itself. The map is recentred through the static event
        /// before GetClinics runs with the maximum radius.
        /// </summary>
        public Position MapCurrentLocation
        {
            get => _mapCurrentLocation;
            set
            {
                _mapCurrentLocation = value;
                OnPropertyChanged("MapCurrentLocation");
                OnCurrentLocationChange(MapCurrentLocation);
                GetClinics(value, LocationRange);
            }
        }

        /// <summary>
        /// Static events are shared by all instances and start with an empty delegate, so they can
        /// be raised without a null check.
        /// </summary>
        public static event DalsaNor.Interfaces.PinsListChangeEventHandler OnListChange = delegate { };
        public static event DalsaNor.Interfaces.CurrentLocationEventHandler OnCurrentLocationChange = delegate { };
        public static event DalsaNor.Interfaces.SliderValueChangeEventHandler OnSliderValueChange = delegate { };
        /// <summary>
        /// Slider value in miles, shared by SomeAccurateValue and SAV.
        /// </summary>
        private decimal _someAccurateValue;
        /// <summary>
        /// Filters the master pin list to the slider radius and the enabled categories, then
        /// publishes it. The label uses the ceiling of the value while the pin test truncates it:
        /// at 4.3 the label reads "5" but pins are tested against radius 4. Nothing happens until a
        /// fetch has produced at least one pin.
        /// </summary>
        public decimal SomeAccurateValue
        {
            get => _someAccurateValue;
            set
            {
                if (_someAccurateValue != value)
                {
                    _someAccurateValue = value;
                    OnPropertyChanged("SomeAccurateValue");
                    DistanceRange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    var distancerange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    if (CustomPinsListMap != null && CustomPinsListMap.Count > 0)
                    {
                        if (MapClinics != null)
                        {
                            MapClinics.Clear();
                        }
                        // A new collection is assigned rather than edited in place, so bindings
                        // receive a single MapClinics change.
                        MapClinics = new ObservableCollection<IMapModel>(CustomPinsListMap.Where(t => t.DistanceRange((int)_someAccurateValue)).Where(t => t.FilterFlag(FilterFlag)));
                        for (var i = 0; i < _countTotal.Length; i++)
                        {
                            _countFiltered[i] = 0;
                        }
                        // In-radius counts ignore the category flags, so a disabled category still
                        // shows how many of its clinics fall inside the radius.
                        foreach (IMapModel item in new List<IMapModel>(CustomPinsListMap.Where(t => t.DistanceRange((int)_someAccurateValue))))
                        {
                            _countFiltered[item.FilterIndex]++;
                        }
                        for (var i = 0; i < _countTotal.Length; i++)
                        {
                            OnPropertyChanged("CountFilter" + i.ToString());
                        }
                        FiltersChanged = false;
                        ShowFilters = false;
                        // Subscribers get the filtered pins, the map centre, the rounded-up radius
                        // text and whether the centre is the device position.
                        OnListChange(MapClinics, MapCurrentLocation, distancerange, IsUserCurrentLocation);
                    }
                }
            }
        }
        /// <summary>
        /// Writes the same value as SomeAccurateValue but does not rebuild MapClinics or the
        /// counts, and raises only SAV. When a pin list exists, it republishes the current
        /// MapClinics with the new radius text. Refresh and CurrentLocationCommand use it to zero
        /// the slider.
        /// </summary>
        public decimal SAV
        {
            get => _someAccurateValue;
            set
            {
                if (_someAccurateValue != value)
                {
                    _someAccurateValue = value;
                    OnPropertyChanged("SAV");

                    DistanceRange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    var distancerange = string.Format("{0}", Math.Ceiling(_someAccurateValue));
                    if (CustomPinsListMap != null)
                    {
                        FiltersChanged = false;
                        ShowFilters = false;
                        OnListChange(MapClinics, MapCurrentLocation, distancerange, IsUserCurrentLocation);
                    }
                }
            }
        }
        /// <summary>
        /// Gives the checkbox image for each exposed category from its flag. OnToggleFlag raises
        /// the matching name after each flip.
        /// </summary>
        public string Filter11CB
        {
            get
            {
                if (FilterFlag[11]) return "checked_checkbox.png";
                else return "unchecked_checkbox.png";
            }
        }
        public string Filter12CB
        {
            get
            {
                if (FilterFlag[12]) return "checked_checkbox.png";
                else return "unchecked_checkbox.png";
            }
        }
        public string Filter13CB
        {
            get
            {
                if (FilterFlag[13]) return "checked_checkbox.png";
                else return "unchecked_checkbox.png";
            }
        }
        public string Filter14CB
        {
            get
            {
                if (FilterFlag[14]) return "checked_checkbox.png";
                else return "unchecked_checkbox.png";
            }
        }
        public string Filter0CB
        {
            get
            {
                if (FilterFlag[0]) return "checked_checkbox.png";
                else return "unchecked_checkbox.png";
            }
        }
        /// <summary>
        /// Sets the filter panel's button text: the show text while closed, the hide text while
        /// open with no edits, and the apply text while open after a flag was toggled.
        /// </summary>
        public string ShowFiltersBL
        {
            get
            {
                if (ShowFilters)
                {
                    if (FiltersChanged)
                    {
                        return Config.BaseConfiguration.TextApplyFilters[Config.BaseConfiguration.LangNum];
                    }
                    else
                    {
                        return Config.BaseConfiguration.TextHideFilters[Config.BaseConfiguration.LangNum];
                    }
                }
                return Config.BaseConfiguration.TextShowFilters[Config.BaseConfiguration.LangNum];
            }
        }
        private bool _showFilters;
        /// <summary>
        /// Both this setter and the FiltersChanged setter raise ShowFiltersBL, because the button
        /// text depends on these two flags.
        /// </summary>
        public bool ShowFilters
        {
            get
            {
                return _showFilters;
            }
            set
            {
                _showFilters = value;
                OnPropertyChanged("ShowFiltersBL");
                OnPropertyChanged("ShowFilters");
            }
        }

        private bool _filtersChanged;
        public bool FiltersChanged
        {
            get
            {
                return _filtersChanged;
            }
            set
            {
                _filtersChanged = value;
                OnPropertyChanged("ShowFiltersBL");
                OnPropertyChanged("FiltersChanged");
            }
        }

        private ObservableCollection<MobileClinic> _clinics;
        public ObservableCollection<MobileClinic> Clinics
        {
            get => _clinics;
            set
            {
                _clinics = value;
                OnPropertyChanged("Clinics");
            }
        }

        private ObservableCollection<IMapModel> _customPinsList;
        public ObservableCollection<IMapModel> CustomPinsList
        {
            get => _customPinsList;
            set
            {
                _customPinsList = value;
                OnPropertyChanged("CustomPinsList");
            }
        }

        private ObservableCollection<Pin> _pinsList;
        public ObservableCollection<Pin> PinsList
        {
            get => _pinsList;
            set
            {
                _pinsList = value;
                OnPropertyChanged("PinsList");
            }
        }

        private List<IMapModel> _customPinsListMap;
        /// <summary>
        /// Master list of map models from the last fetch. It is the source for every slider and
        /// filter pass, while MapClinics holds the filtered subset.
        /// </summary>
        public List<IMapModel> CustomPinsListMap
        {
            get => _customPinsListMap;
            set
            {
                _customPinsListMap = value;
                OnPropertyChanged("CustomPinsListMap");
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

        public Color GradientColor => _themeManager.GradientTopColor;

        private bool _refreshClinics;
        /// <summary>
        /// Tells GetClinics whether to call the service or reuse Clinics. Each caller sets it just
        /// before assigning MapCurrentLocation, and GetClinics clears it when done.
        /// </summary>
        public bool RefreshClinics
        {
            get => _refreshClinics;
            set
            {
                _refreshClinics = value;
                OnPropertyChanged("RefreshClinics");
            }
        }
        private bool _isBusyFilter;
        private bool _isBusyPins;

        /// <summary>
        /// IsBusy is true when either the filter part or the pin part is busy. Setting it changes
        /// only the filter part, so after IsBusy = false it still reads true while a fetch holds
        /// IsBusyPins.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                IsBusyFilter = value;
                if (!IsBusyFilter && !IsBusyPins)
                {
                    _isBusy = false;
                }
                else
                {
                    _isBusy = true;
                }
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }
        }

        /// <summary>
        /// This setter raises IsBusy but does not recompute _isBusy; the IsBusy and IsBusyPins
        /// setters do that.
        /// </summary>
        public bool IsBusyFilter
        {
            get
            {
                return _isBusyFilter;
            }
            set
            {
                _isBusyFilter = value;
                OnPropertyChanged("IsBusyFilter");
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }
        }

        /// <summary>
        /// Recomputes the combined flag after each change. Clearing it at the end of a fetch lets
        /// IsBusy fall to false unless the filter part is still set.
        /// </summary>
        public bool IsBusyPins
        {
            get
            {
                return _isBusyPins;
            }
            set
            {
                _isBusyPins = value;
                if (!IsBusyFilter && !IsBusyPins)
                {
                    _isBusy = false;
                }
                else
                {
                    _isBusy = true;
                }
                OnPropertyChanged("IsBusyPins");
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }
        }
        /// <summary>
        /// The detail commands are created once and cached. The parameter is cast to IMapModel, so
        /// any other type throws.
        /// </summary>
        public ICommand ShowDetailCommand => _showDetailCommand ?? (_showDetailCommand = new Command(async param => ShowDetail((IMapModel) param)));
        protected ICommand _showDetailCommand;


        ICommand _showMapDetailCommand;
        public ICommand ShowMapDetailCommand => _showMapDetailCommand ?? (_showMapDetailCommand = new Command(async param => ShowMapDetail((IMapModel) param)));

        ICommand _showEmailDetailCommand;
        public ICommand ShowEmailDetailCommand => _showEmailDetailCommand ?? (_showEmailDetailCommand = new Command(async param => ShowEmailDetail((IMapModel) param)));

        /// <summary>
        /// These getters build a new Command on every read. Each flag command passes its category
        /// index to OnToggleFlag.
        /// </summary>
        public ICommand ToggleFilters => new Command(execute: () => { OnToggleFilters(); });
        public ICommand ToggleFlag11 => new Command(execute: () => { OnToggleFlag(11); });
        public ICommand ToggleFlag12 => new Command(execute: () => { OnToggleFlag(12); });
        public ICommand ToggleFlag13 => new Command(execute: () => { OnToggleFlag(13); });
        public ICommand ToggleFlag14 => new Command(execute: () => { OnToggleFlag(14); });
        public ICommand ToggleFlag0 => new Command(execute: () => { OnToggleFlag(0); });

        /// <summary>
        /// Opening the panel only flips it. Closing it after a flag change fetches again from the
        /// service by reassigning MapCurrentLocation, so totals and the default radius are
        /// recomputed for the new flags.
        /// </summary>
        private async void OnToggleFilters()
        {
            ShowFilters = !ShowFilters;
            if (!ShowFilters && FiltersChanged)
            {
                RefreshClinics = true;
                MapCurrentLocation = MapCurrentLocation;
            }
        }

        /// <summary>
        /// Flips one category and marks the filters as changed, which turns the panel button into
        /// the apply text. Pins are not filtered again until the panel is closed.
        /// </summary>
        private async void OnToggleFlag(int flag)
        {
            FilterFlag[flag] = !FilterFlag[flag];
            OnPropertyChanged("Filter" + flag.ToString() + "CB");
            FiltersChanged = true;
        }

        /// <summary>
        /// BusyCommand and NotBusyCommand set only the filter part of the busy state, through
        /// IsBusy.
        /// </summary>
        public ICommand AddressBasedSearchCommand => new Command(execute: () => { OnAddressSearchButtonPress(); });
        public ICommand BusyCommand => new Command(execute: () => { IsBusy = true; });
        public ICommand NotBusyCommand => new Command(execute: () => { IsBusy = false; });
        ObservableCollection<IMapModel> _mapclinics = new ObservableCollection<IMapModel>();
        /// <summary>
        /// Pins currently shown on the map: CustomPinsListMap narrowed to the slider radius and the
        /// enabled categories.
        /// </summary>
        public ObservableCollection<IMapModel> MapClinics
        {
            get => _mapclinics;
            set
            {
                _mapclinics = value;
                OnPropertyChanged("MapClinics");
            }
        }
        /// <summary>
        /// Geocodes the typed address and, on the first match, centres the map there and fetches
        /// clinics. After a failed lookup it drops the first word and retries; on the second
        /// failure it tries the trailing number alone. For example, "A B C 12345" is tried as the
        /// full text, then "B C 12345", "12345", "C 12345" and "12345" again. When only one word is
        /// left, it shows an invalid-address alert.
        /// </summary>
        protected async void OnAddressSearchButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[0], "OnAddressSearchButtonPress");

            var geo = new Geocoder();
            var isSearching = true;
            var fetchStarted = false;
            if (!AddressToSearch.Equals(""))
            {
                var addressString = AddressToSearch;
                char[] delimiterChars = { ' ', ',' };
                var x = addressString.Split(delimiterChars);
                int zip;
                // The last space- or comma-separated token is parsed as a zip. If it is not an
                // integer, or the text ends in a delimiter, zip stays 0 and the zip-only attempt
                // is skipped.
                int.TryParse(x[x.Length - 1], out zip);
                var searchString = addressString;
                var failcount = 0;
                try
                {
                    do
                    {
                        // Only the first returned position is used.
                        var approximateLocations = await geo.GetPositionsForAddressAsync(searchString);
                        if (approximateLocations.Any())
                        {
                            isSearching = false;
                            Position position = approximateLocations.ToList().ElementAtOrDefault(0);
                            IsUserCurrentLocation = false;
                            RefreshClinics = true;
                            // fetchStarted records that GetClinics now owns IsBusyPins, so the
                            // finally block leaves it alone. When no fetch started, the flag is
                            // cleared there.
                            fetchStarted = true;
                            MapCurrentLocation = position;
                        }
                        else
                        {
                            failcount++;
                            var addressParts = addressString.Split(delimiterChars, 2);
                            if (addressParts.Length > 1)
                            {
                                if (failcount == 2 && zip != 0)
                                {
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
                    // Geocoder errors are shown with ShowError2, which has only an OK button and
                    // no retry.
                    _error = ex;
                    ShowError2();
                }
                finally
                {
                    // this will always execute
                    if (!fetchStarted)
                    {
                        IsBusyPins = false;
                    }
                    isSearching = false;
                }
            }
            else
            {
                // Empty input clears the pin busy flag and asks for a valid address.
                IsBusyPins = false;
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum]
                + ' ' + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum]
                + ' ' + Config.BaseConfiguration.TextValidAddress[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// Shows the stored error with an OK button, then clears it so a later failure is not
        /// reported twice.
        /// </summary>
        private async void ShowError2()
        {
            if (_error == null) return;
            await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], _error.Message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            _error = null;
        }

        /// <summary>
        /// Zeroes the slider through SAV and clears the search text. If the device position is
        /// valid, it fetches again around it; otherwise it asks the user to enable location
        /// permission.
        /// </summary>
        public ICommand CurrentLocationCommand => new Command(execute: () =>
        {
            SAV = (decimal)0.0;
            IsUserCurrentLocation = true;
            AddressToSearch = "";

            if (DalsaNor.Helpers.TELMEVOUtil.IsValid(CurrentLocation))
            {
                RefreshClinics = true;
                MapCurrentLocation = CurrentLocation;
            }
            else
            {
                _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + ' ' + Config.BaseConfiguration.TextgoToPhoneSettingsAndEnableLocationPermissionToIdentifyDeviceCurrentLocation[Config.BaseConfiguration.LangNum] + '.', Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        });
        /// <summary>
        /// Recentres on the device position and fetches again, while marking the centre as not the
        /// device position. Unlike CurrentLocationCommand, it neither checks CurrentLocation nor
        /// resets the slider.
        /// </summary>
        public ICommand CurrentSearchCommand => new Command(execute: () =>
        {
            IsUserCurrentLocation = false;
            RefreshClinics = true;
            MapCurrentLocation = CurrentLocation;
        });

        /// <summary>
        /// Handles a tap on a clinic. On iOS it dials directly when a usable number exists. On
        /// Android it first reads phone and email from the second and third lines of Details. On
        /// Android and other platforms it then offers an action sheet whose options depend on the
        /// data: Directions alone, Directions and Call, or both plus Email.
        /// </summary>
        private async void ShowDetail(IMapModel selectedItem)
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
                // An empty number or one of these literal values counts as no number. The alert
                // names the clinic by the first line of its name.
                if (String.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("", Config.BaseConfiguration.TextNophonenumberavailablefor[Config.BaseConfiguration.LangNum] + ' ' + selectedItem.Name.Split('\n')[0], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                }
                else
                {
                    OnCallCommandPress(phonenumber);
                }
            }
            else
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    if (!String.IsNullOrEmpty(selectedItem.Details))
                    {
                        // Details is split on newlines. With at least two lines the phone comes
                        // from line two, and with three or more the email also comes from line
                        // three, replacing the model fields.
                        string[] splits = selectedItem.Details.Split(new string[] { "\n" }, StringSplitOptions.None);
                        if (splits.Length > 1)
                        {
                            string contact = splits[1];
                            phonenumber = contact.Trim();
                        }
                    }
                    if (!String.IsNullOrEmpty(selectedItem.Details))
                    {
                        string[] splits = selectedItem.Details.Split(new string[] { "\n" }, StringSplitOptions.None);
                        if (splits.Length > 2)
                        {
                            string emailaddress = splits[2];
                            ClinicEmail = emailaddress.Trim();
                        }
                    }
                }

                string action = null;

                if (String.IsNullOrEmpty(phonenumber) || phonenumber.Equals("()-") || phonenumber.Equals("--") || phonenumber.Equals("(888)888-8888") || phonenumber.Equals("888-888-8888"))
                {
                    action = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum], null, Config.BaseConfiguration.TextDirections[Config.BaseConfiguration.LangNum]);
                }
                else if (String.IsNullOrEmpty(ClinicEmail))
                {
                    action = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum], null, Config.BaseConfiguration.TextDirections[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCall[Config.BaseConfiguration.LangNum]);
                }
                else
                {
                    action = await Xamarin.Forms.Application.Current.MainPage.DisplayActionSheet(selectedItem.Name.Split('\n')[0], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum], null, Config.BaseConfiguration.TextDirections[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCall[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextEmail[Config.BaseConfiguration.LangNum]);
                }
                // A null or empty choice is ignored. Otherwise the choice is matched with
                // StartsWith against the localized labels in Call, Directions, Email order, and
                // the first match decides the action.
                if (!String.IsNullOrEmpty(action))
                {
                    if (action.StartsWith(Config.BaseConfiguration.TextCall[Config.BaseConfiguration.LangNum]))
                    {
                        OnCallCommandPress(phonenumber);
                    }
                    else if (action.StartsWith(Config.BaseConfiguration.TextDirections[Config.BaseConfiguration.LangNum]))
                    {
                        OnMapCommandPress(selectedItem);
                    }
                    else if (action.StartsWith(Config.BaseConfiguration.TextEmail[Config.BaseConfiguration.LangNum]))
                    {
                        OnEmailCommandPress(ClinicEmail);
                    }
                }
            }
        }
        private void ShowMapDetail(IMapModel selectedItem)
        {
            OnMapCommandPress(selectedItem);
        }
        /// <summary>
        /// Passes null instead of an empty address, so OnEmailCommandPress receives either a real
        /// value or null.
        /// </summary>
        private void ShowEmailDetail(IMapModel selectedItem)
        {
            string ClinicEmail = null;
            if (!String.IsNullOrEmpty(selectedItem.email))
            {
                ClinicEmail = selectedItem.email;
            }
            OnEmailCommandPress(ClinicEmail);
        }
        /// <summary>
        /// Dials through the platform IHelper; nothing happens when no implementation is
        /// registered.
        /// </summary>
        public async void OnCallCommandPress(string phone)
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[0], "OnCallCommandPress");
            var helper = DependencyService.Get<IHelper>();
            if (helper != null)
            {
                await helper.Dial(phone);
            }
        }
        /// <summary>
        /// Opens the default email composer with the one recipient and an empty subject and body. A
        /// device without email support gets an info alert, and any other failure is ignored.
        /// </summary>
        public async void OnEmailCommandPress(string clinicemail)
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRALRIVELClinicsInMyArea[0], "OnEmailCommandPress");
            var recipients = new List<string>();
            recipients.Add(clinicemail);
            try
            {
                var message = new Xamarin.Essentials.EmailMessage
                {
                    Subject = "",
                    Body = "",
                    To = recipients
                };
                await Xamarin.Essentials.Email.ComposeAsync(message);
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
                _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], "There is no default email client", Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                // Email is not supported on this device
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens the platform map app, searching for the clinic's Details text. iOS and Android use
        /// WebUtility.UrlEncode, which turns spaces into '+', while Windows uses
        /// Uri.EscapeDataString, which gives "%20". Other platforms do nothing.
        /// </summary>
        public void OnMapCommandPress(IMapModel selectedItem)
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextAppointments[0], "OnMapCommandPress");
            var address = string.Format("{0}", selectedItem.Details);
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
        public static event ShowDisplayActionSheetHandler OnShowDisplayActionSheet = delegate { };
    }
}
