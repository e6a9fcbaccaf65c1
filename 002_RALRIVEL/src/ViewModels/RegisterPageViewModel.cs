/*
 * Backs the registration page: it holds the form fields, validates them, sends a sign-up request
 * and routes the user onward. The route depends on whether the user is signing up through the
 * app's own email login or through another login type recorded in CurrentUserSingleton. The
 * constructor and refresh read CurrentUserSingleton to pick the mode, row layout and prefilled
 * values, and MessagingCenter messages trigger refresh and cleanup from elsewhere.
 * OnRegisterButtonPress validates, builds the Signup payload and, on success, either pushes the
 * OTP verification page (email sign-up) or goes through SkipOTPVerify to GetListOfEBTCards, which
 * loads the account list and decides the session's active card and login state. Exceptions are
 * parked in _error and shown by the ShowError override, which then clears it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Config;
using Core;
using Enums;
using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using DalsaNor.Helper;
using DalsaNor.Interfaces;
using SoldaRex.Exceptions;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Factories;
using RALRIVEL.Interfaces;
using RALRIVEL.Services;
using RALRIVEL.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Switches between card-holder and enrollee modes through IsEnrollee; the single EBTCardNumber
    /// field carries either a card number or a family ID depending on that flag.
    /// </summary>
    public class RegisterPageViewModel : DraviRia.ViewModels.BaseViewModel, IRegisterPageViewModel, INavigationAware
    {
        private string _userName;
        private string _userID;
        private string _password;
        private string _confirmPassword;
        private string _zipCode;
        private string _ebtCardNumber;
        /// <summary>
        /// Backing store for the birth date, kept in the slash-formatted shape the
        /// CardholderBirthDate setter builds.
        /// </summary>
        private string _cardholderBirthDate;
        private string _emailOTPCode;
        /// <summary>
        /// Service used for the Signup call; it is the constructor's service argument, the same one
        /// handed to the base class.
        /// </summary>
        private readonly IService _registerService;
        /// <summary>
        /// Backs CurrentUser; it only receives the Signup result on the non-WCCMOBILE path.
        /// </summary>
        private MobileUser _responseUser;
        /// <summary>
        /// True when the current login type is not WCCMOBILE; it decides whether email and password
        /// are validated and which identity is sent.
        /// </summary>
        private bool _isFacebookSignup;
        /// <summary>
        /// Login type copied from CurrentUserSingleton; its Value is sent as the LoginType
        /// parameter.
        /// </summary>
        private UserLoginType _currentUserLogin;
        private bool _isEmailVerificationConfirmed;
        /// <summary>
        /// The four row fields are string grid indexes bound by the view; they move the card, birth
        /// date, zip and nickname rows up or down depending on how many rows above them are
        /// visible.
        /// </summary>
        private string _dynamicRowNumberDOB;
        private string _dynamicRowNumberEBT;
        private string _dynamicRowNumberZip;
        private string _dynamicRowNumberNickName;
        /// <summary>
        /// Selects enrollee mode, where EBTCardNumber is treated as a family ID and sent as
        /// FamilyID.
        /// </summary>
        private bool _isEnrollee;
        private string _nickName;
        /// <summary>
        /// Backing field for ShowEmail; the constructor and cleanup write it directly, which raises
        /// no change notification.
        /// </summary>
        private bool showEmail;
        private string _placeholderUserName;
        private string _placeholderPassword;

        /// <summary>
        /// Hides the base GetViewModel with one that returns this instance.
        /// </summary>
        public new object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// The localized text properties index per-language arrays by BaseConfiguration.LangNum and
        /// have no setters, so refresh raises their change notifications itself to pick up a
        /// language change.
        /// </summary>
        public string TextEnterEmail
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]; }
        }

        public string TextEnterConfirmPassword
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum]; }
        }

        public string TextEnterPassword
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPassword[BaseConfiguration.LangNum]; }
        }

        /// <summary>
        /// Depends on IsEnrollee as well as the language: enrollee mode labels the field as a
        /// family ID, otherwise the label comes from the IConfiguration service resolved on each
        /// read.
        /// </summary>
        public string TextEntereRALRIVELCardNumber
        {
            get
            {
                var config = DependencyService.Get<IConfiguration>();
                return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + (IsEnrollee ? BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum] : config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
            }
        }

        public string TextEnterCardholderBirthDate
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPrimaryRALRIVELAccountHolderBirthdate[BaseConfiguration.LangNum]; }
        }

        public string TextDOBPlaceholder
        {
            get { return BaseConfiguration.TextinMMDDYYFLFormat[BaseConfiguration.LangNum]; }
        }

        public string TextEnterMailingAddressZipCode
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderFLMailingZipCode[BaseConfiguration.LangNum]; }
        }

        public string TextEmailAddress
        {
            get { return BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]; }
        }

        public string TextPassword
        {
            get { return BaseConfiguration.TextPassword[BaseConfiguration.LangNum]; }
        }

        public string TextConfirmPassword
        {
            get { return BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum]; }
        }

        public string TexteRALRIVELCardNumber
        {
            get
            {
                var config = DependencyService.Get<IConfiguration>();
                return IsEnrollee ? BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum] : config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum];
            }
        }

        public string TextCardholderBirthDate
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderBirthdate[BaseConfiguration.LangNum]; }
        }

        public string TextMailingAddressZipCode
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderMailingZipCode[BaseConfiguration.LangNum]; }
        }

        public string RegisterButtonTitle
        {
            get { return BaseConfiguration.TextSubmit[BaseConfiguration.LangNum]; }
        }

        public string TextEnterNickname
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextNickName[BaseConfiguration.LangNum]; }
        }

        public string TextNickName
        {
            get { return BaseConfiguration.TextNickName[BaseConfiguration.LangNum]; }
        }

        public string RegisterPageIcon
        {
            get { return BaseConfiguration.RegisterPageIcon; }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                OnPropertyChanged();
            }
        }

        public bool IsEnrollee
        {
            get
            {
                return _isEnrollee;
            }
            set
            {
                _isEnrollee = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Chooses its message by IsEnrollee; having no setter, it is notified by
        /// SelectRegisterCommand and refresh after IsEnrollee changes.
        /// </summary>
        public string TextRegistrationMessageText
        {
            get { return IsEnrollee ? BaseConfiguration.TextRegistrationMessage[BaseConfiguration.LangNum] : BaseConfiguration.TextRegistrationEnrolleeMessage[BaseConfiguration.LangNum]; }
        }

        public string SelectRegisterTitle
        {
            get { return IsEnrollee ? BaseConfiguration.TextWICEBTCard[BaseConfiguration.LangNum] : BaseConfiguration.TextRALRIVELFamilyID[BaseConfiguration.LangNum]; }
        }

        public string UserID
        {
            get
            {
                return _userID;
            }
            set
            {
                _userID = value;
                OnPropertyChanged();
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged();
            }
        }

        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                _confirmPassword = value;
                OnPropertyChanged();
            }
        }

        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                _zipCode = value;
                OnPropertyChanged();
            }
        }

        public string EBTCardNumber
        {
            get
            {
                return _ebtCardNumber;
            }
            set
            {
                _ebtCardNumber = value;
                OnPropertyChanged();
            }
        }

        public string CardholderBirthDate
        {
            get
            {
                return _cardholderBirthDate;
            }
            set
            {
                // Reformats input as MM/dd/yyyy while typing: slashes are stripped, one is
                // inserted after two digits and another after four, and the result is cut to ten
                // characters. The raw value is stored when either the current or the new value is
                // null, so refresh and cleanup assign "" to make later input go through the
                // formatting branch.
                if (_cardholderBirthDate == null || value == null)
                {
                    _cardholderBirthDate = value;
                }
                else
                {
                    // Stripping existing slashes first lets the same text be reformatted on every
                    // keystroke without doubling separators; "12/3" becomes "123" and then "12/3"
                    // again.
                    _cardholderBirthDate = value.Replace("/", "");
                    if (_cardholderBirthDate.Length >= 3)
                    {
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 2) + "/" + _cardholderBirthDate.Substring(2);
                    }
                    // After the first insertion, six or more characters means at least five
                    // digits; "12251990" becomes "12/251990" and then "12/25/1990".
                    if (_cardholderBirthDate.Length >= 6)
                    {
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 5) + "/" + _cardholderBirthDate.Substring(5);
                    }
                    // Extra digits are dropped: "122519901" becomes "12/25/19901", which is cut
                    // back to "12/25/1990".
                    if (_cardholderBirthDate.Length > 10)
                    {
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 10);
                    }
                }
                OnPropertyChanged();
            }
        }

        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                _nickName = value;
                OnPropertyChanged();
            }
        }

        public bool IsFacebookSignup
        {
            get
            {
                return _isFacebookSignup;
            }
            set
            {
                _isFacebookSignup = value;
                OnPropertyChanged();
            }
        }

        public bool ShowEmail
        {
            get
            {
                return showEmail;
            }
            set
            {
                showEmail = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set only on the non-WCCMOBILE path, from the Signup result, and read by SkipOTPVerify.
        /// </summary>
        public MobileUser CurrentUser
        {
            get
            {
                return _responseUser;
            }
            set
            {
                _responseUser = value;
                OnPropertyChanged();
            }
        }

        public UserLoginType CurrentUserLogin
        {
            get
            {
                return _currentUserLogin;
            }
            set
            {
                _currentUserLogin = value;
                OnPropertyChanged();
            }
        }

        public string PlaceholderUserName
        {
            get { return _placeholderUserName; }
            set
            {
                _placeholderUserName = value;
                OnPropertyChanged();
            }
        }

        public string PlaceholderPassword
        {
            get { return _placeholderPassword; }
            set
            {
                _placeholderPassword = value;
                OnPropertyChanged();
            }
        }

        public string DynamicRowNumberDOB
        {
            get
            {
                return _dynamicRowNumberDOB;
            }
            set
            {
                _dynamicRowNumberDOB = value;
                OnPropertyChanged();
            }
        }
        public string DynamicRowNumberZip
        {
            get
            {
                return _dynamicRowNumberZip;
            }
            set
            {
                _dynamicRowNumberZip = value;
                OnPropertyChanged();
            }
        }

        public string DynamicRowNumberEBT
        {
            get
            {
                return _dynamicRowNumberEBT;
            }
            set
            {
                _dynamicRowNumberEBT = value;
                OnPropertyChanged();
            }
        }

        public string DynamicRowNumberNickName
        {
            get
            {
                return _dynamicRowNumberNickName;
            }
            set
            {
                _dynamicRowNumberNickName = value;
                OnPropertyChanged();
            }
        }

        public bool IsEmailVerificationConfirmed
        {
            get
            {
                return _isEmailVerificationConfirmed;
            }
            set
            {
                _isEmailVerificationConfirmed = value;
                OnPropertyChanged();
            }
        }

        public string EmailOTPCode
        {
            get
            {
                return _emailOTPCode;
            }
            set
            {
                _emailOTPCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Picks the sign-up mode from CurrentUserSingleton.CurrentLoginType: WCCMOBILE means the
        /// app's own email and password form, any other type means an external login whose ID and
        /// email are copied in. refresh repeats this setup, so layout changes must be made in both
        /// places.
        /// </summary>
        public RegisterPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            // Title starts as the register text; refresh and SelectRegisterCommand switch it to
            // the enrollee text when IsEnrollee is set.
            Title = BaseConfiguration.TextRegister[BaseConfiguration.LangNum];

            // UserName starts empty and is overwritten with the login email in the non-WCCMOBILE
            // branch.
            UserName = "";

            if (CurrentUserSingleton.CurrentLoginType == UserLoginType.WCCMOBILE)
            {
                IsFacebookSignup = false;
                ShowEmail = true;
                // The WCCMOBILE form shows the rows above the card field, so the card row starts
                // at index 3 and the rest follow in order.
                DynamicRowNumberEBT = "3";
                DynamicRowNumberDOB = "4";
                DynamicRowNumberZip = "5";
                DynamicRowNumberNickName = "6";
            }
            else
            {
                IsFacebookSignup = true;
                UserID = CurrentUserSingleton.CurrentLoginUserID;
                UserName = CurrentUserSingleton.CurrentLoginUserEmail;
                // The email row is shown only when the login supplied a well-formed email address;
                // with it the card row sits at 1, without it at 0. This writes the backing field,
                // so no ShowEmail notification is raised here.
                showEmail = FormValidation.IsEmailAddress(CurrentUserSingleton.CurrentLoginUserEmail) ? true : false;
                if (showEmail)
                {
                    DynamicRowNumberEBT = "1";
                    DynamicRowNumberDOB = "2";
                    DynamicRowNumberZip = "3";
                    DynamicRowNumberNickName = "4";
                }
                else
                {
                    DynamicRowNumberEBT = "0";
                    DynamicRowNumberDOB = "1";
                    DynamicRowNumberZip = "2";
                    DynamicRowNumberNickName = "3";
                }
            }

            CurrentUserLogin = CurrentUserSingleton.CurrentLoginType;
            // The dialog provider is also stored in the base field that ShowError and
            // GetListOfEBTCards use for alerts.
            _registerService = service;
            _dialogProvider = dialogProvider;
            // The subscriber object is the string literal, not this instance; a MessagingCenter
            // send of message "RegisterPage" from a string sender with a string argument reruns
            // refresh, and "RegisterPageCleanup" runs cleanup.
            MessagingCenter.Subscribe<string, string>("Refresh", "RegisterPage", (sender, arg) => {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "RegisterPageCleanup", (sender, arg) => {
                cleanup();
            });
        }

        /// <summary>
        /// Parameterless constructor sets nothing here: _registerService stays null and no
        /// MessagingCenter subscriptions are made, so OnRegisterButtonPress needs an instance built
        /// by the other constructor.
        /// </summary>
        public RegisterPageViewModel()
        {
        }

        /// <summary>
        /// Re-syncs the page with CurrentUserSingleton, clears the inputs and refreshes every
        /// computed label; it runs when the "RegisterPage" message arrives.
        /// </summary>
        public override void refresh()
        {
            // FaTitle always uses the first language entry, index 0, regardless of LangNum.
            FaTitle = BaseConfiguration.TextRegister[0];
            base.refresh();

            // When this registration's OTP step is already flagged as verified, the OTP page is
            // pushed without awaiting and refresh carries on resetting the form underneath.
            // OnRegisterButtonPress sets this flag to false before its own OTP navigation.
            if (CurrentUserSingleton.IsRegisterOTPVerified)
            {
                _navigation.PushAsync<OTPVerifyPageViewModel>();
            }

            if (CurrentUserSingleton.CurrentLoginType == UserLoginType.WCCMOBILE)
            {
                IsFacebookSignup = false;
                ShowEmail = true;
                DynamicRowNumberEBT = "3";
                DynamicRowNumberDOB = "4";
                DynamicRowNumberZip = "5";
                DynamicRowNumberNickName = "6";
            }
            else
            {
                IsFacebookSignup = true;
                UserID = CurrentUserSingleton.CurrentLoginUserID;
                UserName = CurrentUserSingleton.CurrentLoginUserEmail;
                ShowEmail = FormValidation.IsEmailAddress(CurrentUserSingleton.CurrentLoginUserEmail) ? true : false;
                if (showEmail)
                {
                    DynamicRowNumberEBT = "1";
                    DynamicRowNumberDOB = "2";
                    DynamicRowNumberZip = "3";
                    DynamicRowNumberNickName = "4";
                }
                else
                {
                    DynamicRowNumberEBT = "0";
                    DynamicRowNumberDOB = "1";
                    DynamicRowNumberZip = "2";
                    DynamicRowNumberNickName = "3";
                }
            }
            var config = DependencyService.Get<IConfiguration>();
            CurrentUserLogin = CurrentUserSingleton.CurrentLoginType;
            if (IsEnrollee)
            {
                Title = BaseConfiguration.TextEnrollee[BaseConfiguration.LangNum];
            }
            else
            {
                Title = BaseConfiguration.TextRegister[BaseConfiguration.LangNum];
                // Card-holder mode pre-fills the card field with config.EBTDigits17;
                // OnRegisterButtonPress rejects a card number equal to that value, so the user
                // must change it before submitting.
                EBTCardNumber = config.EBTDigits17;
            }
            // Clears the remaining inputs; UserName and UserID are kept because the branch above
            // may just have filled them from the login.
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            NickName = "";

            // These properties have no setters, so their notifications are raised here to pick up
            // language or IsEnrollee changes.
            OnPropertyChanged("TextEnterPassword");
            OnPropertyChanged("TextEnterConfirmPassword");
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("TextEnterCardholderBirthDate");
            OnPropertyChanged("TextDOBPlaceholder");
            OnPropertyChanged("TextEnterMailingAddressZipCode");
            OnPropertyChanged("TextEmailAddress");
            OnPropertyChanged("TextPassword");
            OnPropertyChanged("TextConfirmPassword");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextCardholderBirthDate");
            OnPropertyChanged("TextMailingAddressZipCode");
            OnPropertyChanged("RegisterButtonTitle");
            OnPropertyChanged("TextEnterNickname");
            OnPropertyChanged("IsEmailVerificationConfirmed");
            OnPropertyChanged("EmailOTPCode");
            OnPropertyChanged("TextNickName");
            OnPropertyChanged("IsEnrollee");
            OnPropertyChanged("TextRegistrationMessageText");
            OnPropertyChanged("SelectRegisterTitle");
            OnPropertyChanged("EBTCardNumber");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextEnterEmail");

            // Non-WCCMOBILE sign-up hides the email and password prompts by emptying their
            // placeholders; WCCMOBILE sign-up rebuilds them in the current language.
            if (IsFacebookSignup)
            {
                PlaceholderUserName = "";
                PlaceholderPassword = "";
            }
            else
            {
                PlaceholderUserName = BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum];
                PlaceholderPassword = BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPassword[BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Resets the form and returns to card-holder mode; runs on the "RegisterPageCleanup"
        /// message. It writes showEmail directly, so no ShowEmail notification is raised, and it
        /// leaves UserID, Title and the row indexes as they were.
        /// </summary>
        private void cleanup()
        {
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            UserName = "";
            NickName = "";
            showEmail = false;
            IsEnrollee = false;
        }

        /// <summary>
        /// Builds request parameters per request type; only ALLACCOUNT gets entries, and any other
        /// type returns an empty RequestParams. ALLACCOUNT is the type GetListOfEBTCards passes to
        /// ProcessWebServiceRequest.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams request = new RequestParams();
            var config = DependencyService.Get<IConfiguration>();

            if (requestType == WebServiceRequestType.ALLACCOUNT)
            {
                // The token comes from the singleton's current user, which SkipOTPVerify sets;
                // with no current user the value added is null. Null push tokens are sent as empty
                // strings.
                request.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                request.Add("PushToken", config.PushToken == null ? "" : config.PushToken.ToString());
                // Any platform other than iOS is reported as Android.
                request.Add("DeviceType", Device.RuntimePlatform == Device.iOS ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                request.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                request.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
                request.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
                request.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
            }
            return request;
        }

        /// <summary>
        /// Validates the form, stopping at the first failing rule with a localized message, then
        /// calls Signup and routes the user onward. It is async void, so RegisterCommand fires it
        /// without waiting for the result.
        /// </summary>
        protected async void OnRegisterButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextRegister[0], "OnRegisterButtonPress");
            var config = DependencyService.Get<IConfiguration>();
            // Email and password are only checked for WCCMOBILE sign-up; other login types bring
            // their own identity.
            if (IsFacebookSignup == false)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]);
                    return;
                }

                if (!FormValidation.IsEmailAddress(UserName))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidEmailAddress[BaseConfiguration.LangNum]);
                    return;
                }

                if (string.IsNullOrEmpty(Password))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPassword[BaseConfiguration.LangNum] + ".\n" + BaseMessages.YourPasswordMustHave[BaseConfiguration.LangNum]);
                    return;
                }

                // A password must contain a digit, an uppercase ASCII letter and at least eight
                // characters. The length pattern is not anchored, so it also matches inside longer
                // passwords; a 25-character password with a digit and a capital passes.
                System.Text.RegularExpressions.Regex containsNumber = new System.Text.RegularExpressions.Regex(@"[0-9]+");
                System.Text.RegularExpressions.Regex containsUppercase = new System.Text.RegularExpressions.Regex(@"[A-Z]+");
                System.Text.RegularExpressions.Regex containsLengthAround = new System.Text.RegularExpressions.Regex(@".{8,20}");

                if (!(containsNumber.IsMatch(Password) && containsUppercase.IsMatch(Password) && containsLengthAround.IsMatch(Password)))
                {
                    ShowValidationError(BaseConfiguration.TextYourPasswordMustHave[BaseConfiguration.LangNum]);
                    return;
                }

                // Equals is ordinal and case-sensitive, and a null ConfirmPassword counts as a
                // mismatch.
                if (!Password.Equals(ConfirmPassword))
                {
                    ShowValidationError(BaseMessages.TextNewPasswordAndConfirmPasswordDidntMatch[BaseConfiguration.LangNum]);
                    return;
                }
            }
            var config1 = DependencyService.Get<IConfiguration>();
            // Enrollee mode only checks the family ID, which must be exactly seven characters;
            // birth date and zip code are not validated. The IsEnrollee ternaries inside this
            // branch always pick the family ID label.
            if (IsEnrollee)
            {
                if (string.IsNullOrEmpty(EBTCardNumber))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + (IsEnrollee ? BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum] : config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]));
                    return;
                }
                if (EBTCardNumber.Length != 7)
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + (IsEnrollee ? BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum] : config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]));
                    return;
                }
            }
            else
            {
                // Card-holder mode rejects an empty card number and the unchanged
                // config.EBTDigits17 pre-fill.
                if (string.IsNullOrEmpty(EBTCardNumber) || EBTCardNumber.Equals(config1.EBTDigits17))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + (IsEnrollee ? BaseConfiguration.TextFamilyID[BaseConfiguration.LangNum] : config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]));
                    return;
                }

                if (string.IsNullOrEmpty(CardholderBirthDate))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                    return;
                }

                string[] dbDateFormats = new[] { "MM/dd/yyyy" };
                DateTime parsedDate;

                // The date must match MM/dd/yyyy exactly under en-US rules, the shape the
                // CardholderBirthDate setter produces; "2/5/1990" and "02/30/1990" both fail.
                if (!DateTime.TryParseExact(CardholderBirthDate, dbDateFormats, new CultureInfo("en-US"), DateTimeStyles.None, out parsedDate))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                    return;
                }

                // Check the user DOB and current date of device
                DateTime currentDate = DateTime.Now;
                // Parsed dates carry a midnight time, so today's date is accepted and only later
                // days are rejected.
                if (currentDate < parsedDate)
                {
                    ShowValidationError(BaseMessages.BirthDateCannotBeFutureDate);
                    return;
                }

                if (string.IsNullOrEmpty(ZipCode))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]);
                    return;
                }
            }

            // From here the page is busy; the finally block clears it on every exit from the try
            // block, including the early return on a null result.
            IsBusy = true;
            RequestParams param = new RequestParams();
            param.Add("LoginType", CurrentUserLogin.Value.ToString());
            string password = null;

            // Non-WCCMOBILE sign-up sends the hash of an empty string as the password, together
            // with the login's ID and its email, lowercased when present. WCCMOBILE sign-up hashes
            // the typed password and uses the lowercased email as both ID and email. In both cases
            // the bytes from MD5.GetMd5Bytes are Base64-encoded.
            if (IsFacebookSignup == true)
            {
                password = Base64Encode(MD5.GetMd5Bytes(""));
                param.Add("LoginID", UserID);
                param.Add("LoginEmail", CurrentUserSingleton.CurrentLoginUserEmail?.ToLower());
            }
            else
            {
                password = Base64Encode(MD5.GetMd5Bytes(Password));
                param.Add("LoginID", UserName.ToLower());
                param.Add("LoginEmail", UserName.ToLower());
            }

            // A non-empty push token persisted under "user.PushToken" in Application properties
            // takes precedence over the one IHelper reports.
            string pushToken = DependencyService.Get<IHelper>().PushToken;
            if (Application.Current.Properties.ContainsKey("user.PushToken") && !string.IsNullOrEmpty((string)Application.Current.Properties["user.PushToken"]))
            {
                pushToken = (string)Application.Current.Properties["user.PushToken"];
            }

            param.Add("LoginPassword", password);

            // EBTCardNumber fills exactly one of EBTCard or FamilyID according to the mode, and
            // the other is sent empty.
            param.Add("EBTCard", IsEnrollee ? "" : EBTCardNumber);
            param.Add("FamilyID", IsEnrollee ? EBTCardNumber : "");
            param.Add("ZipCode", ZipCode);
            param.Add("NickName", NickName?.Replace("'", "'"));
            param.Add("BirthDate", CardholderBirthDate);
            // Version joins the app version and build number with a dot, matching the value
            // AppendPayLoad sends.
            param.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
            param.Add("DeviceType", Device.RuntimePlatform == Device.iOS ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
            param.Add("PushToken", pushToken == null ? "" : pushToken);
            param.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
            param.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
            param.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
            param.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            try
            {

                // The as cast turns a null or non-MobileUser result into null, which ends the
                // method quietly with no message; the finally block still clears IsBusy.
                MobileUser result = await _registerService.Signup(param, "Signup", false, false) as MobileUser;
                if (result == null)
                {
                    return;
                }
                // WCCMOBILE sign-up caches the returned token, names and card plus the typed
                // credentials in CurrentUserSingleton for the OTP step, and sets the login type by
                // mode.
                if (!IsFacebookSignup)
                {
                    CurrentUserSingleton.userToken = result.UserToken;
                    CurrentUserSingleton.email = UserName;
                    CurrentUserSingleton.password = Password;
                    CurrentUserSingleton.firstName = result.FirstName;
                    CurrentUserSingleton.lastName = result.LastName;
                    CurrentUserSingleton.ebtCard = result.EBTCardNumber;
                    CurrentUserSingleton.nickName = NickName;
                    CurrentUserSingleton.userLoginType = IsEnrollee ? UserLoginType.ENROLLEE : UserLoginType.WCCMOBILE;
                    // Configuration flags decide whether the user name and password are
                    // remembered; when a flag is off, any previously stored value is removed. The
                    // user name lives in Application properties, which SavePropertiesAsync
                    // persists without being awaited, while the password goes through
                    // BaseConfiguration's stored-value calls.
                    if (BaseConfiguration.RememberLoginUserName)
                    {
                        Application.Current.Properties["login.UserName"] = UserName;
                    }
                    else
                    {
                        if (Application.Current.Properties.ContainsKey("login.UserName"))
                        {
                            Application.Current.Properties.Remove("login.UserName");
                        }

                    }

                    if (BaseConfiguration.RememberLoginPassword)
                    {
                        BaseConfiguration.SetStoredValue("login.Password", Password);
                    }
                    else
                    {
                        if (BaseConfiguration.GetStoredValue("login.Password") != null)
                        {
                            BaseConfiguration.SetStoredValue("login.Password", null);
                        }
                    }

                    Application.Current.SavePropertiesAsync();
                }
                else
                {
                    // Non-WCCMOBILE sign-up keeps the result as CurrentUser for SkipOTPVerify and
                    // overwrites its user name and ID with UserName, which the constructor or
                    // refresh filled from the login email. The current push token is then recorded
                    // as the old one.
                    CurrentUser = result;
                    CurrentUser.UserName = UserName;
                    CurrentUser.UserID = UserName;
                    if (IsEnrollee)
                    {
                        CurrentUser.UserLoginType = UserLoginType.ENROLLEE;
                    }
                    config.OldPushToken = config.PushToken;
                }
                // Non-WCCMOBILE sign-up skips OTP and goes straight to account loading; WCCMOBILE
                // sign-up resets the verified flag that refresh checks and then opens the OTP
                // page.
                if (result != null)
                {
                    if (IsFacebookSignup == true)
                    {
                        SkipOTPVerify();
                    }
                    else
                    {
                        CurrentUserSingleton.IsRegisterOTPVerified = false;
                        await _navigation.PushAsync<OTPVerifyPageViewModel>();
                    }
                }                
            }
            catch (WCCNotAvailableException serverIssue)
            {
                // Each handler stores the exception in _error before calling ShowError, because
                // the ShowError override displays nothing while _error is null; all four handlers
                // act the same way.
                _error = serverIssue;
                ShowError(_error.Message);
            }
            catch (FormatException formatexception)
            {
                _error = formatexception;
                ShowError(_error.Message);
            }
            catch (WCCInvalidResponseException invalidResponse)
            {
                _error = invalidResponse;
                ShowError(_error.Message);
            }
            catch (Exception ex)
            {
                _error = ex;
                ShowError(_error.Message);
            }
            finally
            {
                IsBusy = false;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Signs a non-WCCMOBILE user in directly: the Signup result becomes the singleton's
        /// current user and login type, the login counter is bumped, the form credentials are
        /// cleared and the account list is loaded. GetListOfEBTCards is started without awaiting,
        /// so this method returns before the accounts arrive.
        /// </summary>
        private async void SkipOTPVerify()
        {
            CurrentUser.isRefresh = true;
            CurrentUserSingleton.Instance.CurrentUser = CurrentUser;
            CurrentUserSingleton.CurrentLoginType = CurrentUser.UserLoginType;

            var config = DependencyService.Get<IConfiguration>();

            // ApplicationLoginCount is a stored string: null becomes "1", a number is incremented
            // so "4" becomes "5", and a non-numeric value parses as 0 and becomes "1".
            if (config.ApplicationLoginCount == null)
            {
                config.ApplicationLoginCount = "1";
            }
            else
            {
                int currentcount = 0;
                int.TryParse(config.ApplicationLoginCount, out currentcount);
                currentcount++;
                config.ApplicationLoginCount = string.Format("{0}", currentcount);
            }

            _iAppContext.IsAlertShown = false;
            UserName = "";
            Password = "";
            GetListOfEBTCards();
        }

        /// <summary>
        /// Loads all accounts and decides the session's active card, restriction flag and login
        /// state; AppendPayLoad supplies the ALLACCOUNT parameters. The response is cast directly
        /// to MobileAllAccounts[].
        /// </summary>
        public async void GetListOfEBTCards()
        {
            MobileAllAccounts[] result = (MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.ALLACCOUNT);
            if (result != null)
            {
                CurrentUserSingleton.ebtCards = result.ToList();
                // Each card's Tag is the number of unverified cards (Verify "0") that come before
                // it; for Verify values "0","1","0","1" the tags are 0, 1, 1 and 2.
                int tagCount = 0;
                foreach (MobileAllAccounts mobileAllAccounts in CurrentUserSingleton.ebtCards)
                {
                    mobileAllAccounts.Tag = tagCount;
                    if (mobileAllAccounts.Verify == "0")
                    {
                        Console.WriteLine("Finding the list of not verified EBT cards ");
                        tagCount = tagCount + 1;
                    }
                }

                // list1 holds verified cards flagged as default, and listforsingleverified holds
                // every verified card; both filters compare against the string "1".
                List<MobileAllAccounts> list1 = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("1")).ToList();

                List<MobileAllAccounts> listforsingleverified = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("1")).ToList();

                // The checks run in order and the first match wins. No cards: restricted, with an
                // alert. A verified default card: it becomes the active card. Verified cards
                // without a default: the user picks one on EBTCardSelectPageViewModel, and
                // IsLoggedIn is not set here. Only unverified cards: restricted, with an alert.
                // Every branch except the card-selection one sets IsLoggedIn.
                if (CurrentUserSingleton.ebtCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum],
                                                       "There are no cards available. Please add a card to start using app",
                                                       BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    _iAppContext.IsLoggedIn = true;
                }
                else if (list1.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = list1[0].EBTCard;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = list1[0].NickName;
                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;
                }
                else if (list1.Count == 0 && listforsingleverified.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false;
                    await _navigation.PushAsync<EBTCardSelectPageViewModel>();
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum],
                                                       "Family information has been changed. Please update information.",
                                                       BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    _iAppContext.IsLoggedIn = true;
                }
            }
            else
            {
                // A null response is handled like an empty list: the singleton gets an empty card
                // list, the account is restricted and the no-cards alert is shown.
                CurrentUserSingleton.ebtCards = new List<MobileAllAccounts>();
                CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                CurrentUserSingleton.isAccountRestricted = true;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum],
                                                   "There are no cards available. Please add a card to start using app",
                                                   BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                _iAppContext.IsLoggedIn = true;
            }
        }

        /// <summary>
        /// Standard Base64 of the given bytes; OnRegisterButtonPress applies it to the password
        /// hash.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Each read of these command properties creates a new Command, so a binding keeps
        /// whichever instance it read.
        /// </summary>
        public ICommand RegisterCommand => new Command(() => { OnRegisterButtonPress(); });

        /// <summary>
        /// Toggles between card-holder and enrollee modes. Switching to card-holder restores the
        /// config.EBTDigits17 pre-fill that validation rejects; switching to enrollee clears the
        /// field for a family ID. Labels that depend on IsEnrollee and Title are notified by hand.
        /// </summary>
        public ICommand SelectRegisterCommand => new Command(() =>
        {
            IsEnrollee = !IsEnrollee;

            // Registration Type toggle changed
            if (IsEnrollee == false)
            {
                var config = DependencyService.Get<IConfiguration>();
                EBTCardNumber = config.EBTDigits17;
                Title = BaseConfiguration.TextRegister[BaseConfiguration.LangNum];
            }
            else
            {
                EBTCardNumber = "";
                Title = BaseConfiguration.TextEnrollee[BaseConfiguration.LangNum];
            }

            OnPropertyChanged("IsEnrollee");
            OnPropertyChanged("TextRegistrationMessageText");
            OnPropertyChanged("SelectRegisterTitle");
            OnPropertyChanged("EBTCardNumber");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("Title");
        });

        /// <summary>
        /// SelectedItemCommand runs OnBackButton, which logs the event and pops the navigation
        /// stack back to its root page.
        /// </summary>
        public ICommand SelectedItemCommand => new Command(() => { OnBackButton(); });

        public async void OnBackButton()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextRegister[0], "OnBackButton");
            await _navigation.PopToRootAsync();
        }

        /// <summary>
        /// Shows an alert only when an exception was recorded in _error, then clears it so the same
        /// error is not shown twice; the button the user picks is not used.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error != null)
            {
                await _dialogProvider.DisplayAlert("", message, BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
                _error = null;
            }
        }
    }
}
