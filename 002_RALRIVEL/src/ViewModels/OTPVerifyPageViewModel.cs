/*
 * Drives the confirmation-code page: it checks the typed code, sends it to the server, and on
 * success builds the signed-in user, stores login preferences and picks the session's EBT card. A
 * 180-second countdown gates the resend button. StartTimer runs a one-second tick on the main
 * thread that stops once ShowTimer turns false or a newer countdown starts, and it shares the
 * "appBackGroundTime" and "checkTimer" application properties with the message handlers so that
 * time spent away can be taken off the countdown. Page text comes from BaseConfiguration arrays
 * indexed by LangNum. AppendPayLoad supplies the parameters for each request type that the methods
 * pass to ProcessWebServiceRequest.
 */
using System;
using System.Windows.Input;
using Config;
using ViewModels;
using Xamarin.Forms;
using Interfaces;
using System.Linq;
using System.Collections.Generic;
using DraviRia.Extensions;
using Factories;
using SoldaRex.Models;
using SoldaRex.Services;
using Services;
using Enums;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// View model behind the confirmation-code page; it keeps the code, the countdown state and the
    /// user built after a successful check, and it also writes to CurrentUserSingleton and
    /// application properties that other pages read.
    /// </summary>
    public class OTPVerifyPageViewModel : BaseViewModel, IBaseOTPVerifyPageViewModel
    {
        private string _userName, _userID, _otpCode;

        private readonly IService _registerService;

        /// <summary>
        /// Backing field for CurrentUser, filled only by VerifyOTP after the server accepts the
        /// code.
        /// </summary>
        private Core.MobileUser _responseUser;

        #region Fields

        private UserLoginType _currentUserLogin;

        private string _textConfirm;
        private string _textEmailConfirmationCodeVerification;
        private string _textConfirmationCode;
        private string _textEnterConfirmationCode;
        private string _btnTextResend;
        private string _lblTextResend;
        private bool _resendOtpEnable;

        #endregion

        #region Public Properties
        private string _password;
        private bool _isOTPVerified, _isVerify, _isResendOTPTextShow;

        private bool _showTimer;
        /// <summary>
        /// Seconds left before resend is allowed; StartTimer sets it to 180, each tick lowers it by
        /// one, and time spent away is subtracted from it as well, so it can fall below zero.
        /// </summary>
        private int counter;
        /// <summary>
        /// Raised by every StartTimer call; a running tick compares it with the value it captured
        /// and stops when they differ, so only the newest countdown keeps updating the labels.
        /// </summary>
        private int _timerGeneration;
        /// <summary>
        /// Returns this instance itself, so callers of the interface get the view model object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        public string TextConfirm
        {
            get { return _textConfirm; }
            set
            {
                _textConfirm = value;
                OnPropertyChanged("TextConfirm");
            }
        }
        public string TextEmailConfirmationCodeVerification
        {
            get { return _textEmailConfirmationCodeVerification; }
            set
            {
                _textEmailConfirmationCodeVerification = value;
                OnPropertyChanged("TextEmailConfirmationCodeVerification");
            }
        }
        public string TextConfirmationCode
        {
            get { return _textConfirmationCode; }
            set
            {
                _textConfirmationCode = value;
                OnPropertyChanged("TextConfirmationCode");
            }
        }
        public string TextEnterConfirmationCode
        {
            get { return _textEnterConfirmationCode; }
            set
            {
                _textEnterConfirmationCode = value;
                OnPropertyChanged("TextEnterConfirmationCode");
            }
        }

        public string BtnTextVerify
        {
            // Read fresh on each get from the current LangNum, with no change notification, so a
            // binding only sees a new language when it reads the property again.
            get { return BaseConfiguration.TextVerify[BaseConfiguration.LangNum]; }
        }

        public string BtnTextResend
        {
            get { return _btnTextResend; }
            set
            {
                _btnTextResend = value;
                OnPropertyChanged("BtnTextResend");
            }
        }

        public string LblTextResend
        {
            get { return _lblTextResend; }
            set
            {
                _lblTextResend = value;
                OnPropertyChanged("LblTextResend");
            }
        }
        public bool ResendOtpEnable
        {
            get { return _resendOtpEnable; }
            set
            {
                _resendOtpEnable = value;
                OnPropertyChanged("ResendOtpEnable");
            }
        }

        /// <summary>
        /// UserName
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// UserID
        /// </summary>
        public string UserID
        {
            get { return _userID; }
            set
            {
                _userID = value;
                OnPropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Current User
        /// </summary>
        public Core.MobileUser CurrentUser
        {
            get { return _responseUser; }
            set
            {
                _responseUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        /// <summary>
        /// Current User Login Type
        /// </summary>
        public UserLoginType CurrentUserLogin
        {
            get { return _currentUserLogin; }
            set
            {
                _currentUserLogin = value;
                OnPropertyChanged("CurrentUserLogin");
            }
        }

        /// <summary>
        /// OTP Code
        /// </summary>
        public string OtpCode
        {
            get { return _otpCode; }
            set
            {
                _otpCode = value;
                OnPropertyChanged("OtpCode");
            }
        }

        /// <summary>
        /// IsOTPVerified
        /// </summary>
        public bool IsOTPVerified
        {
            get { return _isOTPVerified; }
            set
            {
                _isOTPVerified = value;
                OnPropertyChanged("IsOTPVerified");
            }
        }

        /// <summary>
        /// IsVerify
        /// </summary>
        public bool IsVerify
        {
            get { return _isVerify; }
            set
            {
                _isVerify = value;
                OnPropertyChanged("IsVerify");
            }
        }

        public bool IsResendOTPTextShow
        {
            get { return _isResendOTPTextShow; }
            set
            {
                _isResendOTPTextShow = value;
                OnPropertyChanged("IsResendOTPTextShow");
            }
        }

        /// <summary>
        /// Resend Request
        /// </summary>
        public ICommand ResendCommand
        {
            get
            {
                // Each read of the property builds a new Command; ResendOTPCode is async void, so
                // the command returns at once while the request continues in the background.
                return new Command(async () =>
                {
                    ResendOTPCode();
                });
            }
        }

        /// <summary>
        /// Verify Request
        /// </summary>
        public ICommand VerifyCommand
        {
            get
            {
                // Runs OnVerifyOTPCode, whose checks happen first; the server call in VerifyOTP
                // then goes on without being awaited here.
                return new Command(async () =>
                {
                    OnVerifyOTPCode();
                });
            }
        }

        public bool ShowTimer
        {
            get { return _showTimer; }
            set
            {
                _showTimer = value;
                OnPropertyChanged("ShowTimer");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// All services are handed to the base view model; this constructor only sets the starting
        /// texts, keeps the countdown hidden with resend disabled, and registers three
        /// MessagingCenter handlers.
        /// </summary>
        public OTPVerifyPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Page title
            Title = BaseConfiguration.TextVerifyConfirmationCode[BaseConfiguration.LangNum];

            // OTP PopUp label
            TextConfirm = BaseConfiguration.TextConfirm[BaseConfiguration.LangNum];
            TextEmailConfirmationCodeVerification = BaseConfiguration.TextEmailConfirmationCodeVerification[BaseConfiguration.LangNum];
            TextConfirmationCode = BaseConfiguration.TextConfirmationCode[BaseConfiguration.LangNum];
            TextEnterConfirmationCode = BaseConfiguration.TextEnterConfirmationCode[BaseConfiguration.LangNum];

            // Resend stays disabled until a countdown started by refresh or ResendOTPCode reaches
            // zero.
            ResendOtpEnable = false;
            ShowTimer = false;
            // A "Refresh" message with sender type string and the "OTPVerifyPage" name reloads the
            // texts and may start the countdown.
            MessagingCenter.Subscribe<string, string>("Refresh", "OTPVerifyPage", (sender, arg) =>
            {
                refresh();
            });

            // A "Cleanup" message resets the page's code and countdown state unless registration
            // was already verified.
            MessagingCenter.Subscribe<string, string>("Cleanup", "OTPVerifyPageCleanup", (sender, arg) =>
            {
                cleanup();
            });

            // Stores the sent flag as "checkTimer" and saves the properties; the next countdown
            // tick sees true, clears it, and subtracts the seconds since "appBackGroundTime" from
            // the counter.
            MessagingCenter.Subscribe<string, bool>("SaveToApplicationSettings", "SaveToApplicationSettings", (sender, arg) =>
            {
                Application.Current.Properties["checkTimer"] = arg;
                Application.Current.SavePropertiesAsync();
            });
        }
        #endregion

        /// <summary>
        /// Called through the "Refresh" message; reloads the localized texts, raises
        /// OnUIChange(true), and starts a new countdown only while neither the registration flag
        /// nor IsOTPVerified marks the code as accepted.
        /// </summary>
        public override void refresh()
        {
            if (!CurrentUserSingleton.IsRegisterOTPVerified && !IsOTPVerified)
            {
                StartTimer();
                // ShowTimer is set back to true at the end of this method, before the first tick
                // fires a second later; if it were still false at that tick, the timer would stop
                // at once.
                ShowTimer = false;
            }
            // Page title
            Title = BaseConfiguration.TextVerifyConfirmationCode[BaseConfiguration.LangNum];
            // OTP PopUp label
            TextConfirm = BaseConfiguration.TextConfirm[BaseConfiguration.LangNum];
            TextEmailConfirmationCodeVerification = BaseConfiguration.TextEmailConfirmationCodeVerification[BaseConfiguration.LangNum];
            TextConfirmationCode = BaseConfiguration.TextConfirmationCode[BaseConfiguration.LangNum];
            TextEnterConfirmationCode = BaseConfiguration.TextEnterConfirmationCode[BaseConfiguration.LangNum];
            // OnUIChange is a static event that starts with an empty handler, so raising it
            // without subscribers does nothing.
            OnUIChange(true);
            ShowTimer = true;
        }

        /// <summary>
        /// Applies the same away-time arithmetic as the tick: with counter 150 and a stored time 40
        /// seconds ago, counter becomes 110; without the property the counter stays unchanged.
        /// </summary>
        void BackGroundTimeCount()
        {
            DateTime current = DateTime.Now;
            DateTime backGround = DateTime.Now;
            if (Application.Current.Properties.ContainsKey("appBackGroundTime"))
            {
                // If the stored text does not parse, TryParse sets backGround to DateTime.MinValue
                // rather than keeping the current time.
                DateTime.TryParse(Application.Current.Properties["appBackGroundTime"].ToString(), out backGround);
                var timeElapsed = current.Subtract(backGround);
                this.counter = this.counter - (int)timeElapsed.TotalSeconds;
            }
        }


        #region Public Methods and Operators

        /// <summary>
        /// Builds the request parameters for VALIDATEOTP, RESENDOTP and ALLACCOUNT; any other
        /// request type gets an empty parameter set.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            IConfiguration config = DependencyService.Get<IConfiguration>();

            RequestParams Param = new RequestParams();
            if (requestType == WebServiceRequestType.VALIDATEOTP)
            {
                // The email is sent lower-cased, so the server receives the same login whatever
                // case was typed at registration.
                Param.Add("LoginEmail", CurrentUserSingleton.email.ToLower());
                Param.Add("OtpCode", this.OtpCode);
                // Missing push tokens are sent as empty strings instead of null values.
                Param.Add("PushToken", config.PushToken == null ? "" : config.PushToken.ToString());
                Param.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                Param.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                Param.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                // Model is sent as "Manufacturer-Model", and Version below as
                // "AppVersion.BuildNumber", from the device and configuration at the time of the
                // call.
                Param.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                Param.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));


            }
            else if (requestType == WebServiceRequestType.RESENDOTP)
            {
                // The resend request names the login type WCCMOBILE, while the validate request
                // above sends the code instead.
                Param.Add("LoginType", UserLoginType.WCCMOBILE.ToString());
                Param.Add("LoginEmail", CurrentUserSingleton.email.ToLower());
                Param.Add("PushToken", config.PushToken == null ? "" : config.PushToken.ToString());
                Param.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                Param.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                Param.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                Param.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                Param.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));

            }
            else if (requestType == WebServiceRequestType.ALLACCOUNT)
            {
                // Uses the token of the user stored by VerifyOTP; if no current user is set, the
                // null-conditional sends null.
                Param.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                Param.Add("PushToken", config.PushToken == null ? "" : config.PushToken.ToString());
                Param.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                Param.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                Param.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                Param.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                Param.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));

            }
            return Param;

        }
        #endregion

        #region Method
        /// <summary>
        /// Checks the typed code before any server call: empty or null shows an "enter confirmation
        /// code" message, and fewer than four characters, such as "123", asks for a valid code;
        /// "1234" passes on to VerifyOTP.
        /// </summary>
        private void OnVerifyOTPCode()
        {
            // The analytics event name always takes entry 0 of the text array rather than LangNum,
            // so it does not change with the chosen language.
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextEmailConfirmationCodeVerification[0], "OnVerifyOTPCode");
            if (String.IsNullOrEmpty(OtpCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextConfirmationCode[BaseConfiguration.LangNum]);
                return;
            }
            else if (OtpCode.Length < 4)
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextValidConfirmationCode[BaseConfiguration.LangNum]);
                return;
            }
            VerifyOTP();
        }

        /// <summary>
        /// Hides the countdown, which makes any running tick stop at its next call, disables
        /// resend, asks the server for a new code, and restarts the countdown after the user
        /// dismisses the alert.
        /// </summary>
        private async void ResendOTPCode()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextEmailConfirmationCodeVerification[0], "ResendOTPCode");

            ShowTimer = false;
            ResendOtpEnable = false;
            DependencyService.Get<IConfiguration>();
            IsBusy = true;
            var result = (string[])await ProcessWebServiceRequest(WebServiceRequestType.RESENDOTP);
            // A null result means the request gave no data; resend is enabled again so the user
            // can retry, and the countdown is not restarted.
            if (result == null) { ResendOtpEnable = true; return; }

            await _dialogProvider.DisplayAlert(BaseConfiguration.TextCodeResent[BaseConfiguration.LangNum], (BaseConfiguration.TextEmailConfirmationCodeVerification[BaseConfiguration.LangNum]), BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

            // ShowTimer must be true before StartTimer, or the new countdown's first tick would
            // see false and stop.
            ShowTimer = true;
            StartTimer();
            IsBusy = false;

        }

        /// <summary>
        /// Starts a 180-second countdown: it stamps the start time as "appBackGroundTime", clears
        /// "checkTimer", and schedules a one-second tick on the main thread that updates the resend
        /// label and button.
        /// </summary>
        void StartTimer()
        {
            counter = 180;
            // The tick closure keeps this generation; a later StartTimer call raises
            // _timerGeneration, and the older tick then returns false and ends.
            int generation = ++_timerGeneration;
            ResendOtpEnable = false;
            DateTime dt = DateTime.Now;
            Application.Current.Properties["appBackGroundTime"] = dt;
            Application.Current.Properties["checkTimer"] = false;
            Application.Current.SavePropertiesAsync();
            Device.BeginInvokeOnMainThread(() =>
            {

                // Returning true from the callback keeps Device.StartTimer repeating; returning
                // false ends it for good.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (ShowTimer && generation == _timerGeneration)
                    {

                        // At zero or below, the countdown ends: resend is enabled, the button
                        // shows the resend text, and the timer stops.
                        if (counter <= 0)
                        {
                            ResendOtpEnable = true;
                            LblTextResend = "";
                            IsResendOTPTextShow = true;
                            BtnTextResend = BaseConfiguration.TextResend[BaseConfiguration.LangNum];
                            Application.Current.Properties["checkTimer"] = false;
                            Application.Current.SavePropertiesAsync();
                            Console.WriteLine(" Invalidate timer Counter " + counter);
                            return false;
                        }
                        else
                        {
                            LblTextResend = BaseConfiguration.TextResend[BaseConfiguration.LangNum];
                            // Formats the seconds left as minutes and seconds with two digits
                            // each; for counter 125 the button reads "02 min : 05 sec".
                            BtnTextResend = ((counter) / 60).ToString().PadLeft(2, '0') + " min : " + ((counter) % 60).ToString().PadLeft(2, '0') + " sec";
                            IsResendOTPTextShow = false;
                            counter--;
                            Console.WriteLine(" Counter " + counter);
                            // The cast to bool expects "checkTimer" to hold a bool, as written by
                            // StartTimer and the SaveToApplicationSettings handler.
                            if (Application.Current.Properties.ContainsKey("checkTimer") && (bool)Application.Current.Properties["checkTimer"])
                            {
                                Application.Current.Properties["checkTimer"] = false;
                                Application.Current.SavePropertiesAsync();
                                DateTime current = DateTime.Now;
                                DateTime backGround = DateTime.Now;
                                DateTime.TryParse(Application.Current.Properties["appBackGroundTime"].ToString(), out backGround);
                                var timeElapsed = current.Subtract(backGround);
                                // Whole seconds since the stored time are taken off after the
                                // normal one-second step; with counter 100 and 30 seconds elapsed
                                // it becomes 70, and a negative result ends the countdown on the
                                // next tick.
                                this.counter = this.counter - (int)timeElapsed.TotalSeconds;
                                Console.WriteLine(" In Check Timer Counter " + counter);

                            }
                            return true;
                        }
                    }

                    return false;
                });

            });
        }


        /// <summary>
        /// Sends the code to the server; a non-null reply is taken as success, and its first user
        /// supplies the name, card number, token and account type of the new current user.
        /// </summary>
        public override async void VerifyOTP()
        {
            IConfiguration config = DependencyService.Get<IConfiguration>();
            IsBusy = true;

            var result = (Core.MobileUser[])await ProcessWebServiceRequest(WebServiceRequestType.VALIDATEOTP);

            if (result != null)
            {
                IsOTPVerified = true;
                CurrentUser = new Core.MobileUser();
                // Email and password come from CurrentUserSingleton rather than the reply, and the
                // email also serves as UserID.
                CurrentUser.Email = CurrentUserSingleton.email;
                CurrentUser.Password = CurrentUserSingleton.password;
                CurrentUser.UserID = CurrentUserSingleton.email;
                CurrentUser.FirstName = result[0].FirstName;
                CurrentUser.LastName = result[0].LastName;
                CurrentUser.EBTCardNumber = result[0].EBTCardNumber;
                CurrentUser.UserToken = result[0].UserToken;
                // The account type of the reply decides enrollee or participant, as at sign-in.
                CurrentUser.UserLoginType = result[0].RALRIVELAccountType == (int)RALRIVEL_UserAccountType.ENROLLEE ? UserLoginType.ENROLLEE : UserLoginType.WCCMOBILE;
                // Storing the user here makes its token available to the ALLACCOUNT request built
                // by AppendPayLoad.
                CurrentUserSingleton.Instance.CurrentUser = CurrentUser;
                CurrentUserSingleton.IsRegisterOTPVerified = true;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextConfirmationCodeRegistrationSuccessful[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

                // Counts logins as text: null becomes "1", and "4" becomes "5"; text that does not
                // parse gives 0 and so becomes "1".
                if (config.ApplicationLoginCount == null)
                {
                    config.ApplicationLoginCount = "1";
                }
                else
                {
                    int appCount;
                    Int32.TryParse(config.ApplicationLoginCount, out appCount);
                    appCount++;
                    config.ApplicationLoginCount = string.Format("{0}", appCount);
                }
                // Keeping the current push token as the old one means the next request sends it as
                // OldPushToken.
                config.OldPushToken = config.PushToken;
                if (BaseConfiguration.RememberLoginUserName)
                {
                    Application.Current.Properties["login.UserName"] = CurrentUser.Email;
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
                    // The password goes through SetStoredValue rather than application properties,
                    // and is cleared with null when remembering is off.
                    BaseConfiguration.SetStoredValue("login.Password", CurrentUser.Password);
                }
                else
                {
                    if (BaseConfiguration.GetStoredValue("login.Password") != null)
                    {
                        BaseConfiguration.SetStoredValue("login.Password", null);
                    }
                }

                // The save is not awaited, so the properties are written while the code below
                // continues.
                Application.Current.SavePropertiesAsync();


                // Resetting details on Login
                CurrentUserSingleton.sessionActiveEBTCard = CurrentUserSingleton.ebtCard;
                CurrentUserSingleton.sessionActiveEBTCardNickName = CurrentUserSingleton.nickName;

                _iAppContext.IsAlertShown = false;

                // Enrollee users need no card selection: the session card is cleared, the user is
                // marked logged in, and the code, resend and countdown state are reset for the
                // next registration.
                if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;

                    CurrentUserSingleton.IsRegisterOTPVerified = false;
                    OtpCode = "";
                    ResendOtpEnable = false;
                    ShowTimer = false;
                }
                else
                {
                    // GetListOfEBTCards is async void and not awaited, so IsBusy is set to false
                    // below before the card list comes back.
                    GetListOfEBTCards();
                }
            }
            IsBusy = false;
        }
        /// <summary>
        /// Loads the user's cards and picks the session card: a verified default card is used
        /// directly, otherwise any verified card leads to the card selection page, and with no
        /// cards or only unverified ones the account is marked restricted after an alert.
        /// </summary>
        public async void GetListOfEBTCards()
        {
            var response = (Core.MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.ALLACCOUNT);
            if (response != null)
            {
                CurrentUserSingleton.ebtCards = response.ToList();
                int listCount = 0;

                foreach (var item in CurrentUserSingleton.ebtCards)
                {
                    // Each card's Tag is the number of unverified cards before it; for Verify
                    // values "0", "1", "0", "1" the tags are 0, 1, 1, 2.
                    item.Tag = listCount;
                    if (item.Verify == "0")
                    {
                        Console.WriteLine("Finding the list of not verified EBT cards ");
                        listCount++;
                    }
                }
                var defaultCardVarified = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("1")).ToList();
                var defaultCardNotVarified = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("0")).ToList();
                var notDefaultCardVarified = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("0") && item.Verify.Equals("1")).ToList();
                var allCardVarified = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("1")).ToList();
                var allCardNotVarified = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("0")).ToList();


                // An empty list is checked first, so the verified-card branches below always have
                // at least one card.
                if (CurrentUserSingleton.ebtCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], "There are no cards available. Please add a card to start using app", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    _iAppContext.IsLoggedIn = true;
                }
                else if (defaultCardVarified.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = defaultCardVarified[0].EBTCard;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = defaultCardVarified[0].NickName;

                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;
                }
                else if (defaultCardVarified.Count == 0 && allCardVarified.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false;
                    // In this branch IsLoggedIn is not set here; the user moves to the card
                    // selection page with no session card chosen yet.
                    await _navigation.PushAsync<EBTCardSelectPageViewModel>();

                }
                else
                {
                    // Reached when cards exist but none has Verify "1".
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], "Family information has been changed. Please update information.", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    _iAppContext.IsLoggedIn = true;
                }
            }
            else
            {
                // A null reply is treated like an empty card list, but the stored list is replaced
                // with an empty one, so later readers get an empty list rather than null.
                CurrentUserSingleton.ebtCards = new List<Core.MobileAllAccounts>();
                CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                CurrentUserSingleton.isAccountRestricted = true;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], "There are no cards available. Please add a card to start using app", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                _iAppContext.IsLoggedIn = true;
            }
        }

        /// <summary>
        /// Runs on the "Cleanup" message; it clears the typed code, disables resend and hides the
        /// countdown, which stops a running tick at its next call, but leaves everything as it is
        /// once registration is verified.
        /// </summary>
        private void cleanup()
        {
            if (!CurrentUserSingleton.IsRegisterOTPVerified)
            {
                CurrentUserSingleton.IsRegisterOTPVerified = false;
                OtpCode = "";
                ResendOtpEnable = false;
                ShowTimer = false;
            }


        }

        /// <summary>
        /// Shows an error only while _error is set, and clears it after the dialog closes, so each
        /// error produces one dialog.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error == null)
                return;

            await _dialogProvider.DisplayAlert(message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            _error = null;
        }
        #endregion
        #region Delegate

        /// <summary>
        /// Signature of OnUIChange; refresh raises it with true after reloading the page texts.
        /// </summary>
        public delegate void ForceRefresh(bool OnOff);
        public static event ForceRefresh OnUIChange = delegate { };

        #endregion
    }
}
