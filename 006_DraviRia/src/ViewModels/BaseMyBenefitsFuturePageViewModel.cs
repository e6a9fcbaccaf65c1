/*
 * Lists the months that have benefits after the current one and shows the balances of whichever
 * month is picked. refresh clears the pick and the balances, then calls GetFutureBenefitList. Once
 * the months arrive, the first one is assigned to SelectedMonth, whose setter calls
 * GetFutureBenefits; a tap through MonthSelectedCommand follows the same path. The sorting,
 * formatting and tile colours come from static helpers on BaseMyBenefitsPageViewModel.
 * AppendPayLoad supplies each request's token and language, and for a month request also its
 * IssueYear and IssueMonth.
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
    /// View model for the future benefits page: the months that have benefits after the current
    /// one (GetFutureBenefitList) and the balances of the picked month (GetFutureBenefits).
    /// </summary>
    public class BaseMyBenefitsFuturePageViewModel : BaseViewModel
    {
        #region private variables
        /// <summary>
        /// Both collections start empty, so bindings never see null before the first load.
        /// </summary>
        private ObservableCollection<MobileBenefitList> _futureBenefitMonths = new ObservableCollection<MobileBenefitList>();
        private ObservableCollection<MobileBenefit> _benefits = new ObservableCollection<MobileBenefit>();
        private MobileBenefitList _selectedMonth;
        private bool _showDefaultMessage;
        private bool _isNotEmpty;
        #endregion

        #region Property Get Strings
        /// <summary>
        /// Both texts are read from their arrays at LangNum on each get; refresh raises their
        /// changes after a language switch.
        /// </summary>
        public string TextFutureBenefitMonthsAreNotAvailable { get { return global::Config.BaseConfiguration.TextFutureBenefitMonthsAreNotAvailable[global::Config.BaseConfiguration.LangNum]; } }
        public string TextBenefitsAreNotAvailable { get { return global::Config.BaseConfiguration.TextBenefitsAreNotAvailable[global::Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        /// <summary>
        /// Months with future benefits, sorted by date.
        /// </summary>
        public ObservableCollection<MobileBenefitList> FutureBenefitMonths
        {
            get { return _futureBenefitMonths; }
            set
            {
                _futureBenefitMonths = value;
                OnPropertyChanged(nameof(FutureBenefitMonths));
            }
        }

        /// <summary>
        /// Balances of SelectedMonth.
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

        /// <summary>
        /// Setting a month loads its balances.
        /// </summary>
        public MobileBenefitList SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                _selectedMonth = value;
                OnPropertyChanged(nameof(SelectedMonth));
                // A null value only clears the pick. Only a non-null month starts a balances
                // request, so each assignment of a month reloads its balances, even when it is the
                // same month again.
                if (value != null)
                {
                    GetFutureBenefits();
                }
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

        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(IsNotEmpty));
            }
        }
        #endregion

        #region "Constructors"
        public BaseMyBenefitsFuturePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = global::Config.BaseConfiguration.TextBenefits[global::Config.BaseConfiguration.LangNum];

            // refresh runs on each "MyBenefitsFuturePage" message; its sender and argument are not
            // used.
            MessagingCenter.Subscribe<string, string>("Refresh", "MyBenefitsFuturePage", (sender, arg) =>
            {
                refresh();
            });
        }

        public BaseMyBenefitsFuturePageViewModel()
        {
        }
        #endregion

        #region Baseclass overrides
        public override void refresh()
        {
            FaTitle = global::Config.BaseConfiguration.TextBenefits[0];
            base.refresh();
            Title = global::Config.BaseConfiguration.TextBenefits[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(TextFutureBenefitMonthsAreNotAvailable));
            OnPropertyChanged(nameof(TextBenefitsAreNotAvailable));

            // The pick is cleared and the old balances are dropped before the months reload, so
            // the previous month's balances do not stay on screen while the request is pending.
            _selectedMonth = null;
            OnPropertyChanged(nameof(SelectedMonth));
            Benefits = new ObservableCollection<MobileBenefit>();
            GetFutureBenefitList();
        }

        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            // Any other request type gets an empty parameter set.
            if (requestType == WebServiceRequestType.MYBENEFITSMONTHS)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            else if (requestType == WebServiceRequestType.MYBENEFITSBYMONTH)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // IssueYear and IssueMonth are taken from SelectedMonth as it came in the months
                // response; with no month picked, both values are null.
                payload.Add("IssueYear", SelectedMonth?.IssueYear);
                payload.Add("IssueMonth", SelectedMonth?.IssueMonth);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            return payload;
        }

        /// <summary>
        /// These overrides route the base class's month and balance loads to this page's own
        /// methods.
        /// </summary>
        public override void GetBenefitMonths()
        {
            GetFutureBenefitList();
        }

        public override void GetMonthBenefits()
        {
            GetFutureBenefits();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Loads the months with future benefits; the first month is then picked.
        /// </summary>
        public virtual async void GetFutureBenefitList()
        {
            IsBusy = true;
            // Casting a null response gives a null array, which BenefitMonths turns into an empty
            // list.
            var response = (MobileBenefitList[])(await ProcessWebServiceRequest(WebServiceRequestType.MYBENEFITSMONTHS));

            // The selector always returns false, so every month is first drawn unselected;
            // GetFutureBenefits marks the pick afterwards.
            var months = BaseMyBenefitsPageViewModel.BenefitMonths(this, response, month => false);
            FutureBenefitMonths = months;
            // IsBusy is cleared here and set again by GetFutureBenefits when the first month is
            // assigned below.
            IsBusy = false;

            // With no months, Benefits stays empty as refresh left it, and the default message
            // shows.
            if (months.Count == 0)
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
                return;
            }

            SelectedMonth = months[0];
        }

        /// <summary>
        /// Loads the balances of SelectedMonth and marks it as the picked month.
        /// </summary>
        public virtual async void GetFutureBenefits()
        {
            if (SelectedMonth == null)
            {
                return;
            }

            // Every month is recoloured, so the tile that was picked before returns to the
            // unselected colours.
            foreach (var month in FutureBenefitMonths)
            {
                BaseMyBenefitsPageViewModel.MarkMonth(this, month, month == SelectedMonth);
            }

            IsBusy = true;
            var response = (MobileBenefit[])(await ProcessWebServiceRequest(WebServiceRequestType.MYBENEFITSBYMONTH));
            // A null response counts as no balances; an empty result then gives IsNotEmpty false
            // and ShowDefaultMessage true.
            Benefits = new ObservableCollection<MobileBenefit>(response ?? new MobileBenefit[0]);
            IsNotEmpty = Benefits.Count > 0;
            ShowDefaultMessage = !IsNotEmpty;
            IsBusy = false;
        }
        #endregion

        #region Commands
        public ICommand MonthSelectedCommand
        {
            get
            {
                // A null parameter clears SelectedMonth without loading anything, so the balances
                // already shown stay.
                return new Command<MobileBenefitList>((month) =>
                {
                    SelectedMonth = month;
                });
            }
        }
        #endregion
    }
}
