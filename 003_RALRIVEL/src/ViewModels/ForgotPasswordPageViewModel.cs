/*
 * Drives a page with two modes, resetting a forgotten password and recovering a forgotten user ID,
 * chosen by IsForgotUserIDSelected. In password mode the user gives an email and answers one
 * security field that refresh picks at random. OnForgotPasswordButtonPress checks that input and
 * calls ValidateUser, which stores the returned token in UserToken. The token then feeds the
 * CHANGEPASSWORD payload that AppendPayLoad builds, so ValidateUser must succeed before
 * ChangePassword can work. In user-ID mode OnForgotUserIDButtonPress checks card number, birth
 * date and zip code, builds its own request and calls the web service directly. Every label is
 * read from per-language arrays indexed by BaseConfiguration.LangNum.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Windows.Input;
using Xamarin.Forms;
using Autofac;
using Config;
using ExtendedViews;
using Interfaces;
using ViewModels;
using SoldaRex.Models;
using SoldaRex;
using System.Globalization;
using Enums;
using DraviRia;
using Services;
using DraviRia.ViewModels;
using DraviRia.ServiceModels;
using Core;
using DalsaNor.Helper;
using DalsaNor;
using SoldaRex.Exceptions;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// View model behind IForgotPasswordPageViewModel; it inherits navigation, dialogs, web-service
    /// access and the busy flag from the DraviRia base view model.
    /// </summary>
    public class ForgotPasswordPageViewModel : DraviRia.ViewModels.BaseViewModel, IForgotPasswordPageViewModel
    {
        /// <summary>
        /// Private auto-properties that back the public notifying properties below; nothing in them
        /// raises change notifications by itself.
        /// </summary>
        private string _userName { get; set; }
        private string _ralrivelFamilyID { get; set; }
        private string _ebtCardNumber { get; set; }
        private string _cardholderBirthDate { get; set; }
        private string _userToken { get; set; }
        private string _password { get; set; }
        private string _confirmPassword { get; set; }
        private bool _isValid { get; set; }
        private bool _isPickerVisible { get; set; }
        private string _secLabel { get; set; }
        /// <summary>
        /// Grid column and span are kept as strings for binding; every branch of refresh writes the
        /// same "0" and "2" back.
        /// </summary>
        private string _secLabelColumn { get; set; } = "0";
        private string _secLabelColumnSpan { get; set; } = "2";
        private MobileUser _responseUser { get; set; }
        private string _secLabelValue { get; set; }
        private string _secLabelPlaceholder { get; set; }
        private string _loginLogoImageURL { get; set; }
        private string _textEnterPassword { get; set; }
        private string _textEnterConfirmPassword { get; set; }
        private string _textEmailAddress { get; set; }
        private string _textPassword { get; set; }
        private string _textConfirmPassword { get; set; }
        private string _textChangePassword { get; set; }
        private string _forgotPasswordButtonTitle { get; set; }
        /// <summary>
        /// False means password-reset mode and true means user-ID mode; the four button colour
        /// getters read it.
        /// </summary>
        private bool  _isForgotUserIDSelected { get; set; }
        /// <summary>
        /// Backs Items2, the message list that GetGetUserIDS fills.
        /// </summary>
        private BroadcastMessageItemList _items;

        /// <summary>
        /// Returns this instance so callers that hold only the interface can get at the bindable
        /// object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// refresh sets this true only when the birth-date security option is drawn, and false for
        /// the card and zip options.
        /// </summary>
        public bool IsPickerVisible
        {
            get
            {
                return _isPickerVisible;
            }
            set
            {
                _isPickerVisible = value;
                OnPropertyChanged(nameof(IsPickerVisible));
            }
        }
        /// <summary>
        /// Filled by refresh from the logo list for the current language.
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

                OnPropertyChanged(nameof(LoginLogoImageURL));
            }
        }
        /// <summary>
        /// Reads the email label for the current language; refresh raises its notification by name
        /// after other text changes.
        /// </summary>
        public string TextEnterEmailAddress
        {
            get
            {
                return TextEnterPassword = BaseConfiguration.TextEmail[BaseConfiguration.LangNum];
            }
        }
        /// <summary>
        /// The image URLs are read from configuration on each get and never raise notifications.
        /// </summary>
        public string ClinicImageURL
        {
            get
            {
                return BaseConfiguration.HomePageMenu4ImageURL;
            }
        }
        public string StoreImageURL
        {
            get
            {
                return BaseConfiguration.HomePageMenu5ImageURL;
            }
        }
        public string LinksImageURL
        {
            get
            {
                return BaseConfiguration.LinksImageURL;
            }
        }
        /// <summary>
        /// These getters index a per-language array on every read, so a language change shows on
        /// screen only after refresh raises their names.
        /// </summary>
        public string TextResourceLinks
        {
            get { return BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum]; }
        }
        public string TextResetPassword
        {
            get { return BaseConfiguration.TextResetPassword[BaseConfiguration.LangNum]; }
        }    
        public string TextGetUserID
        {
            get { return BaseConfiguration.TextGetUserID[BaseConfiguration.LangNum]; }
        }  
        public string TextinMMDDYYFormat
        {
            get { return BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]; }
        }
        /// <summary>
        /// Backed by _clinicsTitle, which starts as "" and gets the localized clinics text in
        /// refresh.
        /// </summary>
        public string ClinicsTitle
        {
            get
            {
                return _clinicsTitle;
            }
            set
            {
                _clinicsTitle = value;
                OnPropertyChanged(nameof(ClinicsTitle));
            }
        }
        public string StoresTitle
        {
            get
            {
                return _storesTitle;
            }
            set
            {
                _storesTitle = value;
                OnPropertyChanged(nameof(StoresTitle));
            }
        }
        /// <summary>
        /// Label text that refresh sets from the per-language password string.
        /// </summary>
        public string TextEnterPassword
        {
            get
            {
                return _textEnterPassword;
            }
            set
            {
                _textEnterPassword = value;
                OnPropertyChanged(nameof(TextEnterPassword));
            }
        }

        public string TextEnterConfirmPassword
        {
            get
            {
                return _textEnterConfirmPassword;
            }
            set
            {
                _textEnterConfirmPassword = value;
                OnPropertyChanged(nameof(TextEnterConfirmPassword));
            }
        }
        public string TextEmailAddress
        {
            get
            {
                return _textEmailAddress;
            }
            set
            {
                _textEmailAddress = value;
                OnPropertyChanged(nameof(TextEmailAddress));
            }
        }
        public string TextPassword
        {
            get
            {
                return _textPassword;
            }
            set
            {
                _textPassword = value;
                OnPropertyChanged(nameof(TextPassword));
            }
        }
        public string TextConfirmPassword
        {
            get
            {
                return _textConfirmPassword;
            }
            set
            {
                _textConfirmPassword = value;
                OnPropertyChanged(nameof(TextConfirmPassword));
            }
        }
        public string TextChangePassword
        {
            get
            {
                return _textChangePassword;
            }
            set
            {
                _textChangePassword = value;
                OnPropertyChanged(nameof(TextChangePassword));
            }
        }
        public string ForgotPasswordButtonTitle
        {
            get
            {
                return _forgotPasswordButtonTitle;
            }
            set
            {
                _forgotPasswordButtonTitle = value;
                OnPropertyChanged(nameof(ForgotPasswordButtonTitle));
            }
        }        
        /// <summary>
        /// Holds the email address typed in password mode; AppendPayLoad lowercases it before
        /// sending.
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
                OnPropertyChanged(nameof(UserName));
            }
        }
        /// <summary>
        /// Zip code entered by the user, stored in _ralrivelFamilyID; it is sent as "ZipCode" in
        /// both the validation request and the user-ID request.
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
                OnPropertyChanged(nameof(ZipCode));
            }
        }
        /// <summary>
        /// Text of the security question drawn by refresh. OnForgotPasswordButtonPress compares it
        /// with the current language's strings to tell which answer field applies, so it must be
        /// set under the same LangNum.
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
                OnPropertyChanged(nameof(SecLabel));
            }
        }
        /// <summary>
        /// The user's answer to the card or zip question; for the birth-date question
        /// OnForgotPasswordButtonPress copies CardholderBirthDate into it instead.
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
                OnPropertyChanged(nameof(SecLabelValue));
            }
        }
        
        /// <summary>
        /// refresh fills the placeholder with the same text as SecLabel.
        /// </summary>
        public string SecLabelPlaceholder
        {
            get
            {
                return _secLabelPlaceholder;
            }
            set
            {
                _secLabelPlaceholder = value;
                OnPropertyChanged(nameof(SecLabelPlaceholder));
            }
        }
        /// <summary>
        /// In user-ID mode the user types this directly; in password mode it is copied from
        /// SecLabelValue when the card question was drawn.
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
                OnPropertyChanged(nameof(EBTCardNumber));
            }
        }
        /// <summary>
        /// Both handlers accept this only in exact "MM/dd/yyyy" form and not later than now.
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
                OnPropertyChanged(nameof(CardholderBirthDate));
            }
        }
        public string SecLabelColumn
        {
            get
            {
                return _secLabelColumn;
            }
            set
            {
                _secLabelColumn = value;
                OnPropertyChanged(nameof(SecLabelColumn));
            }
        }
        public string SecLabelColumnSpan
        {
            get
            {
                return _secLabelColumnSpan;
            }
            set
            {
                _secLabelColumnSpan = value;
                OnPropertyChanged(nameof(SecLabelColumnSpan));
            }
        }
        /// <summary>
        /// New password; OnChangePasswordButtonPress checks it, and AppendPayLoad sends it encoded
        /// as NewPassword.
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
                OnPropertyChanged(nameof(Password));
            }
        }
        /// <summary>
        /// Token returned by a successful ValidateUser; it is sent with the CHANGEPASSWORD and
        /// GETUSERID requests.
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
                OnPropertyChanged(nameof(UserToken));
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
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }

        /// <summary>
        /// False while the user is still proving identity and true once ValidateUser accepts the
        /// answers; ChangePassword and refresh set it back to false.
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
                OnPropertyChanged(nameof(IsValidUser));
            }
        }
        public MobileUser CurrentUser
        {
            get
            {
                return _responseUser;
            }
            set
            {
                _responseUser = value;
                OnPropertyChanged(nameof(CurrentUser));
            }
        }
        /// <summary>
        /// The four colour properties have no setters and derive from this flag, so the setter
        /// raises their notifications too. It raises them even when the value does not change.
        /// </summary>
        public bool IsForgotUserIDSelected
        {
            get
            {
                return _isForgotUserIDSelected;
            }
            set
            {
                _isForgotUserIDSelected = value;
                OnPropertyChanged(nameof(IsForgotUserIDSelected));
                OnPropertyChanged(nameof(ForgotUserIDButtonBGColor));
                OnPropertyChanged(nameof(ForgotUserIDButtonTextColor));
                OnPropertyChanged(nameof(ForgotPasswordButtonBGColor));
                OnPropertyChanged(nameof(ForgotPasswordButtonTextColor));
            }
        }
        /// <summary>
        /// The active mode's button gets the fixed hex colour and the inactive one gets the theme's
        /// disabled background; ForgotPasswordButtonBGColor returns the opposite pair.
        /// </summary>
        public Color ForgotUserIDButtonBGColor
        {
            get
            {
                if (!IsForgotUserIDSelected)
                {
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).ButtonDisabledBackgroundColor;
                }
                else
                    return Color.FromHex("#2F6EBA");
            }
        }
        /// <summary>
        /// Text colour follows the same rule: dark text on the selected button and light text on
        /// the unselected one.
        /// </summary>
        public Color ForgotUserIDButtonTextColor
        {
            get
            {
                if (!IsForgotUserIDSelected)
                {
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).LightButtonTextColor;
                }
                else
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).DarkButtonTextColor;
            }
        }
        /// <summary>
        /// Tab captions for the two modes, localized on each read.
        /// </summary>
        public string TextForgotUserID
        {
            get
            {
                return BaseConfiguration.TextForgotUserID[BaseConfiguration.LangNum];
            }
        }
        public string TextForgotPassword
        {
            get
            {
                return BaseConfiguration.TextForgotPassword[BaseConfiguration.LangNum];
            }
        }
        /// <summary>
        /// Mirror of ForgotUserIDButtonBGColor, so exactly one button uses the fixed colour at any
        /// time.
        /// </summary>
        public Color ForgotPasswordButtonBGColor
        {
            get
            {
                if (!IsForgotUserIDSelected)
                {
                    return Color.FromHex("#2F6EBA");
                }
                else
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).ButtonDisabledBackgroundColor;
            }
        }
        /// <summary>
        /// Mirror of ForgotUserIDButtonTextColor.
        /// </summary>
        public Color ForgotPasswordButtonTextColor
        {
            get
            {
                if (!IsForgotUserIDSelected)
                {
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).DarkButtonTextColor;
                }
                else
                    return DependencyService.Get<IThemeManager>(DependencyFetchTarget.GlobalInstance).LightButtonTextColor;
            }
        }

        /// <summary>
        /// The card-number caption comes from the IConfiguration service rather than from
        /// BaseConfiguration.
        /// </summary>
        public string TexteRALRIVELCardNumber
        {
            get { return DependencyService.Get<IConfiguration>().GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]; }
        }
        /// <summary>
        /// Joins the "enter" word, a space and the card caption; with "Enter" and "Card Number" the
        /// result is "Enter Card Number".
        /// </summary>
        public string TextEntereRALRIVELCardNumber
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " "+DependencyService.Get<IConfiguration>().GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum];
            }
        }
        /// <summary>
        /// Zip caption taken from the IConfiguration service, the same source that refresh and
        /// OnForgotPasswordButtonPress use for the zip question.
        /// </summary>
        public string TextAddress
        {
            get { return DependencyService.Get<IConfiguration>().GetTextMailingAddressZipCode()[BaseConfiguration.LangNum];
            }
        }
        /// <summary>
        /// Read-only localized captions; refresh raises their names after a language change.
        /// </summary>
        public string TextCardNumber { get { return BaseConfiguration.TextCardNumber[BaseConfiguration.LangNum]; } }
        public string TextCardholderBirthDate { get { return BaseConfiguration.TextCardholderBirthDate[BaseConfiguration.LangNum]; } }
        public string TextMailingAddressZipCode { get { return BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]; } }
        public string TextForgotUserIDDisclaimer { get { return BaseConfiguration.TextForgotUserIDDisclaimer[BaseConfiguration.LangNum]; } }

        public string TextBirthDate { get { return BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum]; } }
        /// <summary>
        /// Placeholder read from Config.Configuration rather than BaseConfiguration.
        /// </summary>
        public string ForgotPasswordPlaceholder { get{ return Config.Configuration.ForgotPasswordPlaceholder[BaseConfiguration.LangNum]; } }

        /// <summary>
        /// Starts empty until refresh assigns the localized titles.
        /// </summary>
        private string _clinicsTitle { get; set; } = "";

        private string _storesTitle { get; set; } = "";

        /// <summary>
        /// Passes the injected services to the base and starts in password mode with no validated
        /// user.
        /// </summary>
        public ForgotPasswordPageViewModel(INavigator navigator,
                                IService service,
                                IDialogProvider dialogProvider,
                                Factories.IViewFactory viewFactory,
                                IThemeManager themeManager,
                                IAnalyticsReport analyticsreport,
                                IAppContext appContext)
        : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport,appContext)
        {
            IsValidUser = false;
            IsForgotUserIDSelected = false;
            // Per Xamarin's MessagingCenter, the subscriber object is the string "Refresh" and the
            // message name is "ForgotPasswordPage". Any string-sender message with that name
            // re-runs refresh, and unsubscribing must pass the same subscriber string.
            MessagingCenter.Subscribe<string, string>("Refresh", "ForgotPasswordPage", (sender, arg) =>
            {
                this.refresh();
            });
        }

        /// <summary>
        /// Builds an instance without the injected services; only the base parameterless
        /// constructor runs.
        /// </summary>
        public ForgotPasswordPageViewModel()
        {

        }
        /// <summary>
        /// Clears every input, returns to password mode, republishes all localized text and draws a
        /// new security question. The method marks itself busy while it runs.
        /// </summary>
        public override void refresh()
        {
            // FaTitle always takes the first language's entry, index 0, whatever LangNum is, and
            // it is set before base.refresh runs.
            this.FaTitle = BaseConfiguration.TextTroubleLogin[0];            
            base.refresh();
            Title = BaseConfiguration.TextTroubleLogin[BaseConfiguration.LangNum];
            LoginLogoImageURL = BaseConfiguration.LoginLogoImageURL[BaseConfiguration.LangNum];
            IsBusy = true;
            IsValidUser = false;
            // Resetting these fields drops any token or answers from an earlier attempt, so the
            // flow starts again at identity checking.
            UserName = "";
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            Password = "";
            ConfirmPassword = "";
            UserToken = "";
            IsForgotUserIDSelected = false;
            
            // These properties only have getters, so their new language values reach the view only
            // through these explicit notifications.
            OnPropertyChanged("ButtonHeight");
            OnPropertyChanged("TextResourceLinks");
            OnPropertyChanged("ForgotPasswordButtonTitle");
            OnPropertyChanged("StoresTitle");
            OnPropertyChanged("ClinicsTitle");
            OnPropertyChanged("TextForgotUserID");
            OnPropertyChanged("TextForgotPassword");
            OnPropertyChanged("IsForgotUserIDSelected");
            OnPropertyChanged("TextForgotUserIDDisclaimer");
            OnPropertyChanged("TextCardholderBirthDate");
            OnPropertyChanged("TextMailingAddressZipCode");
            OnPropertyChanged("TextCardNumber");
            OnPropertyChanged("TextAddress");
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextForgotPassword");
            OnPropertyChanged("TextForgotUserID");
            OnPropertyChanged("TextResetPassword");
            OnPropertyChanged("TextGetUserID");
            OnPropertyChanged("TextBirthDate");
            OnPropertyChanged("TextinMMDDYYFormat");
            
            
            SecLabelValue = "";
            // Random.Next(1, 4) excludes its upper bound, so securityLabelOptions is 1, 2 or 3: 1
            // gives the card question, 2 the zip question and 3 the birth-date question.
            var rnd = new Random();
            var securityLabelOptions = rnd.Next(1, 4);
            OnPropertyChanged("TextEnterEmailAddress");
            StoresTitle = BaseConfiguration.TextStores[BaseConfiguration.LangNum];
            ClinicsTitle = BaseConfiguration.TextClinics[BaseConfiguration.LangNum];
            TextEnterPassword = BaseConfiguration.TextPassword[BaseConfiguration.LangNum];
            TextEnterConfirmPassword = BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum];
            TextEmailAddress = BaseConfiguration.TextEmail[BaseConfiguration.LangNum];
            TextPassword = BaseConfiguration.TextPassword[BaseConfiguration.LangNum];
            TextConfirmPassword = BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum];
            TextChangePassword = BaseConfiguration.TextChangePassword[BaseConfiguration.LangNum];
            ForgotPasswordButtonTitle = BaseConfiguration.TextForgotPassword[BaseConfiguration.LangNum];
            // Each branch sets the label and the placeholder to the same caption; only the
            // birth-date branch shows the picker.
            if (securityLabelOptions == 1)
            {
                SecLabel = BaseConfiguration.TexteRALRIVELCardNumber[BaseConfiguration.LangNum];
                SecLabelPlaceholder = BaseConfiguration.TexteRALRIVELCardNumber[BaseConfiguration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                IsPickerVisible = false;
            }
            else if (securityLabelOptions == 2)
            {
                // The zip caption is taken from IConfiguration so that it equals the text
                // OnForgotPasswordButtonPress compares against.
                var service = DependencyService.Get<IConfiguration>();
                SecLabel = service.GetTextMailingAddressZipCode()[BaseConfiguration.LangNum];
                SecLabelPlaceholder = service.GetTextMailingAddressZipCode()[BaseConfiguration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                IsPickerVisible = false;
            }
            else
            {
                SecLabel = BaseConfiguration.TextCardholderBirthDate[BaseConfiguration.LangNum];
                SecLabelPlaceholder = BaseConfiguration.TextCardholderBirthDate[BaseConfiguration.LangNum];
                SecLabelColumn = "0";
                SecLabelColumnSpan = "2";
                IsPickerVisible = true;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Builds request parameters from the current property values for the given request type;
        /// any type other than the three handled returns an empty set.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams parameters = new RequestParams();
            if(requestType == global::Enums.WebServiceRequestType.VALIDATEUSER)
            {
                // LoginID and LoginEmail carry the same lowercased email, so "ABC" becomes "abc"
                // in both.
                parameters.Add("LoginType", UserLoginType.WCCMOBILE.Value.ToString());
                parameters.Add("LoginID", UserName.ToLower());
                parameters.Add("LoginEmail", UserName.ToLower());
                // After OnForgotPasswordButtonPress, only the field for the drawn question still
                // has a value and the other two are "".
                parameters.Add("EBTCard", EBTCardNumber);
                parameters.Add("ZipCode", ZipCode);
                parameters.Add("BirthDate", CardholderBirthDate);                
            }
            if (requestType == global::Enums.WebServiceRequestType.CHANGEPASSWORD)
            {
                // The request carries the token from ValidateUser and an empty OldPassword; the
                // new password is the Base64 text of the bytes that MD5.GetMd5Bytes returns for
                // Password.
                string encPassword = Base64Encode(MD5.GetMd5Bytes(Password));
                parameters.Add("Token", UserToken);
                parameters.Add("OldPassword", "");
                parameters.Add("NewPassword", encPassword);
            }
            // OnForgotUserIDButtonPress builds its own parameters and calls GetUserID directly, so
            // this branch is used only by GetGetUserIDS through the base request method.
            if (requestType == global::Enums.WebServiceRequestType.GETUSERID)
            {
                parameters.Add("Token", UserToken);
                parameters.Add("EBTCard", EBTCardNumber);
                parameters.Add("ZipCode", ZipCode);
                parameters.Add("BirthDate", CardholderBirthDate);
            }
            return parameters;
        }
        /// <summary>
        /// Standard Base64: every 3 bytes become 4 characters, so 16 bytes give 24 characters
        /// ending in two '=' pads.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Message list replaced wholesale by GetGetUserIDS; the setter raises the notification.
        /// </summary>
        public BroadcastMessageItemList Items2
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged(nameof(Items2));
            }
        }
        /// <summary>
        /// Empties the current list, sends GETUSERID through the base request method and rebuilds
        /// the list from the returned array. If the result is null the list stays empty.
        /// </summary>
        public async override void GetGetUserIDS()
        {
            if (Items2 != null)
            {
                if (Items2?.Items?.Count() > 0)
                {
                    Items2.Items.Clear();
                }
            }

            MobileBroadcastMessage[] messages = (MobileBroadcastMessage[])await this.ProcessWebServiceRequest(Enums.WebServiceRequestType.GETUSERID);
            if (messages != null)
            {
                // OfType drops any null entries from the array before the list is built.
                this.Items2 = new BroadcastMessageItemList(messages.OfType<MobileBroadcastMessage>().ToList());
            }

            if (Items2 != null)
                  Items2.Items?.Count();
        }

        /// <summary>
        /// ProcessUserWebServiceRequest returns null when the change fails, which leads to the
        /// failure alert. On success the page clears its state and closes.
        /// </summary>
        public async override void ChangePassword()
        {
            var user = await this.ProcessUserWebServiceRequest(Enums.WebServiceRequestType.CHANGEPASSWORD);
            if (user != null)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextPasswordHasBeenChangedSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                // Blanks the stored password and saves application properties, so the old password
                // is not kept on the device.
                BaseConfiguration.SetStoredValue("login.Password", "");
                await Application.Current.SavePropertiesAsync();
                // Clears the token and all inputs before the page is popped.
                IsValidUser = false;
                UserName = "";
                EBTCardNumber = "";
                ZipCode = "";
                CardholderBirthDate = "";
                Password = "";
                ConfirmPassword = "";
                UserToken = "";
                // PopAsync runs only after the user closes the success alert.
                await _navigation.PopAsync();
                
            }
            else
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextChangePasswordIsFailed[BaseConfiguration.LangNum]+" "+BaseConfiguration.TextPlease[BaseConfiguration.LangNum]+" "+BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

            }
        }
        
        /// <summary>
        /// The first element of the response is "0" for rejected details; any other value is taken
        /// as the token.
        /// </summary>
        public async override void ValidateUser()
        {
            string[] response = (string[])await this.ProcessWebServiceRequest(Enums.WebServiceRequestType.VALIDATEUSER);
            if (response != null)
            {
                if (response[0].Equals("0"))
                {
                    // DisplayAlert returns true for the first button, TryAgain, which re-runs the
                    // whole password-mode check with the inputs still in place.
                    if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextInvalidRALRIVELAccountInformation[BaseConfiguration.LangNum], "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]))
                    {
                        OnForgotPasswordButtonPress();
                    }
                }
                else
                {
                    // Keeping the token and setting IsValidUser moves the flow to the new-password
                    // step. The identity inputs are cleared.
                    this.UserToken = response[0];
                    IsValidUser = true;
                    UserName = "";
                    EBTCardNumber = "";
                    ZipCode = "";
                    CardholderBirthDate = "";
                    SecLabelValue = "";
                }


            }
            else
            {
                // A null response leads to the generic "enter valid details" failure alert.
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidUserDetails[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

            }
        }        

        /// <summary>
        /// Validates the new password in order: non-empty, confirmation non-empty, both equal, then
        /// the strength rules. Only a password that passes every check reaches ChangePassword.
        /// </summary>
        private void OnChangePasswordButtonPress()
        {
            this._iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextTroubleLogin[0], "OnChangePasswordButtonPress");
            if (string.IsNullOrEmpty(Password))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPassword[BaseConfiguration.LangNum] + ".\n" + BaseConfiguration.TextYourPasswordMustHave[BaseConfiguration.LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(ConfirmPassword))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidConfirmPassword[BaseConfiguration.LangNum] + ".\n" + BaseConfiguration.TextYourPasswordMustHave[BaseConfiguration.LangNum]);
                return;
            }
            // string.Equals here is ordinal and case-sensitive, so "Abc" and "abc" do not match.
            if (!Password.Equals(ConfirmPassword))
            {
                ShowValidationError(BaseMessages.NewPasswordAndConfirmPasswordDidntMatch);
                return;
            }

            //Password must have at least 1 upper case, 1 numeric and ranging from 8 to 20 charaters long.
            System.Text.RegularExpressions.Regex hasNumber = new System.Text.RegularExpressions.Regex(@"[0-9]+");
            System.Text.RegularExpressions.Regex hasUpperChar = new System.Text.RegularExpressions.Regex(@"[A-Z]+");
            // The pattern becomes "^.{8,20}$". "Abcdefg1" (8 characters, with an uppercase letter
            // and a digit) passes; "abcdefg1" fails for lack of an uppercase letter, and a
            // 21-character password fails the length rule.
            System.Text.RegularExpressions.Regex minMaxChars = new System.Text.RegularExpressions.Regex(@"^.{" + 8 + "," + 20 + "}$");

            if (!hasNumber.IsMatch(Password) || !hasUpperChar.IsMatch(Password) || !minMaxChars.IsMatch(Password))
            {
                ShowValidationError(BaseMessages.YourPasswordMustHave);
                return;
            }
            ChangePassword();
        }

        /// <summary>
        /// Checks the email first, then fills the request fields for whichever question SecLabel
        /// holds, and finally calls ValidateUser.
        /// </summary>
        private void OnForgotPasswordButtonPress()
        {
            var configService = DependencyService.Get<IConfiguration>();

            if (string.IsNullOrEmpty(UserName))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]);
                return;
            }
            // Email format is judged by FormValidation.IsEmailAddress after the empty check.
            if (!FormValidation.IsEmailAddress(UserName))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidEmailAddress[BaseConfiguration.LangNum]);
                return;
            }
            
            // The three tests are separate ifs, not else-if, and each compares with the current
            // language's caption. The fields are assigned before the empty check, so they are
            // already changed when validation fails.
            if (SecLabel.Equals(BaseConfiguration.TexteRALRIVELCardNumber[BaseConfiguration.LangNum]))
            {
                EBTCardNumber = SecLabelValue;
                CardholderBirthDate = "";
                ZipCode = "";
                if (string.IsNullOrEmpty(SecLabelValue))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TexteRALRIVELCardNumber[BaseConfiguration.LangNum]);
                    return;
                }
            }

            if (SecLabel.Equals(configService.GetTextMailingAddressZipCode()[BaseConfiguration.LangNum]))
            {
                EBTCardNumber = "";
                CardholderBirthDate = "";
                ZipCode = SecLabelValue;
                if (string.IsNullOrEmpty(ZipCode))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + configService.GetTextMailingAddressZipCode()[BaseConfiguration.LangNum]);
                    return;
                }
            }
            // This branch copies in the other direction, from CardholderBirthDate into
            // SecLabelValue, because the answer comes through the birth-date field.
            if (SecLabel.Equals(BaseConfiguration.TextCardholderBirthDate[BaseConfiguration.LangNum]))
            {
                EBTCardNumber = "";
                SecLabelValue = CardholderBirthDate;
                ZipCode = "";
                
                try
                {
                    if (string.IsNullOrEmpty(CardholderBirthDate))
                    {
                        ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum]);
                        return;
                    }
                    var format = "MM/dd/yyyy";
                    DateTime dt;
                    // Exact parsing with "MM/dd/yyyy" in en-US needs two-digit month and day:
                    // "03/07/1990" parses, while "3/7/1990" and "1990-03-07" do not.
                    if (!DateTime.TryParseExact(CardholderBirthDate, format, new CultureInfo("en-US"), DateTimeStyles.None, out dt))
                    {
                        ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum]+" "+BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                        return;
                    }
                    DateTime curDate = DateTime.Now;
                    // The parsed date has a midnight time, so today's date passes and only a later
                    // day is refused.
                    if (curDate < dt)
                    {
                        ShowValidationError(BaseMessages.BirthDateCannotBeFutureDate);
                        return;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            ValidateUser();
        }

        /// <summary>
        /// User-ID recovery checks card number, then birth date, then zip code, each with its own
        /// message. It then sends a GetUserID request with device details and handles the result.
        /// </summary>
        private async void OnForgotUserIDButtonPress()
        {

            this._iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextTroubleLogin[0], "OnForgotUserIDButtonPress");

            var configService = DependencyService.Get<IConfiguration>();

            if (string.IsNullOrEmpty(EBTCardNumber))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + configService.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
                return;
            }

            if (string.IsNullOrEmpty(CardholderBirthDate))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum]);
                return;
            }
            else
            {
                var format = "MM/dd/yyyy";
                DateTime dt;
                // The same exact-format and future-date rules as in password mode apply here.
                if (!DateTime.TryParseExact(CardholderBirthDate, format, new CultureInfo("en-US"), DateTimeStyles.None, out dt))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                    return;
                }
                DateTime curDate = DateTime.Now;
                if (curDate < dt)
                {
                    ShowValidationError(BaseMessages.BirthDateCannotBeFutureDate);
                    return;
                }
            }
            if (string.IsNullOrEmpty(ZipCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]);
                return;
            }
            // IsBusy stays true until the finally block, including while success or failure alerts
            // are shown.
            this.IsBusy = true;
            RequestParams parameters = new RequestParams();
            if (!string.IsNullOrEmpty(EBTCardNumber))
            {
                // Strips double spaces, dashes and single spaces and writes the result back.
                // "1234-5678 90" becomes "12345678 90" and then "1234567890".
                EBTCardNumber = EBTCardNumber.Replace("  ", "").Replace("-", "").Replace(" ", "");
            }
            parameters.Add("EBTCard", this.EBTCardNumber);
            parameters.Add("ZipCode", this.ZipCode);
            parameters.Add("BirthDate", this.CardholderBirthDate);
            // Joins version and build number with a dot; version "2.3" and build 45 give "2.3.45".
            parameters.Add("Version", string.Format("{0}.{1}", configService.AppVersion.ToString(), configService.CurrentAppBuildNumber.ToString()));
            // Any platform other than iOS reports the Android device type.
            parameters.Add("DeviceType", (Device.RuntimePlatform == Device.iOS) ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
            // A null old push token is sent as an empty string.
            parameters.Add("OldPushToken", configService.OldPushToken == null ? "" : configService.OldPushToken.ToString());
            parameters.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
            // The model is sent as "Manufacturer-Model".
            parameters.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
            parameters.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            try
            {
                // The call goes straight to the web service with the endpoint name "GetUserID" and
                // bypasses AppendPayLoad.
                string[] response = await _webservice.GetUserID(parameters, "GetUserID", false, false);
                
                if (response != null)
                {
                    // "0" means the details were not found; TryAgain re-runs the whole handler
                    // with the inputs unchanged.
                    if (response[0].Equals("0"))
                    {
                        if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextInvalidRALRIVELAccountInformation[BaseConfiguration.LangNum], "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]))
                        {
                            OnForgotUserIDButtonPress();
                        }
                    }
                    else
                    {
                        // On success response[0] is the user ID. The inputs are cleared, and the
                        // ID is put into the {0} slot of the localized success template.
                        EBTCardNumber = string.Empty;
                        CardholderBirthDate = string.Empty;
                        ZipCode = string.Empty;
                        var alertMessage = string.Format(Config.Configuration.TextForgotUserIDSuccess[BaseConfiguration.LangNum], response[0]);
                        // The first button, TextLogin, returns true: the ID is saved as the login
                        // user name, the stored password is blanked and the page closes. OK leaves
                        // the page open.
                        if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], alertMessage, BaseConfiguration.TextLogin[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]))
                        {
                            Application.Current.Properties["login.UserName"] = response[0];
                            BaseConfiguration.SetStoredValue("login.Password", "");
                            
                            await Application.Current.SavePropertiesAsync();
                            await _navigation.PopAsync();                            
                        }
                    }
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidUserDetails[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

                }
            
            }
            catch (TELMEVONotAvailableException er)
            {
                // Each catch does the same work: it keeps the exception in _error and passes its
                // message to ShowError(string).
                _error = er;

                ShowError(_error.Message);
            }
            catch (FormatException er)
            {
                _error = er;

                ShowError(_error.Message);
            }
            catch (TELMEVOInvalidResponseException er)
            {
                _error = er;

                ShowError(_error.Message);
            }
            catch (Exception er)
            {
                _error = er;

                ShowError(_error.Message);
            }
            finally
            {
                // The finally block clears the busy flag whether the call succeeded or threw.
                this.IsBusy = false;
            }
            this.IsBusy = false;
        }

        /// <summary>
        /// Every get returns a new Command. The guard skips the assignment when the mode is already
        /// selected, because the setter raises notifications even for an unchanged value.
        /// </summary>
        public ICommand ForgotUserIDSelectedCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!IsForgotUserIDSelected)
                        IsForgotUserIDSelected = true;
                });
            }
        }

        /// <summary>
        /// Returns to password mode only when user-ID mode is currently selected.
        /// </summary>
        public ICommand ForgotPasswordSelectedCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (IsForgotUserIDSelected)
                        IsForgotUserIDSelected = false;
                });
            }
        }
        /// <summary>
        /// Each action command runs one private handler, which does its own validation and shows
        /// its own messages.
        /// </summary>
        public ICommand ForgotPasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.OnForgotPasswordButtonPress();
                    
                });
            }
        }

        public ICommand ForgotUserIDCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.OnForgotUserIDButtonPress();
                });
            }
        }

        public ICommand ChangePasswordCommand
        {
            get
            {
                return new Command(() =>
                {
                    this.OnChangePasswordButtonPress();
                });
            }
        }

        /// <summary>
        /// Blocks navigation with a force-update alert when the app version is below the supported
        /// minimum. On Android it also stops when location permission is not granted.
        /// </summary>
        public ICommand ClinicsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!DraviRia.Extensions.ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(BaseConfiguration.TextNotSupportedAppVersionMessage[BaseConfiguration.LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        if (!await DependencyService.Get<IAppHelper>(DependencyFetchTarget.GlobalInstance).CheckPermission(PermissionType.LOCATION))
                        { return; }
                        
                    }

                    WCCPush(NavigationType.CLINICSNAVIGATION);
                });
            }
        }

        /// <summary>
        /// Applies the same version and Android location-permission gates before opening the stores
        /// screen.
        /// </summary>
        public ICommand StoresCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!DraviRia.Extensions.ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(BaseConfiguration.TextNotSupportedAppVersionMessage[BaseConfiguration.LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        if (!await DependencyService.Get<IAppHelper>(DependencyFetchTarget.GlobalInstance).CheckPermission(PermissionType.LOCATION))
                        { return; }
                    }
                    WCCPush(NavigationType.STORESNAVIGATION);
                });
            }
        }
        /// <summary>
        /// Checks only the minimum version; no location permission is needed for the resources
        /// screen.
        /// </summary>
        public ICommand ResourcesLinksCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!DraviRia.Extensions.ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(BaseConfiguration.TextNotSupportedAppVersionMessage[BaseConfiguration.LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    WCCPush(NavigationType.WICRESOURCESNAVIGATION);
                });
            }
        }


        /// <summary>
        /// The clinics, stores and resource links of this page open their screens as the login
        /// page's do.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            // Navigation types are compared by their Value field. An unmatched type only switches
            // the busy flag on and then off.
            IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<ClinicsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<StoresPageViewModel>();
            }
            else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                // The resources page depends on configuration: grouped or flat.
                if (DependencyService.Get<IConfiguration>().EnableGroupResources)
                {
                    await _navigation.PushAsync<RALRIVELGroupResourcesPageViewModel>();
                }
                else
                {
                    await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Does nothing when no error is stored. Otherwise it shows the stored message with
        /// TryAgain and Cancel and clears _error before acting. TryAgain re-runs the handler for
        /// the current mode.
        /// </summary>
        private async void ShowError()
        {

            if (_error == null)
                return;
            var result = await _dialogProvider.DisplayAlert(_error.Message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            _error = null;
            if (result)
            {
                if (this.IsForgotUserIDSelected)
                    OnForgotUserIDButtonPress();
                else
                    this.OnForgotPasswordButtonPress();
            }
        }
    }
}
