/*
 * Backs the screen that shows whether a scanned UPC is approved and what benefit balance it has.
 * The constructor subscribes to the "UPCScanPage" and "UPCScanPageCleanup" messages. A refresh
 * clears every display field, renotifies the computed labels and starts UPCLookUp. UPCLookUp sends
 * the scanned code taken from the current user singleton and fills the bindable properties for one
 * of three outcomes: a connection error, a benefit array, or no result. When there is no result
 * and UPC submission is enabled, a second status request decides whether the submit button
 * appears. The commands either navigate to the camera or raise the static toggle event with 1 or
 * 0.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

using Xamarin.Forms;

using Interfaces;
using Config;
using DraviRia.Extensions;
using Enums;

using SoldaRex.Services;
using SoldaRex.Models;

using Core;
using DalsaNor.Interfaces;
using DataObjects;
using RALRIVEL.Interfaces;
using RALRIVEL.Config;

namespace DraviRia.ViewModels
{
    public class BaseUPCScanPageViewModel : DraviRia.ViewModels.BaseViewModel
    {
        #region Properties and Fields
        /// <summary>
        /// Backing field for StateVendorMail. It is cleared on every refresh, scan and lookup, and
        /// filled only when a UPC is not approved.
        /// </summary>
        private string _stateVendorMail = "";
        private string _upcNotRALRIVELApproved1 = "";
        private string _upcNotRALRIVELApproved2 = "";
        private string _upcNotRALRIVELApproved3 = "";
        /// <summary>
        /// Set only by UPCLookUp, which picks one of three colors depending on whether there is a
        /// benefit and whether its balance is zero.
        /// </summary>
        private Color _remainingQuantityColor;
        private Color _statusColor;
        private string _upcDisclaimer = "";

        /// <summary>
        /// Backing field for TextUPC.
        /// </summary>
        private string _textScan = "";

        bool _isNotScanMode = false;
        bool _openScan = false;
        Color _gradientColor;
        /// <summary>
        /// Backing field for UPCScannedItem.
        /// </summary>
        string _UPCScannedItem = "";
        string _statusMessage = "";
        string _statusDetails = "";
        string _foodDescription = "";
        string _foodShoppingListDescription = "";
        string _startBenefitDate = "";
        string _endBenefitDate = "";
        string _issuedQuantity = "";
        string _remainingQuantity = "";
        string _benefitItemImageURL = "";
        string _notEligibleURL = "";
        string _eligibleURL = "";
        /// <summary>
        /// True only after a lookup has returned a benefit array. IsEmpty and the submit-text
        /// properties are computed from it.
        /// </summary>
        bool _isNotEmpty = false;
        bool _benefitPeriodAvailable = false;
        bool _benefitAvailable = false;

        bool _isProcessing = false;
        /// <summary>
        /// Holds the code sent by the most recent lookup. It is copied from the current user before
        /// the request.
        /// </summary>
        string _upcScanCode = "";

        /// <summary>
        /// Drives both the submit button and ScanButtonColumnSpan.
        /// </summary>
        bool _isSubmitAvailable;
        /// <summary>
        /// Comes from the injected configuration in the constructor and decides whether a rejected
        /// UPC leads to a status request.
        /// </summary>
        bool _isEnableUPCSubmit;
        GridLength _circularImageHeight;
        GridLength _backgroundImageHeight;
        bool _showLoadingIndicator;
        bool _isShowScannedbarCode = false;
        bool _isShowFoodBalance = false;

        string _textUPCNoBenefits = "";
        int height;
        #endregion
        #region Public Properties
        /// <summary>
        /// Returns this same instance.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Raises its own change notification on every set, even when the value does not change.
        /// </summary>
        public Color RemainingQuantityColor
        {
            set
            {
                _remainingQuantityColor = value;
                OnPropertyChanged(nameof(RemainingQuantityColor));
            }
            get
            {
                return _remainingQuantityColor;
            }
        }

        public Color StatusColor
        {
            set
            {
                _statusColor = value;
                OnPropertyChanged(nameof(StatusColor));
            }
            get
            {
                return _statusColor;
            }
        }

        /// <summary>
        /// Each Text* property indexes a per-language array with BaseConfiguration.LangNum on every
        /// read. Bindings only pick up a language change when refresh raises their names again.
        /// </summary>
        public string InstructionHeader => BaseConfiguration.InstructionHeader[BaseConfiguration.LangNum];

        public Color UPCApprovedColor => BaseThemeManager.UPCApprovedColor;

        public Color UPCNotApprovedColor => BaseThemeManager.UPCNotApprovedColor;

        public Color UPCDisclaimerColor => BaseThemeManager.UPCNotDisclaimerColor;

        public Color UPCApprovedNoBenefitsColor => BaseThemeManager.UPCApprovedNoBenefitsColor;

        public Color UPCNotApprovedSubmitInfoColor => BaseThemeManager.UPCNotApprovedSubmitInfoColor;

        public string TextIssuedQuantity => BaseConfiguration.TextIssuedQuantity[BaseConfiguration.LangNum];

        /// <summary>
        /// Returns the same configured string as TextFoodBalance.
        /// </summary>
        public string TextRemainingQuantity => Configuration.TextFoodBalance[BaseConfiguration.LangNum];

        public string TextDescription => BaseConfiguration.TextDescription[BaseConfiguration.LangNum];

        public string TextUPCCode => BaseConfiguration.TextUPCCode[BaseConfiguration.LangNum];

        public string TextBenefitStartDate => BaseConfiguration.TextBenefitStart[BaseConfiguration.LangNum];

        public string TextBenefitEndDate => BaseConfiguration.TextBenefitEndDate[BaseConfiguration.LangNum];

        public string TextSubmit => BaseConfiguration.TextSubmit[BaseConfiguration.LangNum];

        public string TextCancel => BaseConfiguration.TextCancel[BaseConfiguration.LangNum];

        public string TextContinue => BaseConfiguration.TextContinue[BaseConfiguration.LangNum];

        public string TextFoodBalance => Configuration.TextFoodBalance[BaseConfiguration.LangNum];

        /// <summary>
        /// Resolves IConfiguration through DependencyService on every read, then picks the current
        /// language's entry.
        /// </summary>
        public string TextSubmitInfoTitle1 => DependencyService.Get<global::Interfaces.IConfiguration>().GetTextSubmitInfoTitle1()[BaseConfiguration.LangNum];

        public string TextSubmitInfoTitle2 => DependencyService.Get<global::Interfaces.IConfiguration>().GetTextSubmitInfoTitle2()[BaseConfiguration.LangNum];

        public string TextSubmitInfoTitle3 => DependencyService.Get<global::Interfaces.IConfiguration>().GetTextSubmitInfoTitle3()[BaseConfiguration.LangNum];
        public string TextSubmitInstruction1 => BaseConfiguration.TextSubmitInstruction1[BaseConfiguration.LangNum];

        public string TextSubmitInstruction2 => BaseConfiguration.TextSubmitInstruction22[BaseConfiguration.LangNum];

        public string TextSubmitInstruction3 => BaseConfiguration.TextSubmitInstruction3[BaseConfiguration.LangNum];
        public string StateVendorMail
        {
            get
            {
                return _stateVendorMail;
            }
            set
            {
                _stateVendorMail = value;
                OnPropertyChanged(nameof(StateVendorMail));
            }
        }

        /// <summary>
        /// Holds the main explanation for a UPC that is not approved. Its text depends on the
        /// status-request outcome, or on whether submission is disabled.
        /// </summary>
        public string UPCNotRALRIVELApproved1
        {
            get
            {
                return _upcNotRALRIVELApproved1;
            }
            set
            {
                _upcNotRALRIVELApproved1 = value;
                OnPropertyChanged(nameof(UPCNotRALRIVELApproved1));
            }
        }

        /// <summary>
        /// Its backing field is also where the lookup places the no-connection message.
        /// </summary>
        public string TextUPCNotRALRIVELApproved2
        {
            get
            {
                return _upcNotRALRIVELApproved2;
            }
            set
            {
                _upcNotRALRIVELApproved2 = value;
                OnPropertyChanged(nameof(TextUPCNotRALRIVELApproved2));
            }
        }

        public string TextUPCNotRALRIVELApproved3
        {
            get
            {
                return _upcNotRALRIVELApproved3;
            }
            set
            {
                _upcNotRALRIVELApproved3 = value;
                OnPropertyChanged(nameof(TextUPCNotRALRIVELApproved3));
            }
        }

        /// <summary>
        /// Receives the configured not-approved disclaimer both for a connection error and for a
        /// missing result.
        /// </summary>
        public string UPCDisclaimer
        {
            get
            {
                return _upcDisclaimer;
            }
            set
            {
                _upcDisclaimer = value;
                OnPropertyChanged(nameof(UPCDisclaimer));
            }
        }
        public bool IsNotScaneMode
        {
            set
            {
                _isNotScanMode = value;
                OnPropertyChanged("IsNotScanMode");
            }
            get
            {
                return _isNotScanMode;
            }
        }

        public bool OpenScan
        {
            set
            {
                _openScan = value;
                OnPropertyChanged(nameof(OpenScan));
            }
            get
            {
                return _openScan;
            }
        }

        /// <summary>
        /// Reads the theme manager on every access. refresh raises this name so that a theme change
        /// becomes visible.
        /// </summary>
        public Color GradientColor
        {
            get
            {
                return _themeManager.BodyMenuItemsBackgroundColor;
            }
        }

        /// <summary>
        /// Set only through this setter; nothing else in this class assigns it.
        /// </summary>
        public string UPCScannedItem
        {
            set
            {
                _UPCScannedItem = value;
                OnPropertyChanged(nameof(UPCScannedItem));
            }
            get
            {
                return _UPCScannedItem;
            }
        }

        public string StatusMessage
        {
            set
            {
                _statusMessage = value;
                OnPropertyChanged(nameof(StatusMessage));
            }
            get
            {
                return _statusMessage;
            }
        }

        public string StatusDetails
        {
            set
            {
                _statusDetails = value;
                OnPropertyChanged(nameof(StatusDetails));
            }
            get
            {
                return _statusDetails;
            }
        }

        public string FoodDescription
        {
            set
            {
                _foodDescription = value;
                OnPropertyChanged(nameof(FoodDescription));
            }
            get
            {
                return _foodDescription;
            }
        }

        public string FoodShoppingListDescription
        {
            set
            {
                _foodShoppingListDescription = value;
                OnPropertyChanged(nameof(FoodShoppingListDescription));
            }
            get
            {
                return _foodShoppingListDescription;
            }
        }

        public string StartBenefitDate
        {
            set
            {
                _startBenefitDate = value;
                OnPropertyChanged(nameof(StartBenefitDate));
            }
            get
            {
                return _startBenefitDate;
            }
        }

        public string EndBenefitDate
        {
            set
            {
                _endBenefitDate = value;
                OnPropertyChanged(nameof(EndBenefitDate));
            }
            get
            {
                return _endBenefitDate;
            }
        }

        public string IssuedQuantity
        {
            set
            {
                _issuedQuantity = value;
                OnPropertyChanged(nameof(IssuedQuantity));
            }
            get
            {
                return _issuedQuantity;
            }
        }

        /// <summary>
        /// Holds display text, not a number. Examples are "$12.50", "3 OZ", "0" or the cap-check
        /// sentence.
        /// </summary>
        public string RemainingQuantity
        {
            set
            {
                _remainingQuantity = value;
                OnPropertyChanged(nameof(RemainingQuantity));
            }
            get
            {
                return _remainingQuantity;
            }
        }

        public string BenefitItemImageURL
        {
            set
            {
                _benefitItemImageURL = value;
                OnPropertyChanged(nameof(BenefitItemImageURL));
            }
            get
            {
                return _benefitItemImageURL;
            }
        }

        public string NotEligibleURL
        {
            set
            {
                _notEligibleURL = value;
                OnPropertyChanged(nameof(NotEligibleURL));

            }
            get
            {
                return _notEligibleURL;
            }
        }

        public string EligibleURL
        {
            set
            {
                _eligibleURL = value;
                OnPropertyChanged(nameof(EligibleURL));

            }
            get
            {
                return _eligibleURL;
            }
        }

        /// <summary>
        /// Besides its own name, the setter notifies IsEmpty, IsEnableNewUPCText,
        /// IsEnableLegacyUPCText and UPCSubmitTextHeight. Those are computed from _isNotEmpty and
        /// have no setters, so without these calls their bindings would keep stale values.
        /// </summary>
        public bool IsNotEmpty
        {
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(UPCSubmitTextHeight));
                OnPropertyChanged(nameof(IsEnableNewUPCText));
                OnPropertyChanged(nameof(IsEnableLegacyUPCText));
                OnPropertyChanged(nameof(IsNotEmpty));
                OnPropertyChanged(nameof(IsEmpty));
            }
            get
            {
                return _isNotEmpty;
            }
        }

        public bool BenefitPeriodAvailable
        {
            set
            {
                _benefitPeriodAvailable = value;
                OnPropertyChanged(nameof(BenefitPeriodAvailable));
            }
            get
            {
                return _benefitPeriodAvailable;
            }
        }
        public bool BenefitAvailable
        {
            set
            {
                _benefitAvailable = value;
                OnPropertyChanged(nameof(BenefitAvailable));
            }
            get
            {
                return _benefitAvailable;
            }
        }



        /// <summary>
        /// Computed from the field, so IsNotEmpty's setter must raise this name.
        /// </summary>
        public bool IsEmpty => !_isNotEmpty;

        public bool IsProcessing
        {
            set
            {
                _isProcessing = value;
                OnPropertyChanged(nameof(IsProcessing));
            }
            get
            {
                return _isProcessing;
            }
        }

        public string UPCScanCode
        {
            set
            {
                _upcScanCode = value;
                OnPropertyChanged(nameof(UPCScanCode));
            }
            get
            {
                return _upcScanCode;
            }
        }
        /// <summary>
        /// The setter also notifies ScanButtonColumnSpan, because that value is computed from this
        /// field.
        /// </summary>
        public bool IsSubmitAvailable
        {
            set
            {
                _isSubmitAvailable = value;
                OnPropertyChanged(nameof(IsSubmitAvailable));
                OnPropertyChanged(nameof(ScanButtonColumnSpan));
            }
            get
            {
                return _isSubmitAvailable;
            }
        }

        /// <summary>
        /// The scan button spans one grid column when submit is offered and three columns
        /// otherwise.
        /// </summary>
        public int ScanButtonColumnSpan => _isSubmitAvailable ? 1 : 3;

        /// <summary>
        /// Like IsNotEmpty, it also notifies the three properties that are computed from it.
        /// </summary>
        public bool IsEnableUPCSubmit
        {
            set
            {
                _isEnableUPCSubmit = value;
                OnPropertyChanged(nameof(UPCSubmitTextHeight));
                OnPropertyChanged(nameof(IsEnableNewUPCText));
                OnPropertyChanged(nameof(IsEnableLegacyUPCText));
                OnPropertyChanged(nameof(IsEnableUPCSubmit));
            }
            get
            {
                return _isEnableUPCSubmit;
            }
        }

        /// <summary>
        /// When IsEmpty is true, exactly one of these two is true, chosen by IsEnableUPCSubmit.
        /// When a benefit is shown, both are false.
        /// </summary>
        public bool IsEnableNewUPCText => IsEmpty && IsEnableUPCSubmit;
        public bool IsEnableLegacyUPCText => IsEmpty && !IsEnableUPCSubmit;

        /// <summary>
        /// The value is 30 unless submission is enabled and a benefit is shown. Example:
        /// IsEnableUPCSubmit true and IsEmpty true gives 30, and IsEnableUPCSubmit false gives 30.
        /// Only IsEnableUPCSubmit true with IsEmpty false calls CalcSFSSize, using the screen
        /// height scaled by the ratio of scaled density to density, with 40.
        /// </summary>
        public GridLength UPCSubmitTextHeight =>
                    IsEnableUPCSubmit ? (IsEmpty ? 30 : BaseThemeManager.CalcSFSSize(BaseConfiguration.ScaleHeight * BaseConfiguration.DMScaledDensity / BaseConfiguration.DMDensity, 40)) : 30;

        /// <summary>
        /// The constructor gives it 35, and WhiteBackgroundImageHeight gets twice that.
        /// </summary>
        public GridLength CircularImageHeight
        {
            set
            {
                _circularImageHeight = value;
                OnPropertyChanged(nameof(CircularImageHeight));
            }
            get
            {
                return _circularImageHeight;
            }
        }

        /// <summary>
        /// Backed by _backgroundImageHeight.
        /// </summary>
        public GridLength WhiteBackgroundImageHeight
        {
            set
            {
                _backgroundImageHeight = value;
                OnPropertyChanged(nameof(WhiteBackgroundImageHeight));
            }
            get
            {
                return _backgroundImageHeight;
            }
        }
        /// <summary>
        /// Turned on by the constructor, refresh, cleanup and scanUPC. Each branch of UPCLookUp
        /// turns it off once its fields are set.
        /// </summary>
        public bool ShowLoadingIndicator
        {
            set
            {
                _showLoadingIndicator = value;
                OnPropertyChanged(nameof(ShowLoadingIndicator));
            }
            get
            {
                return _showLoadingIndicator;
            }
        }
        /// <summary>
        /// Shown only in the not-approved branch of UPCLookUp.
        /// </summary>
        public bool IsShowScannedbarCode
        {
            set
            {
                _isShowScannedbarCode = value;
                OnPropertyChanged(nameof(IsShowScannedbarCode));
            }
            get
            {
                return _isShowScannedbarCode;
            }
        }

        /// <summary>
        /// True only when the lookup returned a benefit with a start date.
        /// </summary>
        public bool IsShowFoodBalance
        {
            set
            {
                _isShowFoodBalance = value;
                OnPropertyChanged(nameof(IsShowFoodBalance));
            }
            get
            {
                return _isShowFoodBalance;
            }
        }

        /// <summary>
        /// Backed by _textScan. After every lookup it holds the "scan new item" prompt, and it is
        /// cleared before a scan or refresh.
        /// </summary>
        public string TextUPC
        {
            set
            {
                _textScan = value;
                OnPropertyChanged(nameof(TextUPC));
            }
            get
            {
                return _textScan;
            }
        }

        /// <summary>
        /// Non-empty only when the item is approved but the response has no benefit start date.
        /// </summary>
        public string TextUPCNoBenefits
        {
            set
            {
                _textUPCNoBenefits = value;
                OnPropertyChanged(nameof(TextUPCNoBenefits));
            }
            get
            {
                return _textUPCNoBenefits;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The message subscriptions use string literals as the subscriber object, so every
        /// instance registers under the same "Refresh" and "Cleanup" keys. Their handlers call
        /// refresh and cleanup on this instance.
        /// </summary>
        public BaseUPCScanPageViewModel(Services.INavigator navigator, IService service, IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            Title = BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum];
            // The setter also notifies ScanButtonColumnSpan, so the scan button starts at its
            // three-column width.
            IsSubmitAvailable = false;
            global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
            IsEnableUPCSubmit = config.EnableUPCSubmit;
            ShowLoadingIndicator = false;
            _webservice = service;
            _dialogProvider = dialogProvider;
            // The circular image gets 35 units and the white background 70. The int values convert
            // implicitly to GridLength.
            int tmp = 35;
            CircularImageHeight = tmp;
            int imgsize = tmp * 2;
            WhiteBackgroundImageHeight = imgsize;
            height = imgsize;
            MessagingCenter.Subscribe<String, String>("Refresh", "UPCScanPage", (sender, arg) => {
                refresh();
            });

            MessagingCenter.Subscribe<String, String>("Cleanup", "UPCScanPageCleanup", (sender, arg) => {
                cleanup();
            });

            // Turned on last, so the loading indicator stays visible until the first lookup
            // finishes.
            ShowLoadingIndicator = true;
        }

        /// <summary>
        /// Leaves the services unset and makes no message subscriptions, so refresh, the lookup and
        /// the commands need the other constructor.
        /// </summary>
        public BaseUPCScanPageViewModel()
        {
        }


        #endregion
        #region Methods

        /// <summary>
        /// Runs on the "UPCScanPageCleanup" message. It resets the same display fields as refresh,
        /// but makes no request and leaves IsNotEmpty, Title and UPCScanCode as they were. The
        /// loading indicator is left on for the next lookup.
        /// </summary>
        void cleanup()
        {
            IsSubmitAvailable = false;
            FoodDescription = "";
            FoodShoppingListDescription = "";
            StartBenefitDate = "";
            EndBenefitDate = "";
            BenefitItemImageURL = "";
            EligibleURL = "";
            NotEligibleURL = "";
            UPCDisclaimer = "";
            UPCNotRALRIVELApproved1 = "";
            TextUPCNotRALRIVELApproved2 = "";
            TextUPCNotRALRIVELApproved3 = "";
            StateVendorMail = "";
            BenefitPeriodAvailable = false;
            BenefitAvailable = false;
            RemainingQuantity = "";
            IssuedQuantity = "";
            StatusMessage = "";
            TextUPC = "";
            TextUPCNoBenefits = "";
            IsSubmitAvailable = false;
            ShowLoadingIndicator = true;
            IsShowScannedbarCode = false;
            IsShowFoodBalance = false;
        }

        /// <summary>
        /// Runs on the "UPCScanPage" message. The order is base.refresh first, then field resets,
        /// then label notifications, and finally the lookup.
        /// </summary>
        public override void refresh()
        {

            // Always uses language index 0, while Title below uses the current language.
            FaTitle = BaseConfiguration.TextUPCScan[0];
            base.refresh();
            IsSubmitAvailable = false;
            FoodDescription = "";
            FoodShoppingListDescription = "";
            StartBenefitDate = "";
            EndBenefitDate = "";
            BenefitItemImageURL = "";
            EligibleURL = "";
            NotEligibleURL = "";
            UPCDisclaimer = "";
            UPCNotRALRIVELApproved1 = "";
            TextUPCNotRALRIVELApproved2 = "";
            TextUPCNotRALRIVELApproved3 = "";
            StateVendorMail = "";
            BenefitPeriodAvailable = false;
            BenefitAvailable = false;
            RemainingQuantity = "";
            IssuedQuantity = "";
            StatusMessage = "";
            TextUPC = "";
            TextUPCNoBenefits = "";
            IsSubmitAvailable = false;
            ShowLoadingIndicator = true;
            IsShowScannedbarCode = false;
            IsShowFoodBalance = false;

            Title = BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum];
            OnPropertyChanged(nameof(TextDescription));
            OnPropertyChanged(nameof(TextUPCCode));
            OnPropertyChanged(nameof(TextIssuedQuantity));
            OnPropertyChanged(nameof(TextRemainingQuantity));
            OnPropertyChanged(nameof(TextBenefitStartDate));
            OnPropertyChanged(nameof(TextBenefitEndDate));
            OnPropertyChanged("TextScan");
            OnPropertyChanged(nameof(TextUPCNotRALRIVELApproved2));
            OnPropertyChanged(nameof(TextUPCNotRALRIVELApproved3));
            OnPropertyChanged(nameof(TextFoodBalance));
            // Set before the lookup so the empty-state submit texts show while the request is
            // pending.
            IsNotEmpty = false;
            OnPropertyChanged(nameof(TextSubmit));
            OnPropertyChanged(nameof(TextCancel));
            OnPropertyChanged(nameof(TextContinue));
            OnPropertyChanged("TextSubmitInfoTitle");
            OnPropertyChanged(nameof(TextSubmitInstruction1));
            OnPropertyChanged(nameof(TextSubmitInstruction2));

            OnPropertyChanged(nameof(TextSubmitInstruction3));
            OnPropertyChanged("TextStateVendorMail");
            OnPropertyChanged(nameof(GradientColor));
            OnPropertyChanged(nameof(CircularImageHeight));
            OnPropertyChanged(nameof(WhiteBackgroundImageHeight));
            // UPCLookUp is async void and is not awaited. refresh therefore returns, and clears
            // IsBusy, while the request and its two-second delay are still running.
            UPCLookUp();

            IsBusy = false;
        }
        #endregion
        #region Commands
        /// <summary>
        /// Clears the previous result before leaving for the camera. Unlike refresh, it does not
        /// reset BenefitAvailable.
        /// </summary>
        async void scanUPC()
        {
            FoodDescription = "";
            FoodShoppingListDescription = "";
            StartBenefitDate = "";
            EndBenefitDate = "";
            BenefitItemImageURL = "";
            EligibleURL = "";
            NotEligibleURL = "";
            UPCDisclaimer = "";
            UPCNotRALRIVELApproved1 = "";
            TextUPCNotRALRIVELApproved2 = "";
            TextUPCNotRALRIVELApproved3 = "";
            StateVendorMail = "";
            BenefitPeriodAvailable = false;
            RemainingQuantity = "";
            IssuedQuantity = "";
            StatusMessage = "";
            IsSubmitAvailable = false;
            BenefitItemImageURL = "";
            ShowLoadingIndicator = true;
            IsShowScannedbarCode = false;
            IsShowFoodBalance = false;
            TextUPC = "";
            TextUPCNoBenefits = "";

            // Records UPC as the menu that was in use before the camera page, then switches to the
            // camera menu.
            CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera = MenuType.UPC;
            await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.UPCCamera);
        }

        /// <summary>
        /// A new Command is built on every read of the property. The scan starts only when a user
        /// exists and the token is not an empty string.
        /// </summary>
        public ICommand ScanCommand => new Command(() =>
        {
            if (CurrentUserSingleton.Instance.CurrentUser != null && CurrentUserSingleton.Instance.CurrentUser.UserToken != "")
            {
                scanUPC();
            }
        });

        /// <summary>
        /// These command properties also build a fresh Command each time they are read.
        /// </summary>
        public ICommand SubmitCommand => new Command(() => { OnSubmitCommandPress(); });

        public ICommand SubmitUPCCommand => new Command(() => { OnUPCSubmitCommandPress(); });

        public ICommand CancelSubmitUPCCommand => new Command(() => { OnCancelSubmitUPCCommandPress(); });

        public ICommand ContinueSubmitUPCCommand => new Command(() => { OnContinueSubmitUPCCommandPress(); });

        public ICommand StateVendorMailCommand => new Command(() => { SendMailToVendor(); });

        /// <summary>
        /// Hands a mailto URI with a fixed address to the platform, which opens whatever handles
        /// that scheme.
        /// </summary>
        void SendMailToVendor()
        {
            string mailAddress = "vendors@agency.example";
            Device.OpenUri(new Uri("mailto:" + mailAddress));
        }

        /// <summary>
        /// Logs the press under the untranslated page title, index 0. When the first subject text
        /// for the current language is non-empty, the link gets a query. Example: subject parts "A"
        /// and "B", code "012345" and body "X" give link + "?subject=A 012345 B&amp;body=X".
        /// Otherwise the bare link is opened.
        /// </summary>
        async void OnSubmitCommandPress()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextUPCScan[0],
                            "OnSubmitCommandPress");
            global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
            if (!string.IsNullOrEmpty(config.GetUPCNotRALRIVELApprovedLinkSubject1()[BaseConfiguration.LangNum]))
            {
                string subject = config.GetUPCNotRALRIVELApprovedLinkSubject1()[BaseConfiguration.LangNum] + " " + CurrentUserSingleton.Instance.CurrentUser.scannedUPCCode + " " + config.GetUPCNotRALRIVELApprovedLinkSubject2()[BaseConfiguration.LangNum];
                string body = config.GetUPCNotRALRIVELApprovedLinkBody()[BaseConfiguration.LangNum];
                Device.OpenUri(new Uri(config.GetUPCNotRALRIVELApprovedLink()[BaseConfiguration.LangNum] + "?subject=" + subject + "&body=" + body));
            }
            else
            {
                Device.OpenUri(new Uri(config.GetUPCNotRALRIVELApprovedLink()[BaseConfiguration.LangNum]));
            }
        }

        /// <summary>
        /// Sets the page title to the scan title and raises the toggle event with 1.
        /// </summary>
        async void OnUPCSubmitCommandPress()
        {
            Title = BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum];
            OnToggleValueChange(1);
        }

        /// <summary>
        /// Sets the page title to the submit title and raises the toggle event with 0.
        /// </summary>
        async void OnCancelSubmitUPCCommandPress()
        {
            Title = BaseConfiguration.TextSubmitUPC[BaseConfiguration.LangNum];
            OnToggleValueChange(0);
        }

        async void OnContinueSubmitUPCCommandPress()
        {
            DelayMenuHide();
        }

        /// <summary>
        /// Calls WCCPush with the submit-UPC navigation type first, then raises the toggle event
        /// with 0.
        /// </summary>
        protected async void DelayMenuHide()
        {
            this.WCCPush(NavigationType.SUBMITUPCNAVIGATION);
            OnToggleValueChange(0);
        }

        /// <summary>
        /// Both UPC request types get the same four parameters: the user token, the scanned code,
        /// the configured effective-date code and the current language code. Any other request type
        /// returns an empty parameter set.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams param = new RequestParams();
            if (requestType == WebServiceRequestType.UPCSCAN)
            {
                param.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                param.Add("UPC", CurrentUserSingleton.Instance.CurrentUser.scannedUPCCode);
                param.Add("EffDateCode", BaseConfiguration.EffDateCode);
                param.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }
            if (requestType == WebServiceRequestType.UPCSTATUS)
            {
                param.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                param.Add("UPC", CurrentUserSingleton.Instance.CurrentUser.scannedUPCCode);
                param.Add("EffDateCode", BaseConfiguration.EffDateCode);
                param.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }
            return param;
        }
        #endregion
        #region UPC Lookup
        /// <summary>
        /// Decides the screen's outcome for the code in CurrentUser.scannedUPCCode. A connection
        /// error is checked first. A benefit array fills the approved view. Any other result shows
        /// the not-approved view and, if submission is enabled, asks for the UPC's status.
        /// </summary>
        public override async void UPCLookUp()
        {
            ShowLoadingIndicator = true;
            UPCNotRALRIVELApproved1 = "";
            UPCDisclaimer = "";
            StateVendorMail = "";
            TextUPC = "";
            TextUPCNoBenefits = ""; 

            // Copied before the request so the screen shows the code being looked up.
            UPCScanCode = CurrentUserSingleton.Instance.CurrentUser.scannedUPCCode;
            // The cast uses "as", so a result of any other type becomes null and falls into the
            // not-approved branch.
            Core.MobileBenefit[] response = await ProcessWebServiceRequest(WebServiceRequestType.UPCSCAN) as Core.MobileBenefit[];
            // Waits a fixed two seconds after the response before any field is updated.
            await Task.Delay(2000);

            // Checked before the response, so a flagged connection error wins even when a response
            // arrived.
            if (IsShowingErrorForType[ExceptionType.WCCInternetException.Value])
            {
                IsNotEmpty = false;
                BenefitPeriodAvailable = false;
                BenefitAvailable = false;
                global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
                StatusMessage = "";
                NotEligibleURL = "";
                UPCDisclaimer = config.GetTextUPCNotApprovedDisclaimer()[BaseConfiguration.LangNum];
                global::Interfaces.IMessages message = DependencyService.Get<global::Interfaces.IMessages>();
                TextUPCNotRALRIVELApproved2 = message.TextForInternetConnectionIsNotAvailable;
                TextUPCNotRALRIVELApproved3 = "";
                UPCNotRALRIVELApproved1 = "";
                StateVendorMail = "";
                TextUPC = Configuration.TextScanNewItem[BaseConfiguration.LangNum];
                TextUPCNoBenefits = "";

                OnPropertyChanged(nameof(StatusMessage));
                OnPropertyChanged(nameof(NotEligibleURL));
                OnPropertyChanged(nameof(BenefitPeriodAvailable));
                OnPropertyChanged(nameof(BenefitAvailable));
                IsSubmitAvailable = false;
                ShowLoadingIndicator = false;
                IsShowScannedbarCode = false;
                IsShowFoodBalance = false;

            }
            else if (response != null)
            {
                // Only the first element is read, so a non-null response must hold at least one
                // benefit. An empty start date means the item is approved but there is no benefit
                // to show.
                if (string.IsNullOrEmpty(response[0].BenefitStartDate))
                {
                    BenefitPeriodAvailable = true;
                    BenefitAvailable = false;
                    StatusColor = BaseThemeManager.UPCApprovedColor;
                    global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
                    StatusMessage = "";
                    IssuedQuantity = "";
                    // Uses a fixed hex color rather than a theme color for the "0" balance.
                    RemainingQuantityColor = Color.FromHex("#ffa500");
                    RemainingQuantity = "0";
                    EligibleURL = "";

                }
                else
                {
                    // A suffix of "0.0" or "0.00" with no digit before it marks a zero balance.
                    // The text "10.0" does not match.
                    if (System.Text.RegularExpressions.Regex.IsMatch(response[0].RemainingQuantityString, @"(^|[^0-9])0\.00?$"))
                    {
                        // A zero balance keeps the approved status but uses the no-benefits color
                        // and checkmark image.
                        RemainingQuantityColor = BaseThemeManager.UPCApprovedNoBenefitsColor;
                        EligibleURL = "checkmark_nobenefits.png";
                    }
                    else
                    {
                        RemainingQuantityColor = BaseThemeManager.UPCApprovedColor;
                        EligibleURL = "checkmark.png";
                    }
                    StatusColor = BaseThemeManager.UPCApprovedColor;
                    BenefitPeriodAvailable = true;
                    BenefitAvailable = true;
                    global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
                    StatusMessage = config.GetTextRALRIVELApproved()[BaseConfiguration.LangNum];


                    // "$$$" selects dollar formatting. For IssuedQuantity, "25" or "25.0" gives
                    // "$25.00", "12.5" gives "$12.50", and "12.75" falls to the last case, giving
                    // "$12.75".
                    if (((DataObjects.Benefit)response[0]).FoodPackageSize == "$$$")
                    {
                        if (((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".0") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".00") || !((DataObjects.Benefit)response[0]).IssuedQuantity.Contains("."))
                        {
                            IssuedQuantity = string.Format("${0}.00", ((DataObjects.Benefit)response[0]).IssuedQuantity.Split('.')[0]);
                        }
                        else if (((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".1") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".2")
                          || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".3") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".4")
                          || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".5") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".6")
                          || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".7") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".8")
                          || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".9"))
                        {
                            IssuedQuantity = string.Format("${0}0", ((DataObjects.Benefit)response[0]).IssuedQuantity);
                        }
                        else
                        {
                            IssuedQuantity = string.Format("${0}", ((DataObjects.Benefit)response[0]).IssuedQuantity);
                        }

                        // When the flag is "Y", the remaining amount is replaced by the sentence
                        // TextIfCapCheckFlagIsY1 + ". " + TextPlease + " " +
                        // TextIfCapCheckFlagIsY2 + ".", whatever the balance is.
                        if (((DataObjects.Benefit)response[0]).CapCheckFlag == "Y")
                        {
                            RemainingQuantity = BaseConfiguration.TextIfCapCheckFlagIsY1[BaseConfiguration.LangNum] + ". " + BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " "
                               + BaseConfiguration.TextIfCapCheckFlagIsY2[BaseConfiguration.LangNum] + ".";
                        }
                        else if (response[0].RemainingQuantityString.EndsWith(".0") || response[0].RemainingQuantityString.EndsWith(".00") || !response[0].RemainingQuantityString.Contains("."))
                        {
                            RemainingQuantity = string.Format("${0}.00", response[0].RemainingQuantityString.Split('.')[0]);
                        }
                        else if (response[0].RemainingQuantityString.EndsWith(".1") || response[0].RemainingQuantityString.EndsWith(".2")
                            || response[0].RemainingQuantityString.EndsWith(".3") || response[0].RemainingQuantityString.EndsWith(".4")
                            || response[0].RemainingQuantityString.EndsWith(".5") || response[0].RemainingQuantityString.EndsWith(".6")
                            || response[0].RemainingQuantityString.EndsWith(".7") || response[0].RemainingQuantityString.EndsWith(".8")
                            || response[0].RemainingQuantityString.EndsWith(".9"))
                        {
                            // The case is chosen from RemainingQuantityString, but the text comes
                            // from RemainingQuantity. With "7.5" in both, the result is "$7.50".
                            RemainingQuantity = string.Format("${0}0", ((DataObjects.Benefit)response[0]).RemainingQuantity);
                        }
                        else
                        {
                            RemainingQuantity = string.Format("${0}", ((DataObjects.Benefit)response[0]).RemainingQuantity);
                        }
                    }
                    else
                    {
                        // Without "$$$", the package size is appended as a unit. For example,
                        // "3.0" with "OZ" gives "3 OZ" and "1.5" gives "1.5 OZ".
                        if (((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".0") || ((DataObjects.Benefit)response[0]).IssuedQuantity.EndsWith(".00") || !((DataObjects.Benefit)response[0]).IssuedQuantity.Contains("."))
                        {
                            IssuedQuantity = string.Format("{0} {1}", ((DataObjects.Benefit)response[0]).IssuedQuantity.Split('.')[0], ((DataObjects.Benefit)response[0]).FoodPackageSize);
                        }
                        else
                        {
                            IssuedQuantity = string.Format("{0} {1}", ((DataObjects.Benefit)response[0]).IssuedQuantity, ((DataObjects.Benefit)response[0]).FoodPackageSize);
                        }
                        if (((DataObjects.Benefit)response[0]).CapCheckFlag == "Y")
                        {
                            RemainingQuantity = BaseConfiguration.TextIfCapCheckFlagIsY1[BaseConfiguration.LangNum] + ". " + BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " "
                               + BaseConfiguration.TextIfCapCheckFlagIsY2[BaseConfiguration.LangNum] + ".";
                        }
                        else if (response[0].RemainingQuantityString.EndsWith(".0") || response[0].RemainingQuantityString.EndsWith(".00") || !response[0].RemainingQuantityString.Contains("."))
                        {
                            RemainingQuantity = string.Format("{0} {1}", response[0].RemainingQuantityString.Split('.')[0], ((DataObjects.Benefit)response[0]).FoodPackageSize);
                        }
                        else
                        {
                            RemainingQuantity = string.Format("{0} {1}", ((DataObjects.Benefit)response[0]).RemainingQuantity, ((DataObjects.Benefit)response[0]).FoodPackageSize);
                        }
                    }
                }

                // These fields are filled for both the no-benefit and the benefit cases.
                FoodDescription = ((DataObjects.Benefit)response[0]).FoodDescription;
                FoodShoppingListDescription = ((DataObjects.Benefit)response[0]).FoodShoppingListDescription;
                // A missing date is shown as "-".
                StartBenefitDate = string.IsNullOrEmpty(response[0].BenefitStartDate) ? "-" : response[0].BenefitStartDate;
                EndBenefitDate = string.IsNullOrEmpty(response[0].BenefitEndDate) ? "-" : response[0].BenefitEndDate;
                BenefitItemImageURL = response[0].IconImage;

                // The food balance and the no-benefits text are opposites, both decided by whether
                // the start date is present.
                IsShowFoodBalance = string.IsNullOrEmpty(response[0].BenefitStartDate) ? false : true;
                TextUPCNoBenefits = string.IsNullOrEmpty(response[0].BenefitStartDate) ? RALRIVEL.Config.Configuration.TextUPCApprovedButNoBenefitsFamily[BaseConfiguration.LangNum] : "" ;
                
                TextUPC = Configuration.TextScanNewItem[BaseConfiguration.LangNum];

                OnPropertyChanged(nameof(TextUPCNoBenefits));
                OnPropertyChanged(nameof(TextUPC));
                // Set after the fields are filled. Its setter turns off both empty-state submit
                // texts.
                IsNotEmpty = true;
                IsShowScannedbarCode = false;
                IsSubmitAvailable = false;
                ShowLoadingIndicator = false;
                IsBusy = false;
            }
            else
            {
                // A null result, or a result that is not a benefit array, marks the item as not
                // approved.
                NotEligibleURL = "crossmark.png";
                StatusColor = BaseThemeManager.UPCNotApprovedColor;
                global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();
                StatusMessage = config.GetTextNotRALRIVELApproved()[BaseConfiguration.LangNum];
                IsNotEmpty = false;
                BenefitPeriodAvailable = false;
                BenefitAvailable = false;
                UPCDisclaimer = config.GetTextUPCNotApprovedDisclaimer()[BaseConfiguration.LangNum];
                TextUPC = Configuration.TextScanNewItem[BaseConfiguration.LangNum];
                TextUPCNotRALRIVELApproved2 = "";
                TextUPCNotRALRIVELApproved3 = "";
                IsShowFoodBalance = false;
                IsShowScannedbarCode = true;

                // With submission disabled, no status request is made. The static vendor mail text
                // is shown and the method returns here.
                if (!IsEnableUPCSubmit)
                {
                    UPCNotRALRIVELApproved1 = config.GetTextUPCNotRALRIVELApproved1()[BaseConfiguration.LangNum];
                    StateVendorMail = Configuration.TextVendorMail[BaseConfiguration.LangNum];
                    OnPropertyChanged(nameof(StatusMessage));
                    OnPropertyChanged(nameof(NotEligibleURL));
                    OnPropertyChanged(nameof(BenefitPeriodAvailable));
                    OnPropertyChanged(nameof(BenefitAvailable));
                    IsSubmitAvailable = false;
                    ShowLoadingIndicator = false;
                    return;
                }
                // This second request uses the same parameters and is cast with "as" as well, so a
                // result of another type counts as null.
                MobileUPCStatus[] response_upc_status = await ProcessWebServiceRequest(WebServiceRequestType.UPCSTATUS) as Core.MobileUPCStatus[];
                if (response_upc_status != null)
                {
                    // Only 0 offers submission. A value outside 0 to 3 matches no case, so
                    // IsSubmitAvailable and UPCNotRALRIVELApproved1 keep their earlier values.
                    switch (Convert.ToInt32(response_upc_status[0].UPCStatus))
                    {
                        case 0:    //NotFound, Submit Available
                            IsSubmitAvailable = true;
                            UPCNotRALRIVELApproved1 = config.GetTextUPCNotRALRIVELApproved1()[BaseConfiguration.LangNum];
                            break;
                        case 1:    //Under Review, IsSubmitAvailable = false;
                            IsSubmitAvailable = false;
                            UPCNotRALRIVELApproved1 = config.GetTextUPCSubmitUnderReview()[BaseConfiguration.LangNum];
                            break;
                        case 2:    //Approved, IsSubmitAvailable = false;
                            IsSubmitAvailable = false;
                            UPCNotRALRIVELApproved1 = config.GetTextUPCSubmitApproved()[BaseConfiguration.LangNum];
                            break;
                        case 3:    //Rejected, IsSubmitAvailable = false;
                            IsSubmitAvailable = false;
                            UPCNotRALRIVELApproved1 = BaseConfiguration.TextUPCSubmitRejected[BaseConfiguration.LangNum];
                            break;
                    }
                    ShowLoadingIndicator = false;
                }
                else
                {
                    // With no status result, submission is offered together with the vendor mail
                    // text and the third not-approved text.
                    IsSubmitAvailable = true;
                    UPCNotRALRIVELApproved1 = config.GetTextUPCNotRALRIVELApproved1()[BaseConfiguration.LangNum];
                    StateVendorMail = config.GetStateVendorMailID()[BaseConfiguration.LangNum];
                    TextUPCNotRALRIVELApproved3 = config.GetTextUPCNotRALRIVELApproved3()[BaseConfiguration.LangNum];
                    ShowLoadingIndicator = false;
                }
                OnPropertyChanged("TextScan");
            }
        }
        #endregion UPC Lookup

        #region UPC Toggle Enabled
        /// <summary>
        /// Because the event is static, every instance raises the same event. Handlers receive 1
        /// from the submit command and 0 from cancel or continue. It starts with a no-op handler,
        /// so the calls above can invoke it without a null check.
        /// </summary>
        public static event ToggleValueChangeEventHandler OnToggleValueChange = (a) => { };
        #endregion
    }
}
