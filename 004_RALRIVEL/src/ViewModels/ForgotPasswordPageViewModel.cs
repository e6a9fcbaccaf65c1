/*
 * Drives a two-step password reset screen through Xamarin.Forms bindings.
 * OnForgotPasswordButtonPress checks the email in UserName and one secondary identity value, which
 * refresh() picks at random among a card number, a ZIP code and a birth date. It then calls
 * ValidateUser, which sends a VALIDATEUSER request whose parameters come from AppendPayLoad. A
 * returned token is kept in UserToken and sets IsValidUser, after which
 * OnChangePasswordButtonPress checks the new password and ChangePassword sends it with that token.
 * refresh() must run before the first button press because only it sets SecLabel; MessagingCenter
 * messages trigger refresh() and cleanup().
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Enums;
using ExtendedViews;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Config;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    #region PAGE VIEW MODEL CLASS

    /// <summary>
    /// View model for the page. Every property setter below raises PropertyChanged with its own
    /// name and never compares the old and new values, so assigning an unchanged value still
    /// notifies bound controls.
    /// </summary>
    public class ForgotPasswordPageViewModel : DraviRia.ViewModels.BaseViewModel, IForgotPasswordPageViewModel
    {
        #region TEXT VALUES

        #region VIEW VALUES

        /// <summary>
        /// Backs IsPickerVisible, which is true only when refresh() chose the birth-date branch;
        /// the card-number and ZIP branches set it to false.
        /// </summary>
        bool _isPickerVisible;



        public bool IsPickerVisible
        {
            get
            {
                return _isPickerVisible;
            }
            set
            {

                _isPickerVisible = value;
                OnPropertyChanged("IsPickerVisible");
            }
        }

        #region MAXLENGTH ACCESSORS

        /// <summary>
        /// Gets or sets the MaxLength Entry value for target column.
        /// </summary>
        /// <value>
        /// The MaxLength Entry value for target column.
        /// </value>
        string _maxLength;
        /// <summary>
        /// Entry length limit kept as a string. The constructor and the card-number branch use
        /// "16", the ZIP branch uses "5", and the birth-date branch leaves whatever limit was set
        /// before.
        /// </summary>
        public string MaxLength
        {
            get
            {
                return _maxLength;
            }
            set
            {
                _maxLength = value;
                OnPropertyChanged("MaxLength");
            }
        }

        #endregion

        #region LOGINLOGOIMAGEURL ACCESSORS

        string _loginLogoImageURL;
        /// <summary>
        /// Filled in refresh() from Configuration.LoginLogoImageURL at the current LangNum.
        /// </summary>
        public string LoginLogoImageURL
        {
            get
            {
                return _loginLogoImageURL;
            }
            set
            {
                _loginLogoImageURL = value;
                OnPropertyChanged("LoginLogoImageURL");
            }
        }

        #endregion

        /// <summary>
        /// The Text… properties hold localized labels that refresh() rebuilds from Configuration
        /// arrays at index LangNum. The "Enter" variants join the TextEnter word and the field name
        /// with a single space.
        /// </summary>
        string _textEnterEmailAddress;

        public string TextEnterEmailAddress
        {
            get { return _textEnterEmailAddress; }
            set
            {
                _textEnterEmailAddress = value;
                OnPropertyChanged("TextEnterEmailAddress");
            }
        }


        string _textEnterPassword;

        public string TextEnterPassword
        {
            get { return _textEnterPassword; }
            set
            {
                _textEnterPassword = value;
                OnPropertyChanged("TextEnterPassword");
            }
        }


        string _textEnterConfirmPassword;

        public string TextEnterConfirmPassword
        {
            get { return _textEnterConfirmPassword; }
            set
            {
                _textEnterConfirmPassword = value;
                OnPropertyChanged("TextEnterConfirmPassword");
            }
        }


        string _textEmailAddress;

        public string TextEmailAddress
        {
            get { return _textEmailAddress; }
            set
            {
                _textEmailAddress = value;
                OnPropertyChanged("TextEmailAddress");
            }
        }


        string _textPassword;

        public string TextPassword
        {
            get { return _textPassword; }
            set
            {
                _textPassword = value;
                OnPropertyChanged("TextPassword");
            }
        }


        string _textConfirmPassword;

        public string TextConfirmPassword
        {
            get { return _textConfirmPassword; }
            set
            {
                _textConfirmPassword = value;
                OnPropertyChanged("TextConfirmPassword");
            }
        }


        string _textChangePassword;

        public string TextChangePassword
        {
            get { return _textChangePassword; }
            set
            {
                _textChangePassword = value;
                OnPropertyChanged("TextChangePassword");
            }
        }


        /// <summary>
        /// Uses the same TextForgotPassword entry as Title, taken at the current LangNum.
        /// </summary>
        string _forgotPasswordButtonTitle;

        public string ForgotPasswordButtonTitle
        {
            get { return _forgotPasswordButtonTitle; }
            set
            {
                _forgotPasswordButtonTitle = value;
                OnPropertyChanged("ForgotPasswordButtonTitle");
            }
        }



        #region USERNAME ACCESSORS

        string _userName;
        /// <summary>
        /// Email typed in step one. It must pass FormValidation.IsEmailAddress before any request,
        /// is lowercased when sent, and is cleared once a token arrives.
        /// </summary>
        public string UserName
        {
            get
            {
                return _userName;
            }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        #endregion

        #region WICFAMILYID ACCESSORS

        /// <summary>
        /// Gets or sets the mailing address zip code.
        /// </summary>
        /// <value>
        /// The mailing address zip code.
        /// </value>
        string _ralrivelFamilyID;
        /// <summary>
        /// Stored in _ralrivelFamilyID. It is filled from SecLabelValue only when the ZIP branch is
        /// active, and the other two branches empty it before validation.
        /// </summary>
        public string ZipCode
        {
            get
            {
                return _ralrivelFamilyID;
            }
            set
            {
                _ralrivelFamilyID = value;
                OnPropertyChanged("ZipCode");
            }
        }

        #endregion




        #region SECLABEL ACCESSORS

        string _secLabel;
        /// <summary>
        /// Caption of the secondary entry. OnForgotPasswordButtonPress compares it with localized
        /// Configuration strings to decide which identity field SecLabelValue feeds, so it has to
        /// equal the entry for the same LangNum.
        /// </summary>
        public string SecLabel
        {
            get
            {
                return _secLabel;
            }
            set
            {
                _secLabel = value;
                OnPropertyChanged("SecLabel");
            }
        }

        #endregion

        #region SECLABELVALUE ACCESSORS

        string _secLabelValue;
        /// <summary>
        /// Raw text of the secondary entry. It is copied into EBTCardNumber or ZipCode, or, in the
        /// birth-date case, overwritten from CardholderBirthDate.
        /// </summary>
        public string SecLabelValue
        {
            get
            {
                return _secLabelValue;
            }
            set
            {
                _secLabelValue = value;
                OnPropertyChanged("SecLabelValue");
            }
        }

        #endregion

        #region SECLABELPLACEHOLDER ACCESSORS

        string _secLabelPlaceholder;
        public string SecLabelPlaceholder
        {
            get
            {
                return _secLabelPlaceholder;
            }
            set
            {
                _secLabelPlaceholder = value;
                OnPropertyChanged("SecLabelPlaceholder");
            }
        }

        #endregion

        #region EBTCARDNUMBER ACCESSORS

        string _ebtCardNumber;
        /// <summary>
        /// Sent as EBTCard. ValidateUser shows the card-specific failure text only when this value
        /// is non-empty.
        /// </summary>
        public string EBTCardNumber
        {
            get
            {
                return _ebtCardNumber;
            }
            set
            {
                _ebtCardNumber = value;

                OnPropertyChanged("EBTCardNumber");
            }
        }

        #endregion

        #region CARDHOLDERBIRTHDATE ACCESSORS

        string _cardholderBirthDate;
        /// <summary>
        /// Birth date as entered, read with the current culture. Only its reformatted copy in
        /// CardholderBirthDateFormatted is sent.
        /// </summary>
        public string CardholderBirthDate
        {
            get
            {
                return _cardholderBirthDate;
            }
            set
            {
                _cardholderBirthDate = value;
                OnPropertyChanged("CardholderBirthDate");
            }
        }

        #endregion

        #region SECLABELCOLUMN ACCESSORS

        string _secLabelColumn = "0";
        /// <summary>
        /// Layout values kept as strings. Every branch of refresh() sets column "0" and span "2",
        /// the same as these initial values.
        /// </summary>
        public string SecLabelColumn
        {
            get
            {
                return _secLabelColumn;
            }
            set
            {
                _secLabelColumn = value;
                OnPropertyChanged("SecLabelColumn");
            }
        }

        #endregion

        #region SECLABELCOLUMNSPAN ACCESSORS

        string _secLabelColumnSpan = "2";
        public string SecLabelColumnSpan
        {
            get
            {
                return _secLabelColumnSpan;
            }
            set
            {
                _secLabelColumnSpan = value;
                OnPropertyChanged("SecLabelColumnSpan");
            }
        }

        #endregion

        #region PASSWORD ACCESSORS

        string _password;
        /// <summary>
        /// New password from step two. It is never sent as typed, only as the Base64 text of the
        /// GetMd5Bytes result.
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        #endregion

        #region USERTOKEN ACCESSORS

        string _userToken;
        /// <summary>
        /// Holds element 0 of a successful VALIDATEUSER reply, which is sent as Token in
        /// CHANGEPASSWORD. It is empty until validation succeeds.
        /// </summary>
        public string UserToken
        {
            get
            {
                return _userToken;
            }
            set
            {
                _userToken = value;
                OnPropertyChanged("UserToken");
            }
        }

        #endregion

        #region CONFIRMPASSWORD ACCESSORS

        string _confirmPassword;
        /// <summary>
        /// Must be non-empty and equal to Password, by case-sensitive ordinal String.Equals, before
        /// ChangePassword runs.
        /// </summary>
        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                _confirmPassword = value;
                OnPropertyChanged("ConfirmPassword");
            }
        }

        #endregion

        #region ISVALIDUSER ACCESSORS

        bool _isValid;
        /// <summary>
        /// Becomes true only when ValidateUser receives a token. refresh(), cleanup() and a
        /// successful ChangePassword set it back to false.
        /// </summary>
        public bool IsValidUser
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                OnPropertyChanged("IsValidUser");
            }
        }

        #endregion

        #region CURRENTUSER ACCESSORS

        Core.MobileUser _responseUser;
        public Core.MobileUser CurrentUser
        {
            get
            {
                return _responseUser;
            }
            set
            {
                _responseUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        #endregion

        #region CARDHOLDERBIRTHDATE ACCESSORS

        string _cardholderBirthDateFormatted;
        /// <summary>
        /// MM/dd/yyyy text built in OnForgotPasswordButtonPress and sent as BirthDate. It stays
        /// empty unless the birth-date branch ran.
        /// </summary>
        public string CardholderBirthDateFormatted
        {
            get
            {
                return _cardholderBirthDateFormatted;
            }
            set
            {
                _cardholderBirthDateFormatted = value;
                OnPropertyChanged("CardholderBirthDateFormatted");
            }
        }

        #endregion

        #endregion

        #endregion

        #region CLASS CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the (page) <see cref="ForgotPasswordPageViewModel"/> class.
        /// </summary>
        public ForgotPasswordPageViewModel(
            Services.INavigator navigator,
            IService service,
            global::Interfaces.IDialogProvider dialogProvider,
            Factories.IViewFactory viewFactory,
            global::Interfaces.IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            global::Interfaces.IAppContext appContext)
                : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)

        {
            // Starts unvalidated, with the card-number limit as the default MaxLength to match the
            // first branch of refresh().
            IsValidUser = false;

            #region MAXLENGTH SETTINGS

            MaxLength = "16"; // default

            #endregion


            // In this Subscribe call the first argument is the subscriber object and the second is
            // the message name. These callbacks therefore run when a string sender sends
            // "ForgotPasswordPage" or "ForgotPasswordPageCleanup" with a string argument; the
            // sender and argument values are ignored.
            MessagingCenter.Subscribe<string, string>("Refresh", "ForgotPasswordPage", (sender, arg) =>
            {
                refresh();

            });
            MessagingCenter.Subscribe<string, string>("Refresh", "ForgotPasswordPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Passes no services to the base class and subscribes to no messages, so refresh() runs
        /// only when called directly, and MaxLength stays null until then.
        /// </summary>
        public ForgotPasswordPageViewModel()
        {
            
        }

        #endregion

        #region CLASS OVERRIDES
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Cleanss this instance.
        /// </summary>
        private void cleanup()
        {
            // Clears every entered value and the token but leaves labels, SecLabel and layout
            // alone. CardholderBirthDateFormatted is not reset here; refresh() and a later
            // birth-date press overwrite it.
            UserName = "";
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            UserToken = "";
            SecLabelValue = "";
            IsValidUser = false;
        }
        /// <summary>
        /// Will be called after navigation.
        /// </summary>
        public override void refresh()
        {

            // FaTitle uses the index 0 entry whatever the language and is set before
            // base.refresh() so it is already in place during that call. Title is assigned
            // afterwards, so this value is the one left when refresh returns.
            FaTitle = Configuration.TextForgotPassword[0];
            base.refresh();
            Title = Configuration.TextForgotPassword[Configuration.LangNum];
            LoginLogoImageURL = Configuration.LoginLogoImageURL[Configuration.LangNum];

            // IsBusy brackets the whole reset and is cleared at the end of this synchronous
            // method.
            IsBusy = true;

            // Wipes every entered value and the token so data or a validated state from an earlier
            // visit never carries over.
            IsValidUser = false;
            UserName = "";
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            UserToken = "";
            OnPropertyChanged("ButtonHeight");
            SecLabelValue = "";
            // Next(1, 4) excludes its upper bound and returns 1, 2 or 3. The result chooses the
            // secondary value to ask for: 1 is the card number, 2 the ZIP code and 3 the birth
            // date. A new Random is created on each call.
            Random rnd = new Random();
            int value = rnd.Next(1, 4);

            #region TEXT VALUES ASSIGNMENT

            // Each string is TextEnter, a space, then the field name, both taken from the same
            // LangNum entry.
            TextEnterEmailAddress = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TextEmailAddress[Configuration.LangNum];
            TextEnterPassword = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TextPassword[Configuration.LangNum];
            TextEnterConfirmPassword = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TextConfirmPassword[Configuration.LangNum];
            TextEmailAddress = Configuration.TextEmailAddress[Configuration.LangNum];
            TextPassword = Configuration.TextPassword[Configuration.LangNum];
            TextConfirmPassword = Configuration.TextConfirmPassword[Configuration.LangNum];
            TextChangePassword = Configuration.TextChangePassword[Configuration.LangNum];
            ForgotPasswordButtonTitle = Configuration.TextForgotPassword[Configuration.LangNum];

            #endregion

            // Cardholder BD Fix
            CardholderBirthDateFormatted = "";

            // Card-number branch: plain text entry with a 16-character limit and no picker.
            if (value == 1)
            {
                SecLabel = Configuration.TexteRALRIVELCardNumber[Configuration.LangNum];
                SecLabelPlaceholder = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TexteRALRIVELCardNumber[Configuration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                MaxLength = "16";
                IsPickerVisible = false;
            }
            else if (value == 2)
            {
                // ZIP branch: plain text entry limited to 5 characters.
                SecLabel = Configuration.TextMailingAddressZipCode[Configuration.LangNum];
                SecLabelPlaceholder = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TextMailingAddressZipCode[Configuration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                MaxLength = "5";
                IsPickerVisible = false;
            }
            else
            {
                // Birth-date branch: shows the picker and does not touch MaxLength, so the
                // previous limit of 16 or 5 stays in force.
                SecLabel = Configuration.TextCardholderBirthDate[Configuration.LangNum];
                SecLabelPlaceholder = Configuration.TextEnter[Configuration.LangNum] + " " + Configuration.TextCardholderBirthDate[Configuration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                IsPickerVisible = true;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Appends the payload.
        /// </summary>
        /// <param name="requestType">Type of the request.</param>
        /// <returns></returns>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {

            // Builds the key/value parameters for the given request type. Any type other than
            // VALIDATEUSER and CHANGEPASSWORD returns an empty RequestParams.
            RequestParams requestParams = new RequestParams();

            if (requestType == WebServiceRequestType.VALIDATEUSER)
            {
                // The configuration service is resolved on each call and used only for the Version
                // value.
                global::Interfaces.IConfiguration _config = DependencyService.Get<global::Interfaces.IConfiguration>();

                // JSON for Forgot Password Validation
                // LoginType Key only: "LoginType": "1"
                // LoginID Key only:  "LoginID": "user@mail.example"
                // LoginType & LoginID:    "LoginType": "1" "LoginID": "user@mail.example"
                // Email Key only:     "LoginEmail": "user@mail.example"
                // EBT Key only:       "EBTCard": "1111111111111111"
                // ZIP Key only:       "ZipCode": "76716"
                // BirthDate Key only:  "BirthDate": "07/20/2016"
                // Version Key: "Version": "2.1.367"
                // DeviceType Key: "DeviceType": '1' 

                requestParams.Add("LoginType", UserLoginType.WCCMOBILE.Value.ToString());
                // The same lowercased email goes into both LoginID and LoginEmail, and ToLower
                // follows the current culture. All three identity keys are always added, but
                // OnForgotPasswordButtonPress empties the two that were not chosen, so only one
                // carries data.
                requestParams.Add("LoginID", UserName.ToLower());
                requestParams.Add("LoginEmail", UserName.ToLower());
                requestParams.Add("EBTCard", EBTCardNumber);
                requestParams.Add("ZipCode", ZipCode);
                requestParams.Add("BirthDate", CardholderBirthDateFormatted);
                // Version joins AppVersion and CurrentAppBuildNumber with a dot; for example, 2.1
                // and 367 give "2.1.367".
                requestParams.Add("Version", String.Format("{0}.{1}",_config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
                // Any platform other than iOS is reported as the Android device type.
                requestParams.Add("DeviceType", Device.RuntimePlatform == "iOS" ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());


            }
            else if (requestType == WebServiceRequestType.CHANGEPASSWORD)
            {
                // The password is turned into the GetMd5Bytes byte result and sent as Base64 text;
                // the plain password is never added to the request.
                string XPassword = Base64Encode(DalsaNor.Helper.MD5.GetMd5Bytes(Password));

                // JSON for Change Password
                // Token Key:           "Token": ""
                // OldPassword Key:     "OldPassword": ""
                // NewPassword Key:     "NewPassword": "" 

                requestParams.Add("Token", UserToken);
                // OldPassword is always an empty string in this flow; only Token and NewPassword
                // carry data.
                requestParams.Add("OldPassword", "");
                requestParams.Add("NewPassword", XPassword);
            }
            return requestParams;
        }
        /// <summary>
        /// Standard Base64 of the bytes with padding. For example, 16 bytes give 24 characters
        /// ending in "==", since 16 leaves a remainder of 1 when split into 3-byte groups.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return System.Convert.ToBase64String(bytes);
        }
        /// <summary>
        /// Success is judged only by a non-null result from ProcessUserWebServiceRequest. On
        /// success the alert is awaited before the page is popped, and the fields are cleared after
        /// the pop. Being async void, it returns to OnChangePasswordButtonPress before the request
        /// finishes.
        /// </summary>
        public override async void ChangePassword()
        {
            var _changePasswordSuccess = await ProcessUserWebServiceRequest(WebServiceRequestType.CHANGEPASSWORD) as Object;
            if (_changePasswordSuccess != null)
            {
                await _dialogProvider.DisplayAlert(Configuration.TextSuccess[Configuration.LangNum], Configuration.TextPasswordHasBeenChangedSuccessfully[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                
                await _navigation.PopAsync();
                UserName = "";
                EBTCardNumber = "";
                ZipCode = "";
                CardholderBirthDate = "";
                CardholderBirthDateFormatted = "";
                Password = "";
                ConfirmPassword = "";
                UserToken = "";
                IsValidUser = false;
                return;
            }
            else
            {
                // The failure text joins three localized parts with spaces. The entered passwords
                // are kept so another press can resend them.
                await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.TextChangePasswordIsFailed[Configuration.LangNum] + " " + Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Texttryagain[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                return;
            }

        }
        public override async void ValidateUser()
        {
            // The awaited object[] is cast to string[], which works only if the runtime array
            // really is a string[]. A null reply skips to the generic failure alert at the end.
            string[] _validatedUserParams = (string[]) await (Task<object[]>) ProcessWebServiceRequest(WebServiceRequestType.VALIDATEUSER);
            
            if (_validatedUserParams != null)
            {
                // A first element of "0" marks a rejection, and the second element then holds a
                // message or code. That value is compared with the index 0 entries of the
                // validation arrays. Any other first element is taken as the token.
                if (_validatedUserParams[0].Equals("0"))
                {
                    // Each specific message is shown only if the user actually supplied that
                    // identity field. Otherwise, or for an unmatched reply, the email validation
                    // message is shown, all localized through LangNum.
                    if ((_validatedUserParams[1].Equals(Configuration.EBTValidation[0]) ||
                        _validatedUserParams[1].Equals(Configuration.EBTValidationCode[0])) &&
                        !string.IsNullOrEmpty(EBTCardNumber))
                    {
                        await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.EBTValidation[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                    }
                    else if ((_validatedUserParams[1].Equals(Configuration.ZIPValidation[0]) ||
                             _validatedUserParams[1].Equals(Configuration.ZIPValidationCode[0])) &&
                             !string.IsNullOrEmpty(ZipCode))
                    {
                        await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.ZIPValidation[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                    }
                    else if ((_validatedUserParams[1].Equals(Configuration.DOBValidation[0]) ||
                             _validatedUserParams[1].Equals(Configuration.DOBValidationCode[0])) &&
                             !string.IsNullOrEmpty(CardholderBirthDate))
                    {
                        await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.DOBValidation[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                    }

                    else
                    {
                        await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.EmailValidation[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
                    }
                }
                else
                {
                    // Keeps the token for CHANGEPASSWORD, sets IsValidUser to true and clears the
                    // step-one inputs.
                    UserToken = _validatedUserParams[0];
                    IsValidUser = true;
                    UserName = "";
                    EBTCardNumber = "";
                    ZipCode = "";
                    CardholderBirthDate = "";
                    CardholderBirthDateFormatted = "";
                    SecLabelValue = "";
                }
            }
            else
            {
                await _dialogProvider.DisplayAlert(Configuration.TextFailure[Configuration.LangNum], Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextValidUserDetails[Configuration.LangNum], Configuration.TextOK[Configuration.LangNum]);
            }
        }
        #endregion

        #region CLASS METHODS

        /// <summary>
        /// Logs the press under the index 0 page title, then runs its checks in order and stops at
        /// the first failure: empty Password, empty ConfirmPassword, a mismatch, then strength.
        /// ChangePassword runs only when all of them pass.
        /// </summary>
        private void OnChangePasswordButtonPress()
        {

            _iAnalyticsReport.LogMethodEvent(Configuration.TextForgotPassword[0], "OnChangePasswordButtonPress");
            if (string.IsNullOrEmpty(Password))
            {
                ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextPassword[Configuration.LangNum] + ".\n" + global::Config.BaseMessages.YourPasswordMustHave[Configuration.LangNum].ToString());
                return;
            }
            if (string.IsNullOrEmpty(ConfirmPassword))
            {
                ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextValidConfirmPassword[Configuration.LangNum] + ".\n" + global::Config.BaseMessages.YourPasswordMustHave[Configuration.LangNum].ToString());
                return;
            }
            if (!Password.Equals(ConfirmPassword))
            {
                ShowValidationError(global::Config.BaseMessages.NewPasswordAndConfirmPasswordDidntMatch);
                return;
            }
            // Strength rule: at least one digit, at least one uppercase letter from A to Z, and at
            // least eight characters. For example, "Secret12" passes, "secret12" fails the
            // uppercase check and "Sec12" fails on length.
            Regex num = new Regex("[0-9]+");
            Regex upper = new Regex("[A-Z]+");
            Regex alphabet = new Regex(".{8,20}");
            
            if (!(num.IsMatch(Password) && upper.IsMatch(Password) && alphabet.IsMatch(Password)))
            {
                ShowValidationError(global::Config.BaseMessages.YourPasswordMustHave);
                return;
            }

            ChangePassword();
        }



        /// <summary>
        /// Validates the email, then copies SecLabelValue into the one identity field that matches
        /// SecLabel while emptying the other two. ValidateUser is called only if every check
        /// passes. SecLabel must already be set by refresh(), since Equals is called on it.
        /// </summary>
        private void OnForgotPasswordButtonPress()
        {
            _iAnalyticsReport.LogMethodEvent(Configuration.TextForgotPassword[0],"OnForgotPasswordButtonPress");
            if (string.IsNullOrEmpty(UserName))
            {
                ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextEmailAddress[Configuration.LangNum]);
                return;
            }
            if (!FormValidation.IsEmailAddress(UserName))
            {
                ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextValidEmailAddress[Configuration.LangNum]);
                return;
            }
            // The card branch copies the value before checking it, so an empty entry still clears
            // the other two fields before the error is shown.
            if (SecLabel.Equals(Configuration.TexteRALRIVELCardNumber[Configuration.LangNum]))
            {
                EBTCardNumber = SecLabelValue;
                CardholderBirthDate = "";
                ZipCode = "";
                if (string.IsNullOrEmpty(SecLabelValue))
                {
                    ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TexteRALRIVELCardNumber[Configuration.LangNum]);
                    return;
                }
            }
            if (SecLabel.Equals(Configuration.TextMailingAddressZipCode[Configuration.LangNum]))
            {
                EBTCardNumber = "";
                CardholderBirthDate = "";
                ZipCode = SecLabelValue;
                if (string.IsNullOrEmpty(ZipCode))
                {
                    ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextMailingAddressZipCode[Configuration.LangNum]);
                    return;
                }
            }
            if (SecLabel.Equals(Configuration.TextCardholderBirthDate[Configuration.LangNum]))
            {
                EBTCardNumber = "";
                // Here the value moves the other way: CardholderBirthDate holds the input, and
                // SecLabelValue is overwritten with it.
                SecLabelValue = CardholderBirthDate;
                ZipCode = "";

                if (string.IsNullOrEmpty(CardholderBirthDate))
                {
                    ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextBirthDate[Configuration.LangNum]);
                    return;
                }

                DateTime result;

                string[] formats = { "MM/dd/yyyy" };
                CultureInfo enUS = CultureInfo.InvariantCulture;
                
                DateTime dt;

                CultureInfo culture = CultureInfo.CurrentCulture;
                DateTimeStyles style = DateTimeStyles.None;
                // The date is first read with the current culture and rewritten as MM/dd/yyyy. In
                // a custom format "/" becomes the culture's date separator, so a culture using "-"
                // or "." yields text like "07-20-2016", which the Replace calls turn into
                // "07/20/2016".
                DateTime.TryParse(CardholderBirthDate, culture, style, out dt);
                String convertedDate = dt.ToString("MM/dd/yyyy");

                convertedDate = convertedDate.Replace('-', '/');
                convertedDate = convertedDate.Replace('.', '/');

                CardholderBirthDateFormatted = convertedDate;

                // The normalized text is parsed exactly with the invariant culture, and the parsed
                // date must not be later than DateTime.Now. Today's date passes because it parses
                // to midnight, while tomorrow's fails.
                if (!DateTime.TryParseExact(CardholderBirthDateFormatted, formats, enUS, System.Globalization.DateTimeStyles.None, out result))
                {
                    ShowValidationError(Configuration.TextPlease[Configuration.LangNum] + " " + Configuration.Textenter[Configuration.LangNum] + " " + Configuration.TextBirthDate[Configuration.LangNum] + " " + Configuration.TextinMMDDYYFormat[Configuration.LangNum]);
                    return;
                }
                else // Check Past date
                {
                    if (DateTime.Now < result)
                    {
                        ShowValidationError(global::Config.BaseMessages.BirthDateCannotBeFutureDate);
                        return;
                    }
                }
            }
            // Reached only when the email and the chosen secondary value have passed their checks.
            ValidateUser();
        }

        #endregion

        #region BIND METHODS

        /// <summary>
        /// Each read of this property creates a new Command. Executing it runs the button handler
        /// with no CanExecute restriction; the same holds for ChangePasswordCommand.
        /// </summary>
        public ICommand ForgotPasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnForgotPasswordButtonPress();
                });
            }
        }

        public ICommand ChangePasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnChangePasswordButtonPress();
                });
            }
        }

        #endregion
        #region DIALOG PROVIDERS

        /// <summary>
        /// Returns at once when no error is pending. Otherwise it shows _error's message with
        /// try-again and cancel buttons and clears _error whichever is chosen. Try-again reruns the
        /// whole step-one validation through OnForgotPasswordButtonPress.
        /// </summary>
        async void ShowError()
        {

            if (_error == null) return;

            bool retry = await _dialogProvider.DisplayAlert(_error.Message, "", Configuration.TextTryAgain[Configuration.LangNum], Configuration.TextCancel[Configuration.LangNum]);
            _error = null;

            if (retry)
            {
                OnForgotPasswordButtonPress();
            }
        }
        #endregion
    }
    #endregion
}
