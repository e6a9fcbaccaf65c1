/*
 * Shows benefit balances for either the current month or one chosen future month, alongside the
 * list of future months. refresh chooses which: if the signed-in user has isFutureDateSelect and
 * selectedBenefitDate set, that month is reloaded, otherwise the current month is. In both cases
 * the month list is fetched as well. Every balances load ends in ShowBenefits, which fills
 * Benefits and the three-per-row BenefitGroup and raises both static events. The choice of month
 * is also kept on the CurrentUserSingleton user, so it survives leaving and reopening the page.
 */
using Core;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Enums;
using DraviRia.Extensions;
using Factories;
using Services;
using Interfaces;
using Xamarin.Forms;
using SoldaRex.Services;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model for the benefits page: the current month's benefit balances, the months with
    /// future benefits, and the balances of a month picked from them. The page draws its tiles
    /// from the static OnBenefitListChange event.
    /// </summary>
    public class BaseMyBenefitsPageViewModel : BaseViewModel
    {
        #region private variables
        /// <summary>
        /// The collections start empty, so bindings have a list before the first response.
        /// </summary>
        private ObservableCollection<MobileBenefitGroup> _benefitGroup = new ObservableCollection<MobileBenefitGroup>();
        private ObservableCollection<MobileBenefitList> _futurebenefits = new ObservableCollection<MobileBenefitList>();
        private ObservableCollection<MobileBenefit> _benefits = new ObservableCollection<MobileBenefit>();
        /// <summary>
        /// There are separate busy flags for the current-month and future-month loads; ShowBenefits
        /// clears both.
        /// </summary>
        private bool _isCurrentMonthsBusy;
        private bool _isFutureBenefitsBusy;
        private bool _stackLayoutVisibleCurrent = true;
        private bool _showDefaultMessage;
        /// <summary>
        /// Holds the future month whose balances are shown, or null while the current month is
        /// shown; GetMonthBenefits and the MYBENEFITSBYMONTH payload read it.
        /// </summary>
        private MobileBenefitList _selectedBenefitMonth;
        #endregion

        #region Events
        /// <summary>
        /// Raised with the benefits in rows of three after each load.
        /// </summary>
        public static event ListRefreshHandler OnListChanged = delegate { };

        /// <summary>
        /// Raised with the loaded benefits; the page builds one tile per benefit from it.
        /// </summary>
        public static event OnBenefitListHandler OnBenefitListChange = delegate { };
        #endregion

        #region Property Get Strings
        public string TextBenefitsAreNotAvailable { get { return global::Config.BaseConfiguration.TextBenefitsAreNotAvailable[global::Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        /// <summary>
        /// The colour is read from the theme manager on each get; refresh raises its change so a
        /// new theme's colour is picked up.
        /// </summary>
        public Color GradientColor
        {
            get
            {
                return _themeManager.GradientTopColor;
            }
        }

        public ObservableCollection<MobileBenefitGroup> BenefitGroup
        {
            get { return _benefitGroup; }
            set
            {
                _benefitGroup = value;
                OnPropertyChanged(nameof(BenefitGroup));
            }
        }

        /// <summary>
        /// The months that have benefits after the current one, from GetFutureBenefitList.
        /// </summary>
        public ObservableCollection<MobileBenefitList> Futurebenefits
        {
            get { return _futurebenefits; }
            set
            {
                _futurebenefits = value;
                OnPropertyChanged(nameof(Futurebenefits));
            }
        }

        /// <summary>
        /// The benefits shown: the current month's, or those of the picked future month.
        /// </summary>
        public ObservableCollection<MobileBenefit> Benefits
        {
            get { return _benefits; }
            set
            {
                _benefits = value;
                OnPropertyChanged(nameof(Benefits));
            }
        }

        public bool IsCurrentMonthsBusy
        {
            get { return _isCurrentMonthsBusy; }
            set
            {
                _isCurrentMonthsBusy = value;
                OnPropertyChanged(nameof(IsCurrentMonthsBusy));
            }
        }

        public bool IsFutureBenefitsBusy
        {
            get { return _isFutureBenefitsBusy; }
            set
            {
                _isFutureBenefitsBusy = value;
                OnPropertyChanged(nameof(IsFutureBenefitsBusy));
            }
        }

        /// <summary>
        /// True while the current month is shown, false while a future month is.
        /// </summary>
        public bool StackLayoutVisibleCurrent
        {
            get { return _stackLayoutVisibleCurrent; }
            set
            {
                _stackLayoutVisibleCurrent = value;
                OnPropertyChanged(nameof(StackLayoutVisibleCurrent));
            }
        }

        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged(nameof(ShowDefaultMessage));
            }
        }
        #endregion

        #region "Constructors"
        public BaseMyBenefitsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = global::Config.BaseConfiguration.TextBenefits[global::Config.BaseConfiguration.LangNum];

            // refresh runs on each "MyBenefitsPage" message; its sender and argument are not used.
            MessagingCenter.Subscribe<string, string>("Refresh", "MyBenefitsPage", (sender, arg) =>
            {
                refresh();
            });

            // The page sends the tapped month's date text; that month's benefits are loaded.
            MessagingCenter.Subscribe<string, string>("FutureDateSelect", "DateSelected", (sender, arg) =>
            {
                OnFutureDateSelected(arg);
            });
        }

        public BaseMyBenefitsPageViewModel()
        {
        }
        #endregion

        #region Baseclass overrides
        public override void refresh()
        {
            FaTitle = global::Config.BaseConfiguration.TextBenefits[0];
            base.refresh();
            Title = global::Config.BaseConfiguration.TextBenefits[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(TextBenefitsAreNotAvailable));
            OnPropertyChanged(nameof(GradientColor));

            // The stored flag and month let the page reopen on a future month picked earlier. If
            // either is cleared, the page falls back to the current month.
            var currentUser = CurrentUserSingleton.Instance.CurrentUser;
            if (currentUser != null && currentUser.isFutureDateSelect && currentUser.selectedBenefitDate != null)
            {
                // The field is set before GetMonthBenefits runs, because that method loads the
                // current month when the field is null.
                _selectedBenefitMonth = currentUser.selectedBenefitDate;
                StackLayoutVisibleCurrent = false;
                GetMonthBenefits();
            }
            else
            {
                GetCurrentBenefits();
            }
            // The month list is requested without waiting for the balances, since neither async
            // void call is awaited here.
            GetBenefitMonths();
        }

        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            // The current-month request and the month-list request carry the same token and
            // language; any type not listed here gets an empty parameter set.
            if (requestType == WebServiceRequestType.CURRENTMONTHBENEFITS || requestType == WebServiceRequestType.MYBENEFITSMONTHS)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            else if (requestType == WebServiceRequestType.MYBENEFITSBYMONTH)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // These are the year and month of the picked future month; the null-conditional
                // gives null values when no month is picked.
                payload.Add("IssueYear", _selectedBenefitMonth?.IssueYear);
                payload.Add("IssueMonth", _selectedBenefitMonth?.IssueMonth);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            return payload;
        }

        /// <summary>
        /// Loads the current month's balances (GetCurrentBenefits).
        /// </summary>
        public virtual async void GetCurrentBenefits()
        {
            IsCurrentMonthsBusy = true;
            StackLayoutVisibleCurrent = true;
            // Clearing the pick means a later GetBenefitMonths draws no month as selected, and a
            // retry through GetMonthBenefits loads the current month again.
            _selectedBenefitMonth = null;

            if (CurrentUserSingleton.Instance.CurrentUser != null)
            {
                // Resetting isFutureDateSelect stops the next refresh from restoring a future
                // month. The date stored is today's, with its time set to midnight.
                CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = false;
                CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = true;
                CurrentUserSingleton.Instance.CurrentUser.selectedCurrentBenefitDate = DateTime.Now.Date;
            }

            // A null response becomes a null array here, and ShowBenefits then shows the empty
            // message.
            var response = (MobileBenefit[])(await ProcessWebServiceRequest(WebServiceRequestType.CURRENTMONTHBENEFITS));
            ShowBenefits(response);
        }

        /// <summary>
        /// Loads the balances of the picked future month (GetFutureBenefits); with no month picked
        /// the current month is loaded. The retry of a failed benefits request comes here too.
        /// </summary>
        public async override void GetMonthBenefits()
        {
            if (_selectedBenefitMonth == null)
            {
                GetCurrentBenefits();
                return;
            }

            // The busy flag and the hidden current layout are set before the request, so the page
            // switches view while loading.
            IsFutureBenefitsBusy = true;
            StackLayoutVisibleCurrent = false;

            var response = (MobileBenefit[])(await ProcessWebServiceRequest(WebServiceRequestType.MYBENEFITSBYMONTH));
            ShowBenefits(response);
        }

        /// <summary>
        /// Loads the months with future benefits (GetFutureBenefitList), sorted by date; the
        /// picked month is drawn selected.
        /// </summary>
        public async override void GetBenefitMonths()
        {
            var response = (MobileBenefitList[])(await ProcessWebServiceRequest(WebServiceRequestType.MYBENEFITSMONTHS));

            // Months are matched on their IssueYear and IssueMonth values rather than on object
            // identity, so a month stored from an earlier response still matches its entry in the
            // fresh one.
            Futurebenefits = BenefitMonths(this, response, month => _selectedBenefitMonth != null && _selectedBenefitMonth.IssueYear == month.IssueYear && _selectedBenefitMonth.IssueMonth == month.IssueMonth);
        }

        /// <summary>
        /// The months of a GetFutureBenefitList response, sorted and formatted, for this page and
        /// the future benefits page; isSelected tells which month is drawn selected.
        /// </summary>
        internal static ObservableCollection<MobileBenefitList> BenefitMonths(BaseViewModel page, MobileBenefitList[] response, Func<MobileBenefitList, bool> isSelected)
        {
            var months = new ObservableCollection<MobileBenefitList>();
            if (response != null)
            {
                // Months whose IssueYear or IssueMonth does not parse as an integer are dropped;
                // for example, IssueMonth "07" with IssueYear "abc" is dropped. The remaining
                // months are ordered by FutureDate.
                foreach (var month in response.Where(m => int.TryParse(m.IssueYear, out _) && int.TryParse(m.IssueMonth, out _)).OrderBy(m => m.FutureDate))
                {
                    // The response objects are updated in place and the same instances are added
                    // to the list, so any code holding them sees the new fields.
                    month.SortDateTime = month.FutureDate;
                    // The long text uses the current language's culture, so the month name is
                    // localised, and an unknown language code makes new CultureInfo throw
                    // CultureNotFoundException. The short text is culture-invariant with a
                    // two-digit month, so month seven gives "07".
                    month.FutureDateFormatted = month.FutureDate.ToString("MMMM yyyy", new CultureInfo(global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]));
                    month.FutureShortDateFormatted = month.FutureDate.ToString("MM/yyyy", CultureInfo.InvariantCulture);
                    MarkMonth(page, month, isSelected(month));
                    months.Add(month);
                }
            }
            return months;
        }

        /// <summary>
        /// Draws a month tile in the page's selected or unselected colours.
        /// </summary>
        internal static void MarkMonth(BaseViewModel page, MobileBenefitList month, bool isSelected)
        {
            // The colours come from the calling page's own theme properties, so each page marks
            // months in its own colours.
            month.BackgroundColorFrame = isSelected ? page.EntryColorBackground : page.LightBorderColor;
            month.BorderColorFrame = isSelected ? page.NavigationBarBackground : page.PlaceholderTextColor;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// The date text is the month's FutureShortDateFormatted ("MM/yyyy") or
        /// FutureDateFormatted; a text that names no listed month is ignored.
        /// </summary>
        private void OnFutureDateSelected(string dateText)
        {
            // Until the month list has loaded, Futurebenefits is empty, so a tap finds no month
            // and is ignored.
            if (string.IsNullOrEmpty(dateText) || Futurebenefits == null)
            {
                return;
            }

            var text = dateText.Trim();
            // After trimming, the match is exact and ordinal, and the first listed month whose
            // short or long text equals the tapped text wins.
            var month = Futurebenefits.FirstOrDefault(m => text.Equals(m.FutureShortDateFormatted) || text.Equals(m.FutureDateFormatted));
            if (month == null)
            {
                return;
            }

            // The pick is also stored on the user, so refresh can restore it when the page is
            // opened again.
            _selectedBenefitMonth = month;
            if (CurrentUserSingleton.Instance.CurrentUser != null)
            {
                CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = true;
                CurrentUserSingleton.Instance.CurrentUser.selectedBenefitDate = month;
            }
            GetMonthBenefits();
        }

        /// <summary>
        /// Fills Benefits and BenefitGroup (rows of three) and raises both list events; a null
        /// response shows the empty message.
        /// </summary>
        private void ShowBenefits(MobileBenefit[] response)
        {
            var benefits = new ObservableCollection<MobileBenefit>(response ?? new MobileBenefit[0]);
            Benefits = benefits;

            var groups = new ObservableCollection<MobileBenefitGroup>();
            // Benefits are cut into rows of three. With seven benefits, i takes 0, 3 and 6, giving
            // three rows, and only the first slot of the last row is filled.
            for (int i = 0; i < benefits.Count; i += 3)
            {
                var group = new MobileBenefitGroup();
                SetGroupItem(group, 1, benefits[i]);
                if (i + 1 < benefits.Count) SetGroupItem(group, 2, benefits[i + 1]);
                if (i + 2 < benefits.Count) SetGroupItem(group, 3, benefits[i + 2]);
                groups.Add(group);
            }
            BenefitGroup = groups;

            ShowDefaultMessage = benefits.Count == 0;

            // The events are raised after the properties are set, so handlers see the new lists,
            // and their delegate { } initialisers mean these calls never hit a null event.
            OnListChanged(groups);
            OnBenefitListChange(benefits);

            // Both busy flags are cleared, whichever load called this method.
            IsCurrentMonthsBusy = false;
            IsFutureBenefitsBusy = false;
        }

        private static void SetGroupItem(MobileBenefitGroup group, int position, MobileBenefit benefit)
        {
            // Tag and BenefitCategory both receive CategoryCode.
            var description = benefit.FoodDescription;
            var quantity = benefit.RemainingQuantityString;
            var unit = benefit.FoodPackageSize;
            var category = benefit.CategoryCode;
            // Positions 1 and 2 fill their own slots; any other value fills slot 3.
            switch (position)
            {
                case 1:
                    group.Tag1 = category; group.BenefitCategory1 = category; group.BenefitDescription1 = description; group.BenefitQuantity1 = quantity; group.BenefitUnit1 = unit;
                    break;
                case 2:
                    group.Tag2 = category; group.BenefitCategory2 = category; group.BenefitDescription2 = description; group.BenefitQuantity2 = quantity; group.BenefitUnit2 = unit;
                    break;
                default:
                    group.Tag3 = category; group.BenefitCategory3 = category; group.BenefitDescription3 = description; group.BenefitQuantity3 = quantity; group.BenefitUnit3 = unit;
                    break;
            }
        }

        private void OnBenefitSelected(MobileBenefit benefit)
        {
            if (benefit == null)
            {
                return;
            }

            // The analytics name uses index 0 of the text array, not LangNum.
            _iAnalyticsReport.LogMethodEvent(global::Config.BaseConfiguration.TextBenefits[0], "OnBenefitSelected");
            if (CurrentUserSingleton.Instance.CurrentUser != null)
            {
                // The tapped benefit is stored on the signed-in user before navigating; with no
                // user, navigation still happens without storing it.
                CurrentUserSingleton.Instance.CurrentUser.selectedMobileBenefit = benefit;
            }
            WCCPush(NavigationType.MYBENEFITDETAILNAVIGATION);
        }
        #endregion

        #region Commands
        /// <summary>
        /// Opens the approved-brands page of the tapped benefit.
        /// </summary>
        public ICommand BenefitSelectedWithParameterCommand
        {
            get
            {
                return new Command<MobileBenefit>((benefit) =>
                {
                    OnBenefitSelected(benefit);
                });
            }
        }

        public ICommand CurrentBenefitsCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Reloads the current month, and through GetCurrentBenefits also clears any
                    // stored future pick.
                    GetCurrentBenefits();
                });
            }
        }

        public ICommand FutureBenefitsCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Opens the separate future-months page instead of loading the months here.
                    WCCPush(NavigationType.MYBENEFITSMONTHSNAVIGATION);
                });
            }
        }

        public ICommand UPCScanCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (CurrentUserSingleton.Instance.CurrentUser != null)
                    {
                        // The benefits menu is recorded on the user before the scanner opens.
                        CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera = MenuType.MYBENEFITS;
                    }
                    WCCPush(NavigationType.UPCSCANNAVIGATION);
                });
            }
        }
        #endregion
    }
}
