/*
 * View model behind the registration form: it exposes localized labels, two-way bound input
 * properties and a RegisterCommand, and fills or resets them from Extensions.CurrentUserSingleton
 * depending on whether the current login type is WCCMOBILE or a social/Facebook-style signup. The
 * constructor subscribes to MessagingCenter so that other code can trigger refresh (reset form and
 * text) and cleanup (clear input). Pressing Register runs OnRegisterButtonPress, which validates
 * fields in a fixed order, builds a RequestParams dictionary and awaits the service's Signup call.
 * On success it stores the returned user in the singleton, updates config counters and remembered
 * credentials, and clears the form. Failures go through ShowError, whose retry button re-runs the
 * registration with the current field values.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Essentials;

using System.Linq;
using System.Collections.Generic;
using Services;
using Enums;
using SoldaRex.Services;
using DalsaNor.Helper;
using ExtendedViews;
namespace DraviRia.ViewModels
{
    /// <summary>
    /// Most setters here raise OnPropertyChanged on every assignment, even when the value is
    /// unchanged, so setting a property is also how the view is told to re-read it.
    /// </summary>
    public class BaseRegisterPageViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts at the current moment, so the date picker shows today until the user or refresh
        /// changes it.
        /// </summary>
        DateTime _cardholderDayofBirth = DateTime.Now;
        string _userName;
        string _userID;
        string _password;
        string _confirmPassword;
        string _zipCode;
        string _ebtCardNumber;
        string _cardholderBirthDate;
        /// <summary>
        /// The one service instance used for both Signup and Login requests.
        /// </summary>
        readonly SoldaRex.Services.IService _registerService;
        /// <summary>
        /// Backing field of CurrentUser; it holds the MobileUser returned by the last successful
        /// signup or login.
        /// </summary>
        Core.MobileUser _responseUser;
        bool _isFacebookSignup;
        UserLoginType _currentUserLogin;
        string _dynamicRowNumberDOB;
        string _dynamicRowNumberEBT;
        string _dynamicRowNumberZip;
        int _LogoHeightRequest;

        string _placeholderUserName;
        string _placeholderPassword;

        /// <summary>
        /// Each text property indexes its string array by Config.BaseConfiguration.LangNum on every
        /// read, so a language change only reaches the view after refresh raises change
        /// notifications for these names.
        /// </summary>
        public string TextEnterConfirmPassword => Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum];
        public string TextEnterPassword => Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum];
        /// <summary>
        /// Joins the generic "Enter" text, a space and the card label supplied by the platform
        /// IConfiguration service.
        /// </summary>
        public string TextEntereRALRIVELCardNumber => Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + " " + Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>().GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum];
        /// <summary>
        /// The birth-date label is followed by the localized hint for the expected month/day/year
        /// format.
        /// </summary>
        public string TextEnterCardholderBirthDate => Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextinMMDDYYFormat[Config.BaseConfiguration.LangNum];
        public string TextEnterMailingAddressZipCode => Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>().GetTextMailingAddressZipCode()[Config.BaseConfiguration.LangNum];
        public string TextEmailAddress => Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum];
        public string TextEmail => Config.BaseConfiguration.TextEmail[Config.BaseConfiguration.LangNum];
        public string TextPassword => Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum];
        public string TextConfirmPassword => Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum];
        public string TextBirthDate => Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum];
        public string TextAddress => Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>().GetTextMailingAddressZipCode()[Config.BaseConfiguration.LangNum];
        public string TexteRALRIVELCardNumber => Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>().GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum];
        public string TextCardNumber => Config.BaseConfiguration.TextCardNumber[Config.BaseConfiguration.LangNum];
        public string TextCardholderBirthDate => Config.BaseConfiguration.TextCardholderBirthDate[Config.BaseConfiguration.LangNum];
        public string TextMailingAddressZipCode => Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum];
        public string RegisterButtonTitle => Config.BaseConfiguration.TextRegister[Config.BaseConfiguration.LangNum];
        public string RegisterPageIcon => Config.BaseConfiguration.RegisterPageIcon;

        public int LogoHeightRequest
        { set { _LogoHeightRequest = value; OnPropertyChanged("LogoHeightRequest"); } get { return _LogoHeightRequest; } }

        public string UserName { set { _userName = value; OnPropertyChanged("UserName"); } get { return _userName; } }
        public string UserID { set { _userID = value; OnPropertyChanged("UserID"); } get { return _userID; } }
        public string Password { set { _password = value; OnPropertyChanged("Password"); } get { return _password; } }
        public string ConfirmPassword { set { _confirmPassword = value; OnPropertyChanged("ConfirmPassword"); } get { return _confirmPassword; } }
        public string ZipCode { set { _zipCode = value; OnPropertyChanged("ZipCode"); } get { return _zipCode; } }
        public string EBTCardNumber { set { _ebtCardNumber = value; OnPropertyChanged("EBTCardNumber"); } get { return _ebtCardNumber; } }
        /// <summary>
        /// Setting the DateTime also rewrites CardholderBirthDate as "MM/dd/yyyy"; for example, 5
        /// March 2001 becomes "03/05/2001" under a culture whose date separator is "/". Validation
        /// later reads only the string.
        /// </summary>
        public DateTime CardholderDayofBirth { set { _cardholderDayofBirth = value; OnPropertyChanged("CardholderDayofBirth"); CardholderBirthDate = CardholderDayofBirth.ToString("MM/dd/yyyy"); } get { return _cardholderDayofBirth; } }
        public string CardholderBirthDate { set { _cardholderBirthDate = value; OnPropertyChanged("CardholderBirthDate"); } get { return _cardholderBirthDate; } }
        public bool IsFacebookSignup { set { _isFacebookSignup = value; OnPropertyChanged("IsFacebookSignup"); } get { return _isFacebookSignup; } }
        /// <summary>
        /// Replaced with the service response after a successful signup or login.
        /// </summary>
        public Core.MobileUser CurrentUser { set { _responseUser = value; OnPropertyChanged("CurrentUser"); } get { return _responseUser; } }

        public Enums.UserLoginType CurrentUserLogin { set { _currentUserLogin = value; OnPropertyChanged("CurrentUserLogin"); } get { return _currentUserLogin; } }
        public string PlaceholderUserName
        {
            set
            {
                _placeholderUserName = value;
                OnPropertyChanged("PlaceholderUserName");
            }
            get
            {
                return _placeholderUserName;
            }
        }

        public string PlaceholderPassword
        {
            set
            {
                _placeholderPassword = value;
                OnPropertyChanged("PlaceholderPassword");
            }
            get
            {
                return _placeholderPassword;
            }
        }

        /// <summary>
        /// The three DynamicRowNumber values are strings bound by the view. They shift by one
        /// depending on whether the email field is shown.
        /// </summary>
        public string DynamicRowNumberDOB
        {
            set
            {
                _dynamicRowNumberDOB = value;
                OnPropertyChanged("DynamicRowNumberDOB");
            }
            get
            {
                return _dynamicRowNumberDOB;
            }
        }

        public string DynamicRowNumberZip
        {
            set
            {
                _dynamicRowNumberZip = value;
                OnPropertyChanged("DynamicRowNumberZip");
            }
            get
            {
                return _dynamicRowNumberZip;
            }
        }

        public string DynamicRowNumberEBT
        {
            set
            {
                _dynamicRowNumberEBT = value;
                OnPropertyChanged("DynamicRowNumberEBT");
            }
            get
            {
                return _dynamicRowNumberEBT;
            }
        }
        /// <summary>
        /// Backing field of ShowEmail; assigning it directly, as the constructor and cleanup do,
        /// raises no change notification.
        /// </summary>
        bool showEmail;
        public bool ShowEmail
        {
            set
            {
                showEmail = value;
                OnPropertyChanged("ShowEmail");
            }
            get
            {
                return showEmail;
            }
        }

        public bool IsRefreshing
        {
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
            }
            get
            {
                return _isRefreshing;
            }
        }

        /// <summary>
        /// Backing field of IsRefreshing; it is true while the constructor or refresh is resetting
        /// the form.
        /// </summary>
        bool _isRefreshing;

        /// <summary>
        /// Reads the login type and identity from the static CurrentUserSingleton, so that
        /// singleton must be set before this view model is built.
        /// </summary>
        public BaseRegisterPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager,
          DalsaNor.Interfaces.IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
          : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;

            //set initial value
            IsRefreshing = true;
            Title = Config.BaseConfiguration.TextRegister[Config.BaseConfiguration.LangNum];
            UserName = "";
            // A WCCMOBILE user registers with email and password, so the email field is shown and
            // the remaining fields use positions 3, 4 and 5.
            if (Extensions.CurrentUserSingleton.CurrentLoginType == Enums.UserLoginType.WCCMOBILE)
            {
                IsFacebookSignup = false;
                DynamicRowNumberEBT = "3";
                DynamicRowNumberDOB = "4";
                DynamicRowNumberZip = "5";
                ShowEmail = true;
            }
            else
            {
                // Any other login type is treated as an external signup. The ID and email come
                // from the singleton, and no password is entered.
                IsFacebookSignup = true;
                UserID = Extensions.CurrentUserSingleton.CurrentLoginUserID;
                UserName = Extensions.CurrentUserSingleton.CurrentLoginUserEmail;
                // An email made only of digits hides the email field. An empty string also counts
                // as all digits, so it hides the field too.
                showEmail = Extensions.CurrentUserSingleton.CurrentLoginUserEmail.All(char.IsDigit) ? false : true;
                if (showEmail)
                {
                    // With the email field visible, the EBT, birth date and zip fields use
                    // positions 1, 2 and 3. Without it they move up to 0, 1 and 2.
                    DynamicRowNumberEBT = "1";
                    DynamicRowNumberDOB = "2";
                    DynamicRowNumberZip = "3";
                }
                else
                {
                    DynamicRowNumberEBT = "0";
                    DynamicRowNumberDOB = "1";
                    DynamicRowNumberZip = "2";
                }
            }
            CurrentUserLogin = Extensions.CurrentUserSingleton.CurrentLoginType;

            _registerService = service;
            _dialogProvider = dialogProvider;

            // Refresh when we call the message center to.
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Refresh", "RegisterPage", (sender, arg) => { refresh(); });
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Cleanup", "RegisterPageCleanup", (sender, arg) => { cleanup(); });
        }

        /// <summary>
        /// Leaves every field at its default and subscribes to nothing. With no service or dialog
        /// provider set, Register and ShowError cannot run their calls on an instance built this
        /// way.
        /// </summary>
        public BaseRegisterPageViewModel()
        {

        }

        /// <summary>
        /// Resets the whole form to the state for the current login type and re-announces every
        /// localized text property. This lets a changed LangNum show up in the view.
        /// </summary>
        public override void refresh()
        {
            // FaTitle always uses the first language's text, while Title below follows LangNum.
            FaTitle = Config.BaseConfiguration.TextRegister[0];
            base.refresh();
            IsRefreshing = true;
            Title = Config.BaseConfiguration.TextRegister[Config.BaseConfiguration.LangNum];
            OnPropertyChanged("TextEnterConfirmPassword");
            OnPropertyChanged("TextEnterPassword");
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("TextEnterCardholderBirthDate");
            OnPropertyChanged("TextEnterMailingAddressZipCode");
            OnPropertyChanged("TextEmailAddress");
            OnPropertyChanged("TextEmail");
            OnPropertyChanged("TextPassword");
            OnPropertyChanged("TextConfirmPassword");
            OnPropertyChanged("TextBirthDate");
            OnPropertyChanged("TextAddress");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextCardNumber");
            OnPropertyChanged("TextCardholderBirthDate");
            OnPropertyChanged("TextMailingAddressZipCode");
            OnPropertyChanged("RegisterButtonTitle");
            // Re-announces the picker date without changing it, although CardholderBirthDate is
            // cleared further down.
            OnPropertyChanged("CardholderDayofBirth");
            LogoHeightRequest = 70;
            // ShowEmail is set to true just before the check, so in the WCCMOBILE case the
            // positions become 4, 5 and 6.
            if (Extensions.CurrentUserSingleton.CurrentLoginType == Enums.UserLoginType.WCCMOBILE)
            {
                IsFacebookSignup = false;
                ShowEmail = true;
                if (showEmail)
                {
                    DynamicRowNumberEBT = "4";
                    DynamicRowNumberDOB = "5";
                    DynamicRowNumberZip = "6";
                }
                else
                {
                    DynamicRowNumberEBT = "0";
                    DynamicRowNumberDOB = "1";
                    DynamicRowNumberZip = "2";
                }
            }
            else
            {
                // In the external-signup case the positions are fixed at 1, 2 and 3 here, whatever
                // ShowEmail evaluates to.
                IsFacebookSignup = true;
                UserID = Extensions.CurrentUserSingleton.CurrentLoginUserID;
                UserName = Extensions.CurrentUserSingleton.CurrentLoginUserEmail;
                ShowEmail = Extensions.CurrentUserSingleton.CurrentLoginUserEmail.All(char.IsDigit) ? false : true;
                DynamicRowNumberEBT = "1";
                DynamicRowNumberDOB = "2";
                DynamicRowNumberZip = "3";
            }

            CurrentUserLogin = Extensions.CurrentUserSingleton.CurrentLoginType;
            // Typed input is wiped on every refresh; UserName is kept because it may have come
            // from the singleton above.
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";

            // External signups have no username or password to type, so their placeholders are
            // empty. Otherwise they read "Enter" plus the email or password label.
            if (IsFacebookSignup)
            {
                PlaceholderUserName = "";
                PlaceholderPassword = "";
            }
            else
            {
                PlaceholderUserName = Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum];
                PlaceholderPassword = Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum];
            }

            // Only refresh sets this back to false, which marks the end of the reset.
            IsRefreshing = false;
        }

        /// <summary>
        /// Clears all typed input, including UserName. It leaves IsRefreshing true until the next
        /// refresh.
        /// </summary>
        void cleanup()
        {
            // Assigned null and then "" a few lines below, so the last value it holds is the empty
            // string.
            CardholderBirthDate = null;
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            UserName = "";
            showEmail = false;
            IsRefreshing = true;
        }

        /// <summary>
        /// Validation stops at the first failure, shows one message and returns. The order is:
        /// credentials (non-external only), card number, birth date presence, birth date parse,
        /// future date check, zip code. Only after all checks pass is IsBusy set and the request
        /// sent.
        /// </summary>
        protected async void OnRegisterButtonPress()
        {
            // Logs under the first-language register text, so the event name is the same whatever
            // LangNum is.
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRegister[0], "OnRegisterButtonPress");
            Interfaces.IConfiguration _config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();
            var pushtoken = Xamarin.Forms.DependencyService.Get<Interfaces.IHelper>().PushToken;
            // External signups skip every email and password check, since they have no typed
            // credentials.
            if (!IsFacebookSignup)
            {
                if (string.IsNullOrEmpty(UserName))
                {
                    ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum]);
                    return;
                }
                // Non-empty is checked first so that the user gets the "enter email" message
                // rather than the "valid email" message for a blank field.
                if (!FormValidation.IsEmailAddress(UserName))
                {
                    ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidEmailAddress[Config.BaseConfiguration.LangNum]);
                    return;
                }
                if (string.IsNullOrEmpty(Password))
                {
                    ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum] + ".\n" + Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum]);
                    return;
                }
                // IsMatch looks anywhere in the string. So these three tests require at least one
                // digit, at least one A–Z letter and at least eight characters in a row. For
                // example "Abcdefg1" passes and "abcdefg1" fails for lacking a capital.
                Regex regAlphaNumerals = new Regex("[0-9]+");
                Regex regCapitalLetters = new Regex("[A-Z]+");
                Regex regPasswordLength = new Regex(".{8,20}");
                if (!(regAlphaNumerals.IsMatch(Password) && regCapitalLetters.IsMatch(Password) && regPasswordLength.IsMatch(Password)))
                {
                    ShowValidationError(Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum]);
                    return;
                }
                // Exact, case-sensitive comparison. A null ConfirmPassword never equals the
                // non-empty Password.
                if (!Password.Equals(ConfirmPassword))
                {
                    ShowValidationError(global::Config.BaseMessages.TextNewPasswordAndConfirmPasswordDidntMatch[Config.BaseConfiguration.LangNum]);
                    return;
                }
            }
            if (string.IsNullOrEmpty(EBTCardNumber))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + _config.GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(CardholderBirthDate))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum]);
                return;
            }
            // The date is tried three ways: exact "MM/dd/yyyy" with the current culture, the same
            // with the invariant culture, then a free-form parse with the current culture. The
            // first one that succeeds supplies dt.
            string[] formats = { "MM/dd/yyyy" };
            var format = System.Globalization.CultureInfo.InvariantCulture;
            System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.CurrentCulture;
            var styles = System.Globalization.DateTimeStyles.None;
            DateTime dt;
            if (!DateTime.TryParseExact(CardholderBirthDate, formats, provider, styles, out dt)
                && !DateTime.TryParseExact(CardholderBirthDate, formats, format, styles, out dt)
                && !DateTime.TryParse(CardholderBirthDate, provider, styles, out dt))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextinMMDDYYFormat[Config.BaseConfiguration.LangNum]);
                return;
            }
            // In a custom format "/" stands for the culture's date separator. So under a culture
            // using "." or "-", dt.ToString gives something like "03.05.2001", and the two Replace
            // calls turn it back into "03/05/2001".
            string monthDate = dt.ToString("MM/dd/yyyy");
            monthDate = monthDate.Replace('-', '/');
            monthDate = monthDate.Replace('.', '/');

            DateTime expirationDate;
            // Re-parses the normalized string under the invariant culture. This yields the date
            // used for the future check and confirms the string sent to the server is in
            // "MM/dd/yyyy" form.
            if (!DateTime.TryParseExact(monthDate, formats, format, System.Globalization.DateTimeStyles.None, out expirationDate))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextinMMDDYYFormat[Config.BaseConfiguration.LangNum]);
                return;
            }
            // Compares against the current time of day, so today's date (midnight) passes and
            // tomorrow's is rejected.
            if (DateTime.Now < expirationDate)
            {
                ShowValidationError(global::Config.BaseMessages.BirthDateCannotBeFutureDate);
                return;
            }
            if (string.IsNullOrEmpty(ZipCode))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum]);
                return;
            }
            // Set only after all validation passes; the finally block below resets it on every
            // exit path of the request.
            IsBusy = true;
            SoldaRex.Models.RequestParams requestParam = new SoldaRex.Models.RequestParams();

            // CurrentUserLogin is an enum-like type; its Value is sent as a string.
            requestParam.Add("LoginType", CurrentUserLogin.Value.ToString());

            string password = null;
            // External signups send a hash of empty input as the password and use the stored
            // UserID as LoginID. Other signups hash the typed password and use the lowercased
            // email as LoginID.
            if (IsFacebookSignup)
            {
                password = Base64Encode(MD5.GetMd5Bytes(""));
                requestParam.Add("LoginID", UserID);
            }
            else
            {
                // The password is sent as the Base64 text of its MD5 bytes, not as plain text.
                password = Base64Encode(MD5.GetMd5Bytes(Password));
                requestParam.Add("LoginID", UserName.ToLower());
            }
            // LoginEmail is always the lowercased UserName, whether typed or taken from the
            // singleton.
            requestParam.Add("LoginEmail", UserName.ToLower());
            requestParam.Add("LoginPassword", password);
            // Removes spaces and hyphens so that "1234-5678 9012" is sent as "123456789012". The
            // empty check always passes here because an empty card number returned earlier.
            if (!string.IsNullOrEmpty(EBTCardNumber))
            {
                EBTCardNumber = EBTCardNumber.Replace("  ", "").Replace("-", "").Replace(" ", "");
            }
            requestParam.Add("EBTCard", EBTCardNumber);
            requestParam.Add("ZipCode", ZipCode);
            // Sends the normalized "MM/dd/yyyy" string, not the raw text the user typed.
            requestParam.Add("BirthDate", monthDate);
            // Joins app version and build number with a dot, for example "<version>.<build>".
            requestParam.Add("Version", string.Format("{0}.{1}", _config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
            // Any runtime platform other than "iOS" is reported as Android.
            requestParam.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
            // Missing push tokens are sent as empty strings rather than left out.
            requestParam.Add("PushToken", pushtoken == null ? "" : pushtoken);
            requestParam.Add("OldPushToken", _config.OldPushToken == null?"":_config.OldPushToken.ToString());
            requestParam.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
            // Reported as "<manufacturer>-<model>".
            requestParam.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
            requestParam.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            try
            {
                // A null response ends the method with no message; the finally block still clears
                // IsBusy.
                var responseUser = await _registerService.Signup(requestParam, "Signup");
                if (responseUser == null)
                    return;

                // The success alert is awaited, so the user object and login state are only stored
                // after the dialog is dismissed.
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextSuccess[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextRegistrationSuccessful[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                CurrentUser = responseUser;
                // The user object keeps the typed UserName and Password alongside the server
                // response.
                CurrentUser.UserName = UserName;
                CurrentUser.Password = Password;
                CurrentUser.isRefresh = true;
                // Account type 0 maps to ENROLLEE; any other value maps to WCCMOBILE.
                CurrentUser.UserLoginType = responseUser.RALRIVELAccountType == 0 ? UserLoginType.ENROLLEE : UserLoginType.WCCMOBILE;
                Extensions.CurrentUserSingleton.Instance.CurrentUser = CurrentUser;
                //save count
                if (_config.ApplicationLoginCount == null)
                {
                    _config.ApplicationLoginCount = "1";
                }
                else
                {
                    int login = 1;
                    int.TryParse(_config.ApplicationLoginCount, out login);
                    login = login + 1;
                    _config.ApplicationLoginCount = String.Format("{0}", login);
                }
                // The current push token becomes the "old" token sent with the next request.
                _config.OldPushToken = _config.PushToken;
                //save the user name and password
                if (!IsFacebookSignup)
                {
                    if (Config.BaseConfiguration.RememberLoginUserName)
                    {
                        Application.Current.Properties["login.UserName"] = this.UserName;
                    }
                    else
                    {
                        if (Application.Current.Properties.ContainsKey("login.UserName"))
                            Application.Current.Properties.Remove("login.UserName");
                    }

                    if (Config.BaseConfiguration.RememberLoginPassword)
                    {
                        Config.BaseConfiguration.SetStoredValue("login.Password", this.Password);
                    }
                    else
                    {
                        if (Config.BaseConfiguration.GetStoredValue("login.Password") != null)
                            Config.BaseConfiguration.SetStoredValue("login.Password", null);
                    }
                    // Writes the Application.Current.Properties change for the username to
                    // storage.
                    Application.Current.SavePropertiesAsync();
                }
                // Marks the app as logged in and clears the alert flag.
                _iAppContext.IsLoggedIn = true;
                _iAppContext.IsAlertShown = false;

                // Clears the form after success so that returning to this page does not show the
                // previous entries.
                EBTCardNumber = "";
                ZipCode = "";
                CardholderBirthDate = "";
                Password = "";
                ConfirmPassword = "";
                UserName = "";
            }
            catch (SoldaRex.Exceptions.TELMEVONotAvailableException e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            catch (System.FormatException e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            catch (SoldaRex.Exceptions.TELMEVOInvalidResponseException e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            catch (Exception e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            finally
            {
                IsBusy = false;
            }
            IsBusy = false;
        }



        /// <summary>
        /// Thin wrapper over Convert.ToBase64String, used to turn MD5 digest bytes into request
        /// text.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return System.Convert.ToBase64String(bytes);
        }

        #region Commands

        /// <summary>
        /// Builds a login request from the current fields, using the same device and version values
        /// as registration. A password hash is added only for WCCMOBILE logins.
        /// </summary>
        private async void OnLoginButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRegister[0], "OnLoginButtonPress");
            IsBusy = true;
            SoldaRex.Models.RequestParams requestParam = new SoldaRex.Models.RequestParams();
            requestParam.Add("LoginID", UserName.ToLower());
            requestParam.Add("LoginEmail", UserName.ToLower());
            requestParam.Add("LoginType", CurrentUserLogin.Value.ToString());
            if (CurrentUserLogin == UserLoginType.WCCMOBILE)
            {
                string password = Base64Encode(MD5.GetMd5Bytes(Password));
                requestParam.Add("LoginPassword", password);
            }
            Interfaces.IConfiguration config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();
            var pushtoken = Xamarin.Forms.DependencyService.Get<Interfaces.IHelper>().PushToken;
            requestParam.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
            requestParam.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
            requestParam.Add("PushToken", pushtoken == null ? "" : pushtoken);
            requestParam.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
            requestParam.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
            requestParam.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
            requestParam.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            Core.MobileUser responseUser = null;
            try
            {
                // On success the returned user, tagged with the typed UserName, replaces the
                // singleton's current user and the app is marked as logged in.
                responseUser = await _registerService.Login(requestParam, "Login");
                if (responseUser == null)
                    return;
                CurrentUser = responseUser;
                CurrentUser.UserName = UserName;
                Extensions.CurrentUserSingleton.Instance.CurrentUser = CurrentUser;
                _iAppContext.IsLoggedIn = true;
                _iAppContext.IsAlertShown = false;
            }catch (SoldaRex.Exceptions.TELMEVOLoginException e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            catch (System.FormatException e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            catch (Exception e)
            {
                _error = e;
                ShowError(_error.Message);
            }
            finally
            {
                IsBusy = false;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Each read of this property creates a new Command that calls OnRegisterButtonPress.
        /// </summary>
        public ICommand RegisterCommand => new Xamarin.Forms.Command(() => { OnRegisterButtonPress(); });

        /// <summary>
        /// Despite its name, this command runs the back action, which pops to the navigation root.
        /// </summary>
        public ICommand SelectedItemCommand => new Xamarin.Forms.Command(() => { OnBackButton(); });

        /// <summary>
        /// Logs the event and returns to the root page of the navigation stack.
        /// </summary>
        public async void OnBackButton()
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextRegister[0], "OnBackButton");
            await _navigation.PopToRootAsync();
        }

        #endregion

        /// <summary>
        /// Shows the message as the alert title with "Try again" and "Cancel" buttons. A true
        /// result re-runs the whole registration with the current field values.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error == null)
                return;
            var result = await _dialogProvider.DisplayAlert(message, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            // Cleared before any retry, so a later ShowError call without a new exception shows
            // nothing.
            _error = null;
            if (result)
            {
                OnRegisterButtonPress();
            }
            return;
        }
    }
}
