/*
 * Drives a two-step forgot-password page. First, the email, card number, zip code and birth date
 * are checked locally and sent as a VALIDATEUSER request, and a non-empty token in the reply sets
 * IsValidUser. Then the new password is checked against its confirmation and strength rules and
 * sent with that token as a CHANGEPASSWORD request, hashed and Base64-encoded. Every label is read
 * from per-language arrays indexed by Config.BaseConfiguration.LangNum. refresh re-raises those
 * labels and clears all input whenever a "ForgotPasswordPage" message arrives. The two commands
 * call the button handlers, which stop at the first failed check and show it through
 * ShowValidationError.
 */
using Core;
using System;
using System.Globalization;
using System.Windows.Input;
using DalsaNor.Helper;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using Enums;
using ExtendedViews;
using Factories;
using Interfaces;
using Services;
using Xamarin.Forms;
using EnumConfig = Enums;
using System.Text.RegularExpressions;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model shared by forgot-password pages; request building, validation and the two web
    /// calls all live here, and the base class supplies navigation, dialogs and the request
    /// plumbing.
    /// </summary>
    public class BaseForgotPasswordPageViewModel : BaseViewModel
    {
        #region Fields

        public string LoginLogoImageURL
        {
            get
            {
                // Logo URL for the current language, re-read on each get.
                return Config.BaseConfiguration.HomeLogoImageURL[Config.BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Each label getter indexes its array with LangNum at read time, so after a language
        /// change the bound text only updates when refresh raises PropertyChanged for it.
        /// </summary>
        public string TextEnterEmailAddress { get { return Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum]; } }
        public string TextEnterNewPassword { get { return Config.BaseConfiguration.TextNewPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextEnterConfirmPassword { get { return Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum]; } }

        public string TextEmailAddress { get { return Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum]; } }
        public string TextNewPassword { get { return Config.BaseConfiguration.TextNewPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextConfirmPassword { get { return Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextChangePassword { get { return Config.BaseConfiguration.TextChangePassword[Config.BaseConfiguration.LangNum]; } }
        public string ForgotPasswordButtonTitle { get { return Config.BaseConfiguration.TextForgotPassword[Config.BaseConfiguration.LangNum]; } }

        /// <summary>
        /// The card-number label comes from the IConfiguration implementation resolved through
        /// DependencyService on every read, not from BaseConfiguration.
        /// </summary>
        public string TexteRALRIVELCardNumber => DependencyService.Get<IConfiguration>().GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum];
        public string TextEntereRALRIVELCardNumber => DependencyService.Get<IConfiguration>().GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum];
        public string TextCardholderBirthDate => Config.BaseConfiguration.TextCardholderBirthDate[Config.BaseConfiguration.LangNum];
        public string TextEnterCardholderBirthDate => Config.BaseConfiguration.TextCardholderBirthDate[Config.BaseConfiguration.LangNum];

        public string TextMailingAddressZipCode => Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum];
        public string TextEnterMailingAddressZipCode => Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum];

        private string _userName = string.Empty;
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        private string _ralrivelFamilyID = string.Empty;
        /// <summary>
        /// Holds the zip code the user enters; it is sent under the "ZipCode" request key and must
        /// be non-empty before validation runs.
        /// </summary>
        public string ZipCode
        {
            get { return _ralrivelFamilyID; }
            set
            {
                _ralrivelFamilyID = value;
                OnPropertyChanged(nameof(ZipCode));
            }
        }

        private string _ebtCardNumber = string.Empty;
        public string EBTCardNumber
        {
            get { return _ebtCardNumber; }
            set
            {
                _ebtCardNumber = value;
                OnPropertyChanged(nameof(EBTCardNumber));
            }
        }


        private string _cardholderBirthDate = string.Empty;
        public string CardholderBirthDate
        {
            get { return _cardholderBirthDate; }
            set
            {
                _cardholderBirthDate = value;
                OnPropertyChanged(nameof(CardholderBirthDate));
            }
        }

        private bool _isDigitsVisible = false;

        private string _password = string.Empty;
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        /// <summary>
        /// Empty until ValidateUser stores the first element of the VALIDATEUSER reply;
        /// CHANGEPASSWORD sends it as "Token", so a password change only carries a token after a
        /// successful validation.
        /// </summary>
        private string _userToken = string.Empty;
        public string UserToken
        {
            get { return _userToken; }
            set
            {
                _userToken = value;
                OnPropertyChanged(nameof(UserToken));
            }
        }

        private string _confirmPassword = string.Empty;
        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }

        private bool _isValid = false;
        /// <summary>
        /// Set true only when validation returns a non-empty token; refresh and a successful change
        /// reset it to false.
        /// </summary>
        public bool IsValidUser
        {
            get { return _isValid; }
            set
            {
                _isValid = value;
                OnPropertyChanged(nameof(IsValidUser));
            }
        }

        private MobileUser _responseUser = null;
        public MobileUser CurrentUser
        {
            get { return _responseUser; }
            set
            {
                _responseUser = value;
                OnPropertyChanged(nameof(CurrentUser));
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Starts with IsValidUser false and the title in the current language, then listens for
        /// the refresh message.
        /// </summary>
        public BaseForgotPasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            IsValidUser = false;

            Title = Config.BaseConfiguration.TextForgotPassword[Config.BaseConfiguration.LangNum];

            // The callback runs for a "ForgotPasswordPage" message from any String sender (the
            // source filter is null), whatever the string argument holds.
            MessagingCenter.Subscribe<String, String>("Refresh", "ForgotPasswordPage", (sender, arg) =>
            {
                refresh();
            }, null);
        }

        /// <summary>
        /// Parameterless constructor that only runs the base parameterless constructor; it sets no
        /// title and subscribes to no message.
        /// </summary>
        public BaseForgotPasswordPageViewModel() : base()
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Reapplies language-dependent text and wipes every entered value and the token, returning
        /// the page to the first step.
        /// </summary>
        public override void refresh()
        {
            // FaTitle always uses index 0, so it does not follow the selected language.
            FaTitle = Config.BaseConfiguration.TextForgotPassword[0];

            base.refresh();
            Title = Config.BaseConfiguration.TextForgotPassword[Config.BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(LoginLogoImageURL));

            OnPropertyChanged(nameof(TextEnterEmailAddress));
            OnPropertyChanged(nameof(TextEnterNewPassword));
            OnPropertyChanged(nameof(TextEnterConfirmPassword));

            OnPropertyChanged(nameof(TextEmailAddress));
            OnPropertyChanged(nameof(TextNewPassword));
            OnPropertyChanged(nameof(TextConfirmPassword));
            OnPropertyChanged(nameof(TextChangePassword));
            OnPropertyChanged(nameof(ForgotPasswordButtonTitle));
            OnPropertyChanged(nameof(TexteRALRIVELCardNumber));
            OnPropertyChanged(nameof(TextEntereRALRIVELCardNumber));
            OnPropertyChanged(nameof(TextCardholderBirthDate));

            OnPropertyChanged(nameof(TextEnterCardholderBirthDate));
            OnPropertyChanged(nameof(TextMailingAddressZipCode));
            OnPropertyChanged(nameof(TextEnterMailingAddressZipCode));

            // IsBusy is raised around the reset and lowered at the end, so it is false again once
            // refresh returns.
            IsBusy = true;
            IsValidUser = false;
            UserName = "";
            EBTCardNumber = "";
            CardholderBirthDate = "";
            ZipCode = "";
            Password = "";
            ConfirmPassword = "";
            UserToken = "";

            // Only the change notification is raised; ButtonHeight's value comes from outside this
            // class.
            OnPropertyChanged(nameof(ButtonHeight));

            IsBusy = false;
        }

        /// <summary>
        /// Builds the key/value payload for the given request type; any other type returns an empty
        /// RequestParams.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var requestParams = new RequestParams();

            if (requestType == WebServiceRequestType.VALIDATEUSER)
            {
                // The login type is converted through WCCEnum, and its Value is sent as text.
                requestParams.Add("LoginType", ((EnumConfig.WCCEnum)EnumConfig.UserLoginType.WCCMOBILE).Value.ToString());
                requestParams.Add("LoginID", UserName.ToLower());
                requestParams.Add("LoginEmail", UserName.ToLower());
                requestParams.Add("EBTCard", EBTCardNumber);
                requestParams.Add("ZipCode", ZipCode);
                requestParams.Add("BirthDate", CardholderBirthDate);

                // LangCodeList is indexed by the same LangNum as the labels, so the server
                // receives the code of the language on screen.
                requestParams.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
            }
            else if (requestType == WebServiceRequestType.CHANGEPASSWORD)
            {
                // The plaintext password never enters the payload; only the Base64 text of
                // GetMd5Bytes' output is sent, which for a 16-byte digest is a 24-character
                // string.
                var encodeNewPassword = Base64Encode(MD5.GetMd5Bytes(Password));

                requestParams.Add("Token", UserToken);
                // The flow has no old-password input, so this key is sent empty.
                requestParams.Add("OldPassword", "");
                requestParams.Add("NewPassword", encodeNewPassword);
            }

            return requestParams;
        }

        /// <summary>
        /// Plain wrapper over Convert.ToBase64String; an empty array gives an empty string.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Sends the change request and treats any non-null reply as success; the caller has
        /// already checked the password rules.
        /// </summary>
        public async override void ChangePassword()
        {
            // This uses ProcessUserWebServiceRequest, while validation uses
            // ProcessWebServiceRequest.
            var docs = await ProcessUserWebServiceRequest(WebServiceRequestType.CHANGEPASSWORD);

            if (docs != null)
            {
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextSuccess[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPasswordHasBeenChangedSuccessfully[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);

                // Clears any remembered login password, because the stored value no longer matches
                // the account after the change.
                if (Config.BaseConfiguration.GetStoredValue("login.Password") != null)
                {
                    Config.BaseConfiguration.SetStoredValue("login.Password", null);
                }

                // Persists the cleared stored value through the Xamarin.Forms application
                // properties before leaving the page.
                await Application.Current.SavePropertiesAsync();

                // Resets all input and the token so that a later visit starts at the first step.
                IsValidUser = false;
                UserName = "";
                EBTCardNumber = "";
                ZipCode = "";
                CardholderBirthDate = "";
                Password = "";
                ConfirmPassword = "";
                UserToken = "";

                // Navigates back only on success; on failure the user stays on the page with their
                // input kept.
                await _navigation.PopAsync();
            }
            else
            {
                // Failure message is assembled from several localized fragments joined with
                // spaces.
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextChangePasswordIsFailed[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Texttryagain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }
        
        /// <summary>
        /// Sends the identity details and turns the reply into UserToken and IsValidUser; a null
        /// reply or an empty token both end with the same "enter valid user details" alert.
        /// </summary>
        public async override void ValidateUser()
        {
            // The reply is cast to string[], so a non-null reply of another type throws an
            // exception here rather than taking the failure branch.
            var docs = (string[])await ProcessWebServiceRequest(WebServiceRequestType.VALIDATEUSER);

            if (docs != null)
            {
                // Only the first element is read, as the token.
                UserToken = docs[0];

                // A null or empty token counts as a failed validation.
                IsValidUser = !string.IsNullOrEmpty(UserToken);

                if (!IsValidUser)
                {
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidUserDetails[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    return;
                }
            }
            else
            {
                // IsValidUser is forced false here because a null reply sets no token.
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidUserDetails[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                IsValidUser = false;
                return;
            }
        }


        /// <summary>
        /// Checks, in order: password present, confirmation present, exact match, then strength;
        /// the first failure is shown and nothing is sent.
        /// </summary>
        private void OnChangePasswordButtonPress()
        {
            // The analytics event name uses the index-0 forgot-password text whatever the current
            // language is.
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextForgotPassword[0], "OnChangePasswordButtonPress");

            if (string.IsNullOrEmpty(Password))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextNewPassword[Config.BaseConfiguration.LangNum] + ".\n" + Config.BaseMessages.YourPasswordMustHave[Config.BaseConfiguration.LangNum].ToString());
                return;
            }

            if (string.IsNullOrEmpty(ConfirmPassword))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidConfirmPassword[Config.BaseConfiguration.LangNum] + ".\n" + Config.BaseMessages.YourPasswordMustHave[Config.BaseConfiguration.LangNum].ToString());
                return;
            }

            // string.Equals is ordinal and case-sensitive, so "Abc12345" and "abc12345" do not
            // match.
            if (!Password.Equals(ConfirmPassword))
            {
                ShowValidationError(Config.BaseMessages.TextNewPasswordAndConfirmPasswordDidntMatch[Config.BaseConfiguration.LangNum]);
                return;
            }

            // Strength rules: at least one ASCII digit and one ASCII uppercase letter.
            Regex hasNumber = new Regex(@"[0-9]+");
            Regex hasUpperChar = new Regex(@"[A-Z]+");
            // The pattern is unanchored, so it matches any run of 8 characters inside a longer
            // string; every password of 8 or more characters passes this test, including a
            // 25-character one, and "Abcdef1" (7 characters) fails.
            Regex hasMinimum8Chars = new Regex(@".{8,20}");

            if (!hasNumber.IsMatch(Password) || !hasUpperChar.IsMatch(Password) || !hasMinimum8Chars.IsMatch(Password))
            {
                ShowValidationError(Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum]);
                return;
            }

            // Reached only when all four checks pass.
            ChangePassword();
        }

        /// <summary>
        /// Validates the first-step fields in on-screen order (email present, email well-formed,
        /// card, zip, birth date present, date format, date not in future) and calls ValidateUser
        /// only if all pass.
        /// </summary>
        private void OnForgotPasswordButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextForgotPassword[0], "OnForgotPasswordButtonPress");

            if (string.IsNullOrEmpty(UserName))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextEmailAddress[Config.BaseConfiguration.LangNum]);
                return;
            }

            // Format check on the address, run only after the emptiness check above has passed.
            if (!FormValidation.IsEmailAddress(UserName))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidEmailAddress[Config.BaseConfiguration.LangNum]);
                return;
            }

            if (string.IsNullOrEmpty(EBTCardNumber))
            {
                IConfiguration configur = DependencyService.Get<IConfiguration>();
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + configur.GetTexteRALRIVELCardNumber()[Config.BaseConfiguration.LangNum]);
                return;
            }

            if (string.IsNullOrEmpty(ZipCode))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextMailingAddressZipCode[Config.BaseConfiguration.LangNum]);
                return;
            }

            if (string.IsNullOrEmpty(CardholderBirthDate))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum]);
                return;
            }

            // Parsing is exact with a fixed en-US culture, so "/" is a literal slash; "12/31/1990"
            // parses, while "02/30/1990" and "1990-12-31" are rejected with the MM/DD/YY format
            // message.
            string[] allowedFormats = { "MM/dd/yyyy" };
            DateTime result = new DateTime();
            if (!DateTime.TryParseExact(CardholderBirthDate,
                allowedFormats,
                new CultureInfo("en-US"),
                DateTimeStyles.None,
                out result))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextBirthDate[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextinMMDDYYFormat[Config.BaseConfiguration.LangNum]);
                return;
            }

            // The parsed date is at midnight, so today's date passes and only dates after now are
            // rejected.
            if (DateTime.Now < result)
            {
                ShowValidationError(global::Config.BaseMessages.BirthDateCannotBeFutureDate);
                return;
            }

            // The network call happens only after every local check has passed.
            ValidateUser();
        }

        #endregion

        #region ICommands
        /// <summary>
        /// Each read of the property builds a new Command that runs the forgot-password handler.
        /// </summary>
        public ICommand ForgotPasswordCommand
        {
            get { return new Command(() => { OnForgotPasswordButtonPress(); }); }
        }

        /// <summary>
        /// Each read likewise builds a new Command, which runs the change-password handler.
        /// </summary>
        public ICommand ChangePasswordCommand
        {
            get { return new Command(() => { OnChangePasswordButtonPress(); }); }
        }
        #endregion

        #region Error notification

        /// <summary>
        /// Shows the pending _error, if one is set, in a Try Again / Cancel dialog; choosing Try
        /// Again reruns the full first-step validation and request.
        /// </summary>
        private async void ShowError()
        {
            if (_error == null)
            {
                return;
            }

            var result = await _dialogProvider.DisplayAlert(_error.Message, "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            // The error is cleared before any retry, so a new failure during the retry can be
            // stored and shown again.
            _error = null;

            if (result)
            {
                OnForgotPasswordButtonPress();
            }
        }

        #endregion
    }
}
