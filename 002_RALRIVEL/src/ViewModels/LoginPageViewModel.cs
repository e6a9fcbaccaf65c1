/*
 * Drives the sign-in screen: it checks and submits an email/password login or a social-provider
 * login to the web service, puts the returned user into CurrentUserSingleton, and then chooses the
 * next page or the logged-in state from the account type and the user's EBT cards. The constructor
 * subscribes to MessagingCenter messages for social sign-in results, logouts, refresh/cleanup
 * requests and push notifications, so every social flow enters through OnFacebookButtonPress
 * rather than through a command. refresh re-reads the language, remembered credentials, analytics
 * switches, the sign-in URL and the unread-notification badge. State is shared through
 * CurrentUserSingleton, _iAppContext and Application.Current.Properties; keys such as
 * login.UserName, notifications.genericlastdate and the Analytics* switches are written here and
 * read back later. A successful login ends either by setting _iAppContext.IsLoggedIn or by pushing
 * a follow-up page through WCCPush or _navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Core;
using Extensions;
using Enums;
using Interfaces;
using Rg.Plugins.Popup.Services;
using Services;
using Views;
using Xamarin.Forms;
using static Config.BaseConfiguration;
using DataObjects;
using DalsaNor.Interfaces;
using Config;
using DraviRia.Extensions;
using DraviRia.Views;
using RALRIVEL.ViewModels;

namespace DraviRia.ViewModels
{
	/// <summary>
	/// Bindable state and commands for the sign-in page. Every user-facing string is an array
	/// indexed by LangNum, so changing LangNum and raising the property names in refresh
	/// relocalizes the page.
	/// </summary>
	public class BaseLoginPageViewModel : DraviRia.ViewModels.BaseViewModel
    {
        //region variables
        protected bool _isFacebookSignup;
        /// <summary>
        /// Set when a social sign-in starts in OnFacebookButtonPress, and cleared by the failure
        /// handlers and by both navigation methods that end that flow.
        /// </summary>
        protected bool _isSocialLoginBusy;
        protected string _userName;
        protected string _password;
        /// <summary>
        /// Both titles start empty and are filled from TextStores and TextClinics in refresh.
        /// </summary>
        private string _storesTitle = "";
        private string _clinicsTitle = "";
        /// <summary>
        /// Holds the "Verifying via ..." status text during a social sign-in and is reset to an
        /// empty string whenever that flow ends.
        /// </summary>
        protected string _socialSignin;
        /// <summary>
        /// Backs CurrentUser. It holds the MobileUser returned by the service, or the provider's
        /// own user when the service rejects a social login.
        /// </summary>
        protected MobileUser _responseUser;
        protected bool _isSocialSignInProcess;
        private bool _isUserVerified;
        private string _otpCode;
        private bool _isVerify;
        private AccountItemList _ebtAccountItemList;
        /// <summary>
        /// Top padding for the status/navigation area, chosen once in the constructor from whether
        /// the device has a notch.
        /// </summary>
        private double _deviceLoginStatusNavHeight;
        private bool _enabledNotifications;
        /// <summary>
        /// File name of the form notification_N.png with N from 0 to 9, chosen by
        /// GetUnreadNotificationNumber or reset to notification_0.png.
        /// </summary>
        private string _notificationImage;
        /// <summary>
        /// Set when the user leaves sign-in for the forgot-password page.
        /// </summary>
        public bool IsOTPRefresh { get; set; }
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Localized getters like this one read LangNum on each call and have no backing field, so
        /// the screen only changes when refresh raises PropertyChanged for their names.
        /// </summary>
        public string TextOrSignInWith
        {
            get { return global::Config.BaseConfiguration.TextOrSignInWith[LangNum]; }
        }
        public string TextResourceLinks
        {
            get { return global::Config.BaseConfiguration.TextResourceLinks[LangNum]; }
        }
        /// <summary>
        /// Joins the current-language TextEnter and TextEmailAddress entries with one space.
        /// TextEnterPassword below builds its text the same way.
        /// </summary>
        public string TextEnterEmailAddress
        {
            get { return TextEnter[LangNum] + " " + TextEmailAddress[LangNum]; }
        }
        public string TextEnterPassword
        {
            get { return TextEnter[LangNum] + " " + TextPassword[LangNum]; }
        }
        public string RegisterButtonTitle
        {
            get { return TextRegister[LangNum]; }
        }
        public string ForgotPasswordButtonTitle
        {
            get { return TextForgotPassword[LangNum]; }
        }
        public string FaceBookButtonTitle
        {
            get { return TextSignInWithFacebook[LangNum]; }
        }
        /// <summary>
        /// Resolves IConfiguration on every read and indexes its per-language state title by
        /// LangNum. The constructor and refresh assign the same value to Title.
        /// </summary>
        public string LoginTitle
        {
            get
            {
                IConfiguration config = DependencyService.Get<IConfiguration>();
                return config.GetStateRALRIVEL()[LangNum];
            }
        }
        public string LoginButtonTitle
        {
            get { return TextLogin[LangNum]; }
        }
        public string StoresTitle
        {
            get { return _storesTitle; }
            set
            {
                _storesTitle = value;
                OnPropertyChanged("StoresTitle");
            }
        }
        public string ClinicsTitle
        {
            get { return _clinicsTitle; }
            set
            {
                _clinicsTitle = value;
                OnPropertyChanged("ClinicsTitle");
            }
        }

        /// <summary>
        /// The provider button images are single URLs, unlike LoginLogoImageURL, which is indexed
        /// by language.
        /// </summary>
        public string FaceBookButtonImageURL
        {
            get { return global::Config.BaseConfiguration.FacebookButtonImageURL; }
        }
        public string GoogleButtonImageURL
        {
            get { return global::Config.BaseConfiguration.GoogleButtonImageURL; }
        }

        public string TwitterButtonImageURL
        {
            get { return global::Config.BaseConfiguration.TwitterButtonImageURL; }
        }

        public string AppleButtonImageURL
        {
            get { return global::Config.BaseConfiguration.AppleButtonImageURL; }
        }
        public string LoginLogoImageURL
        {
            get { return global::Config.BaseConfiguration.LoginLogoImageURL[LangNum]; }
        }
        public string LinksImageURL
        {
            get { return global::Config.BaseConfiguration.LinksImageURL; }
        }
        /// <summary>
        /// The clinic and store images reuse the fourth and fifth home-menu images from the
        /// configuration.
        /// </summary>
        public string ClinicImageURL
        {
            get { return HomePageMenu4ImageURL; }
        }
        public string StoreImageURL
        {
            get { return HomePageMenu5ImageURL; }
        }
        /// <summary>
        /// The setter keeps the remembered password in step with the typed address. The password is
        /// restored only when the address matches the remembered one, and blanked only when it
        /// still equals the stored password.
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set
            {
                // Example: with "login.UserName" remembered, typing it fully fills Password from
                // the store. Deleting one character makes it differ, so the stored password is
                // removed again. A password the user typed is never touched, because it does not
                // equal the stored one.
                try
                {
                    
                    _userName = value;
                    // Read once: each read is a call into the secure store, and this runs on every keystroke.
                    string storedPassword = GetStoredValue("login.Password");
                    // This path handles a non-empty address when a remembered address exists.
                    // Otherwise control goes to the else branch below.
                    if (!string.IsNullOrEmpty(value)
                        && Application.Current.Properties.ContainsKey("login.UserName"))
                    {
                        if (value.Equals((string) Application.Current.Properties["login.UserName"]))
                        {
                            if (storedPassword != null)
                            {
                                Password = storedPassword;
                            }
                        }
                        else
                        {
                            if (storedPassword != null
                                && Password.Equals(storedPassword))
                            {
                                Password = "";
                            }
                        }
                    }
                    else
                    {
                        // For an empty address, or when nothing is remembered, the password is
                        // dropped only if it is the stored one. An empty Password is skipped
                        // before the comparison.
                        if (storedPassword != null
                            && !string.IsNullOrEmpty(Password)
                            && Password.Equals(storedPassword))
                        {
                            Password = "";
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
                OnPropertyChanged("UserName");

            }
        }
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");

            }
        }
        public bool IsFacebookSignup
        {
            get { return _isFacebookSignup; }
            set
            {
                _isFacebookSignup = value;
                OnPropertyChanged("IsFacebookSignup");

            }
        }

        public bool IsSocialLoginBusy
        {
            get { return _isSocialLoginBusy; }
            set
            {
                _isSocialLoginBusy = value;
                OnPropertyChanged("IsSocialLoginBusy");

            }
        }

        public MobileUser CurrentUser
        {
            get { return _responseUser; }
            set
            {
                _responseUser = value;
                OnPropertyChanged("CurrentUser");

            }
        }

        public string SocialSignIn
        {
            get { return _socialSignin; }
            set
            {
                _socialSignin = value;
                OnPropertyChanged("SocialSignIn");

            }
        }

        public bool IsSocialSignInProcess
        {
            get { return _isSocialSignInProcess; }
            set
            {
                _isSocialSignInProcess = value;
                OnPropertyChanged("IsSocialSignInProcess");

            }
        }

        public bool IsUserVerified
        {
            get { return _isUserVerified; }
            set
            {
                _isUserVerified = value;
                OnPropertyChanged("IsUserVerified");

            }
        }
        public string OtpCode
        {
            get { return _otpCode; }
            set
            {
                _otpCode = value;
                OnPropertyChanged("OtpCode");

            }
        }
        public bool IsVerify
        {
            get { return _isVerify; }
            set
            {
                _isVerify = value;

                OnPropertyChanged("IsVerify");

            }
        }

        public AccountItemList EBTAccountItemList
        {
            get { return _ebtAccountItemList; }
            set
            {
                _ebtAccountItemList = value;
                OnPropertyChanged("EBTAccountItemList");
            }
        }

        public double DeviceLoginStatusNavHeight
        {
            get { return _deviceLoginStatusNavHeight; }
            set
            {
                _deviceLoginStatusNavHeight = value;
                OnPropertyChanged("DeviceLoginStatusNavHeight");
            }
        }

        /// <summary>
        /// Read from the theme manager on every access. No change notification is raised for it in
        /// this class.
        /// </summary>
        public Color GradientColor
        {
            get
            {
                return _themeManager.BodyMenuItemsBackgroundColor;
            }
        }
        private bool isiOS;

        /// <summary>
        /// Set only in the constructor, and only to true on iOS. Other platforms keep the default
        /// false.
        /// </summary>
        public bool IsIos {
            get { return isiOS; }
            set
            {
                isiOS = value;
                OnPropertyChanged("IsIos");
            }
        }

        public bool EnabledNotifications
        {
            get { return _enabledNotifications; }
            set
            {
                _enabledNotifications = value;
                OnPropertyChanged("EnabledNotifications");
            }
        }

        public string NotificationImage
        {
            get { return _notificationImage; }
            set
            {
                _notificationImage = value;
                OnPropertyChanged("NotificationImage");
            }
        }
        //constructor
        public BaseLoginPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

            // Starts with no social sign-in in progress, resets the shared video counter, and
            // makes HOME the default menu for the session that follows.
            IsSocialLoginBusy = false;
            CurrentUserSingleton.VideoFixCount = 0;
            _iAppContext.DefaultMenuType = MenuType.HOME;
            IHelper _iHelper = DependencyService.Get<IHelper>();
            IConfiguration config = DependencyService.Get<IConfiguration>();

            var isDeviceNotchAvailable = _iHelper.DeviceNotchIsAvailable;

            Title = config.GetStateRALRIVEL()[LangNum];
            NotificationImage = "notification_0.png";
            if (Device.RuntimePlatform == Device.iOS)
            {
                IsIos = true;
            }

            // A notched device gets Size40D as the status-area height. Other devices use
            // DeviceStatusNavHeight from the configuration.
            if (isDeviceNotchAvailable)
            {
                DeviceLoginStatusNavHeight = Size40D;
            }
            else
            {
                DeviceLoginStatusNavHeight = DeviceStatusNavHeight;
            }

            // Seeds the notifications last-viewed date with yesterday when none is stored. refresh
            // later casts this entry to DateTime without checking the key. Because today compares
            // greater than yesterday, the first refresh fetches the unread count. The save is not
            // awaited.
            if (!Application.Current.Properties.ContainsKey("notifications.genericlastdate"))
            {
                Application.Current.Properties["notifications.genericlastdate"] =
                    DateTime.Now.Date.AddDays(-1);
                Application.Current.SavePropertiesAsync();
            }

            // In MessagingCenter.Subscribe the first argument is the subscriber key and the second
            // is the message name. This subscription and the next one both listen for "LoginPage"
            // from a string sender, so one such send runs refresh and cleanup together.
            MessagingCenter.Subscribe<string, string>("Refresh", "LoginPage", (sender, arg) => {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "LoginPage", (sender, arg) => {
                cleanup();
            });
            #region Social Login
            // The FBLogin handler passes the user on unchanged, so its UserLoginType is whatever
            // the sender set. The Google, Twitter and Apple handlers below stamp their own type
            // first. All four go to OnFacebookButtonPress, which serves every provider.
            MessagingCenter.Subscribe<string, MobileUser>("FBLogin", "FBUser", (sender, arg) =>
            {
                MobileUser user = arg;
                OnFacebookButtonPress(user);
            });
            // The alert puts the provider name carried by the message in front of
            // TextSocialLoginMaintanance and offers Register. Choosing it runs RegisterCommand,
            // including that command's version check.
            MessagingCenter.Subscribe<string, string>("SocialProcessMaintanance", "SocialProcessMaintanance", async (sender, arg) => {
                string loginType = arg;
                Action action = async () =>
                {
                    bool answer = await _dialogProvider.DisplayAlert(TextAlert[LangNum], loginType + " " + TextSocialLoginMaintanance[LangNum], TextRegister[LangNum], TextCancel[LangNum]);
                    if (answer)
                    {
                        RegisterCommand.Execute(null);
                    }
                };
                action.Invoke();

            });
            // Reports a provider sign-in that gave no usable email. Twitter and Google get their
            // own hint, and any other type, Apple included, gets the Facebook wording. The three
            // resets afterwards return the page to its idle social state for every provider.
            MessagingCenter.Subscribe<string, MobileUser>("SocialProcessFail", "SocialProcessFail", (sender, arg) =>
            {
                var user = arg;

                if (user.UserLoginType == UserLoginType.TWITTER)
                {
                    _dialogProvider.DisplayAlert(TextError[LangNum], TextEmailAddressIsNotAvailable[LangNum] + ". " + TextPlease[LangNum] + " " + TextcheckYourTwitterAccount[LangNum], TextOK[LangNum]);
                }
                else if (user.UserLoginType == UserLoginType.GOOGLE)
                {
                    _dialogProvider.DisplayAlert(TextError[LangNum], TextEmailAddressIsNotAvailable[LangNum] + ". " + TextPlease[LangNum] + " " + TextcheckYourGoogleAccount[LangNum], TextOK[LangNum]);
                }
                else
                {
                    _dialogProvider.DisplayAlert(TextError[LangNum], TextEmailAddressIsNotAvailable[LangNum] + ". " + TextPlease[LangNum] + " " + TextcheckYourFacebookAccount[LangNum], TextOK[LangNum]);
                }
                IsSocialLoginBusy = false;
                SocialSignIn = "";
                IsSocialSignInProcess = false;
            });
            // Copies the sender's in-progress flag onto IsSocialSignInProcess.
            MessagingCenter.Subscribe<string,bool>("SocialProcess", "SocialProcess", (sender, arg) =>
            {
                var value = arg;              
                IsSocialSignInProcess = value;
            });
            
            MessagingCenter.Subscribe<string, MobileUser>("GoogleLogin", "GoogleUser", (sender, arg) =>
            {
                MobileUser user = arg;
                user.UserLoginType = UserLoginType.GOOGLE;
                OnFacebookButtonPress(user);
            });

            MessagingCenter.Subscribe<string, MobileUser>("TwitterLogin", "TwitterUser", (sender, arg) =>
            {
                MobileUser user = arg;
                user.UserLoginType = UserLoginType.TWITTER;
                OnFacebookButtonPress(user);
            });
            MessagingCenter.Subscribe<string, MobileUser>("AppleLogin", "AppleUser", (sender, arg) =>
            {
                MobileUser user = arg;
                user.UserLoginType = UserLoginType.APPLE;
                OnFacebookButtonPress(user);
            });

            // Each provider logout only clears the shared current user. CurrentUser and the other
            // fields on this view model are left as they are.
            MessagingCenter.Subscribe<string, string>("FBLogout", "FBLogout", (sender, arg) =>
            {
                CurrentUserSingleton.Instance.CurrentUser = null;
            });
            MessagingCenter.Subscribe<string, string>("GoogleLogout", "GoogleLogout", (sender, arg) =>
            {
              
                CurrentUserSingleton.Instance.CurrentUser = null;
            });
            MessagingCenter.Subscribe<string, string>("TwitterLogout", "TwitterLogout", (sender, arg) =>
            {
               
                CurrentUserSingleton.Instance.CurrentUser = null;
            });
            MessagingCenter.Subscribe<string, string>("AppleLogout", "AppleLogout", (sender, arg) =>
            {

                CurrentUserSingleton.Instance.CurrentUser = null;
            });
            // Unsubscribing the same subscriber key and message first means a later instance of
            // this view model replaces the DebugPush handler instead of adding a second one. One
            // debug message then raises one alert.
            MessagingCenter.Unsubscribe<string, string>("DebugPush", "DebugPush");
            MessagingCenter.Subscribe<string, string>("DebugPush", "DebugPush", (sender, msg) =>
            {
                callAlert(msg);
            });
            // The push popup is wired only when the configuration enables push notifications. Like
            // DebugPush, it is unsubscribed first so that only one handler remains.
            if(config.EnablePushNotification)
            {
                MessagingCenter.Unsubscribe<string, PushNotificationModel>("BasePushNotification", "BasePushNotification");
                MessagingCenter.Subscribe<string, global::Extensions.PushNotificationModel>("BasePushNotification", "BasePushNotification", (sender, model) =>
                    {
                        PushNotificationModel m = model;
                        

                        // Builds a popup from the model's title, message, icon and action and
                        // shows it through Rg.Plugins.Popup's PopupNavigation. The push is not
                        // awaited.
                        CustomDisplayAlertWithIcon debugpages = new CustomDisplayAlertWithIcon(m.title, m.message, m.icon, false, m.action);                      
                        PopupNavigation.Instance.PushAsync(debugpages);
                    });
            }
            #endregion Social Login

        }

        /// <summary>
        /// Shows the debug text in a one-button alert. The DebugPush handler calls it without
        /// awaiting.
        /// </summary>
        private async Task callAlert(string arg)
        {
            await _dialogProvider.DisplayAlert(TextDebug[LangNum], arg, TextOK[LangNum]);
        }

        protected void show()
        {
        }

        /// <summary>
        /// Drops the shared EBT card held in CurrentUserSingleton. It is reached through the
        /// "LoginPage" message.
        /// </summary>
        private void cleanup()
        {
            DraviRia.Extensions.CurrentUserSingleton.ebtCard = null;
        }

        /// <summary>
        /// Resets the page to a signed-out state. The sign-in URL and the analytics switches are
        /// fetched by methods started without await, so they finish later, alongside the rest of
        /// this method.
        /// </summary>
        public override void refresh()
        {
            AppleSignInURLRefreshAsync();
            GetAnalyticsStatuses();

            // FaTitle always uses the language-0 login text, as do the analytics calls in this
            // class.
            FaTitle = TextLogin[0];
            base.refresh();
            // LangNum is restored from "login.langnum" before Title and the PropertyChanged names
            // below are raised, so every localized getter reads the restored language.
            if (Application.Current.Properties.ContainsKey("login.langnum"))
            {
                global::Config.BaseConfiguration.LangNum = (int) Application.Current.Properties["login.langnum"];
            }
        
            IConfiguration config = DependencyService.Get<IConfiguration>();
            CurrentUserSingleton.IsEnrolleeToParticipant = false;
            Title = config.GetStateRALRIVEL()[LangNum];
            OnPropertyChanged("LoginLogoImageURL");
            OnPropertyChanged("TextOrSignInWith");
            OnPropertyChanged("TextResourceLinks");
            OnPropertyChanged("TextEnterEmailAddress");

            OnPropertyChanged("TextEnterPassword");
            OnPropertyChanged("RegisterButtonTitle");
            OnPropertyChanged("ForgotPasswordButtonTitle");
            OnPropertyChanged("FaceBookButtonTitle");
            OnPropertyChanged("LoginTitle");
            OnPropertyChanged("LoginButtonTitle");
            // StoresTitle and ClinicsTitle are raised here and raised again by their setters a few
            // lines below.
            OnPropertyChanged("StoresTitle");
            OnPropertyChanged("ClinicsTitle");
            OnPropertyChanged("UserVerified");
            OnPropertyChanged("DeviceLoginStatusNavHeight");
            StoresTitle = TextStores[LangNum];
            ClinicsTitle = TextClinics[LangNum];
            // Clears per-session shared values, namely the geo addresses, the broadcast selection
            // and the active EBT card, so none of them carries into the next login.
            CurrentUserSingleton.GeoAddress = "";
            CurrentUserSingleton.GeoAddress2 = "";
            CurrentUserSingleton.isRefreshMessages = false;
            if (CurrentUserSingleton.selectedBroadcastMessages != null)
            {
                CurrentUserSingleton.selectedBroadcastMessages.Clear();
            }
            CurrentUserSingleton.sessionActiveEBTCard = null;
            CurrentUserSingleton.sessionActiveEBTCardNickName = null;
            Isinstruction = false;
            if (config != null)
            {
                config.ApplicationBaseURL = config.ApplicationBaseURL;
                _iAppContext.IsAlertShown = false;
                _iAppContext.IsAppLoggingOut = false;
            }

            // A remembered address goes through the UserName setter, which may already fill
            // Password from the store. When remembering is on but no address is stored yet, the
            // UPC scan animation is re-enabled in the configuration instead.
            if (RememberLoginUserName)
            {
                if (Application.Current.Properties.ContainsKey("login.UserName"))
                {
                    UserName = (string) Application.Current.Properties["login.UserName"];
                }
                else
                {

                    config.DisableUPCScanAnimation = false;
                }
            }

            // Sets the stored password again whenever password remembering is on, whether or not
            // the UserName setter already did so.
            if (RememberLoginPassword
                && GetStoredValue("login.Password") != null)
            {
                Password = GetStoredValue("login.Password");
            }

            //When we load this page we are Logged out
            Application.Current.Properties["isLoggedIn"] = "0";
            Application.Current.SavePropertiesAsync();

            // Only Android asks for the notification permission here, and only while
            // EnabledNotifications is still false.
            if (Device.RuntimePlatform == Device.Android)
            {
                if (!EnabledNotifications)
                {
                    CheckNotificationPermission();
                }
            }

            // Badge rule: if the last-viewed date is before today, the unread count is fetched;
            // otherwise the badge shows zero. For example, a date stored two days ago leads to a
            // fetch, while NotificationsCommand stores today's date, so later refreshes that day
            // show notification_0.png.
            if (DateTime.Now.Date.CompareTo((DateTime) Application.Current.Properties["notifications.genericlastdate"]) > 0)
            {
                GetUnreadNotificationNumber();
            }
            else
            {
                NotificationImage = "notification_0.png";
            }
        }

        /// <summary>
        /// Only a granted permission is copied into EnabledNotifications. A denial leaves the flag
        /// false, so the check repeats on the next Android refresh.
        /// </summary>
        private async void CheckNotificationPermission()
        {
            var CheckPermission = await  DependencyService.Get<IAppHelper>().CheckPermission(Enums.PermissionType.NOTIFICATIONS);
            if (CheckPermission)
            {
                EnabledNotifications = CheckPermission;
            }
        }

        /// <summary>
        /// For a signed-in user, the alert offers View and Cancel, and View opens a menu page
        /// chosen from the body text. For anyone else, the notification is only shown with an OK
        /// button.
        /// </summary>
        public async void ShowPushNotification(string title, string body)
        {
            var appContext = DependencyService.Get<IAppContext>();
            if (appContext.IsLoggedIn)
            {
                var confirm = await _dialogProvider.DisplayAlert(title, body, TextView[LangNum], TextCancel[LangNum]);
                if (confirm)
                {
                    // Keywords are matched in the lowercased body in English and Spanish, with
                    // benefits checked first. A body with "Beneficios" goes to MYBENEFITS, a body
                    // with only "Cita" goes to MYAPPOINTMENTS, a body with both kinds of word goes
                    // to benefits, and anything else goes to HOME.
                    if (body.ToLower().Contains("benefits") || body.ToLower().Contains("beneficios"))
                    {
                        await appContext.RootPage.NavigateToMenuPageAsync(MenuType.MYBENEFITS);
                    }
                    else if (body.ToLower().Contains("appointment") || body.ToLower().Contains("cita"))
                    {
                        await appContext.RootPage.NavigateToMenuPageAsync(MenuType.MYAPPOINTMENTS);
                    }
                    else
                    {
                        await appContext.RootPage.NavigateToMenuPageAsync(MenuType.HOME);
                    }
                }
            }
            else
            {
                await _dialogProvider.DisplayAlert(title, body, TextOK[LangNum]);
            }
        }

        /// <summary>
        /// Asks the service for the app-version parameter list and copies the value named
        /// MobileAppAppleSignInURL into "config.AppleAuthURL", saving after each match. A null
        /// response, or a list without that name, leaves the stored value unchanged.
        /// </summary>
        public async Task AppleSignInURLRefreshAsync()
        {
            MobileSParams[] sparams = (MobileSParams[])await ProcessWebServiceRequest(WebServiceRequestType.GETAPPVERSION);
            if (sparams != null)
            {
                foreach (SParams sp in sparams)
                {
                    if (sp.SParamName == "MobileAppAppleSignInURL")
                    {
                        Application.Current.Properties["config.AppleAuthURL"] = sp.SParamValue;
                        await Application.Current.SavePropertiesAsync();
                    }
                }
            }
        }

        //region  methods

        protected async void OnLoginButtonPress()
        {
            // Email/password sign-in. Validation stops at the first failure in this order: empty
            // address, malformed address, empty password, weak password. The method is async void,
            // so LoginCommand and ShowError's retry do not wait for it.
            _iAnalyticsReport.LogMethodEvent(TextLogin[0], "OnLoginButtonPress");
            // The shared user is cleared before validation, so even a rejected attempt leaves no
            // one signed in.
            CurrentUserSingleton.Instance.CurrentUser = null;
            if (string.IsNullOrEmpty(UserName))
            {
                ShowValidationError(TextPlease[LangNum] + " " + Textenter[LangNum] + " " + TextEmailAddress[LangNum]);
                return;
            }
            if (!ExtendedViews.FormValidation.IsEmailAddress(UserName))
            {
                ShowValidationError(TextPlease[LangNum] + " " + Textenter[LangNum] + " " +  TextValidEmailAddress[LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(Password))
            {
                ShowValidationError(TextPlease[LangNum] + " " + Textenter[LangNum] + " " + TextPassword[LangNum]);
                return;
            }

            // The patterns are unanchored, so each only has to occur somewhere. "Passw0rdXYZ"
            // passes, "password1" fails for lacking an uppercase letter, and "Pass1" fails for
            // length. A 25-character password still passes, because any run of 8 characters
            // matches the third pattern.
            var regex = new Regex(@"[0-9]+");
            var regex2 = new Regex(@"[A-Z]+");
            var regex3 = new Regex(@".{8,20}");

            if ((!regex.IsMatch(Password) || !regex2.IsMatch(Password)) || !regex3.IsMatch(Password))
            {
                ShowValidationError(TextYourPasswordMustHave[LangNum]);
                return;
            }

            IsBusy = true;

            var loginParams = new SoldaRex.Models.RequestParams();
            // The password is sent as the Base64 text of the bytes from
            // DalsaNor.Helper.MD5.GetMd5Bytes, not as typed.
            var md5pass = Base64Encode(DalsaNor.Helper.MD5.GetMd5Bytes(Password));
            IConfiguration config = DependencyService.Get<IConfiguration>();
            var pushToken = DependencyService.Get<IHelper>().PushToken;

           

            // A non-empty push token saved under "user.PushToken" overrides the one IHelper
            // reports. A null token is sent as an empty string.
            if (Application.Current.Properties.ContainsKey("user.PushToken") && !string.IsNullOrEmpty((string)Application.Current.Properties["user.PushToken"]))
            {
                pushToken = (string)Application.Current.Properties["user.PushToken"];
            }
            // LoginID and LoginEmail both carry the lowercased address. Version is the app version
            // and the build number joined by a dot, so version "3" and build 41 give "3.41".
            loginParams.Add("LoginID", UserName.ToLower());
            loginParams.Add("LoginEmail", UserName.ToLower());
            loginParams.Add("LoginPassword", md5pass);
            loginParams.Add("LoginType", UserLoginType.WCCMOBILE.Value.ToString());
            loginParams.Add("Version", string.Format("{0}.{1}", config.CurrentAppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
            loginParams.Add("DeviceType", Device.RuntimePlatform == Device.iOS ? DeviceType.IOS.Value.ToString(): DeviceType.ANDROID.Value.ToString());
            loginParams.Add("PushToken", pushToken == null ? "" : pushToken);
            loginParams.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
            loginParams.Add("OSVersion", string.Format("{0}",
            Xamarin.Essentials.DeviceInfo.VersionString));
            loginParams.Add("DeviceModel", string.Format("{0}--{1}",
            Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
            loginParams.Add("Language", LangCodeList[LangNum]);
            MobileUser responseMobileUser = null; 

            try
            {
		// A null response ends the attempt without a message, and the finally block still clears
		// IsBusy.
		responseMobileUser = await _webservice.Login(loginParams, "Login",false, false);
                if (responseMobileUser == null)
                {
                    return;
                }
                // The returned user becomes CurrentUser and gets the typed address as both its
                // name and its ID, plus the plain-text password. Its login type is then derived
                // from the account type rather than from how the user signed in.
                CurrentUser = new MobileUser();
                
                CurrentUser = responseMobileUser;
                CurrentUser.isRefresh = true;
                CurrentUser.UserName = UserName;
                CurrentUser.UserID = UserName;
                CurrentUser.Password = Password;
                if (responseMobileUser.RALRIVELAccountType == (int)RALRIVEL_UserAccountType.ENROLLEE)
                {
                    CurrentUser.UserLoginType = UserLoginType.ENROLLEE;
                }
                else
                {
                    CurrentUser.UserLoginType = UserLoginType.WCCMOBILE;
                }

                CurrentUserSingleton.Instance.CurrentUser = CurrentUser;

                CurrentUserSingleton.CurrentLoginType = CurrentUser.UserLoginType;

                // Login counter: a null count becomes "1"; otherwise the parsed number plus one is
                // stored, so "4" becomes "5" and unparsable text becomes "1".
                if (config.ApplicationLoginCount == null)
                {
                    config.ApplicationLoginCount = "1";
                }
                else
                {
                    int count = 0;
                    int.TryParse(config.ApplicationLoginCount, out count);
                    count++;
                    config.ApplicationLoginCount = string.Format("{0}", count);
                }

                // The current push token is recorded as the old one, so the next login request
                // sends it under OldPushToken.
                config.OldPushToken = config.PushToken;

                IAppContext _appContext = DependencyService.Get<IAppContext>();
                // The remember settings decide what is kept: the address goes to the Application
                // properties and the password to the store behind SetStoredValue. Turning either
                // option off deletes what was kept. The property save is not awaited.
                if (RememberLoginUserName)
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

                if (RememberLoginPassword)
                {
                    SetStoredValue("login.Password", Password);
                }
                else
                {
                    if (GetStoredValue("login.Password") != null)
                    {
                        SetStoredValue("login.Password", null);
                    }
                }

                Application.Current.SavePropertiesAsync();

                _iAppContext.IsAlertShown = false;
                // Clearing UserName first runs its setter on an empty value, which already blanks
                // a password equal to the stored one. Password is then cleared in every case.
                UserName = "";
                Password = "";

                // For an enrollee, IsEnrolleeToParticipant is true unless the EBT card number ends
                // in "0000". When it is true, the user is told the family information changed and
                // is sent to add an EBT account without IsLoggedIn being set. Otherwise the login
                // completes at once.
                if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.IsEnrolleeToParticipant = responseMobileUser.EBTCardNumber.EndsWith("0000") ? false : true;
                    CurrentUserSingleton.isAccountRestricted = false;
		    if (CurrentUserSingleton.IsEnrolleeToParticipant)
                    {
                        await _dialogProvider.DisplayAlert(TextAlert[LangNum], TextFamilyInformationChanged[LangNum], TextOK[LangNum]);
                        await _navigation.PushAsync<AddEBTAccountPageViewModel>();
                    } else
                    {
                        _iAppContext.IsLoggedIn = true;
                    }                    
                }
                else
                {
                    CurrentUserSingleton.IsEnrolleeToParticipant = false;
                    // Non-enrollees finish through GetListOfEBTCards, which chooses the active
                    // card or the card-selection page. It is started without await.
                    GetListOfEBTCards();
                }
              
                
            }
            catch (SoldaRex.Exceptions.TELMEVOLoginException ex)
            {
                // A service-side login rejection clears the password and passes the server message
                // to ShowError(string), which may offer email verification. _error must be set
                // first, because both ShowError overloads return early when it is null.
                _error = ex;
                Password = "";
                ShowError(ex.Message);
            }
            catch (FormatException ex)
            {
                // Format errors and other failures go to ShowError(), whose Try Again reruns this
                // whole method with the fields still filled.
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
                IsBusy = false;
            }


            IsBusy = false;
        }

        /// <summary>
        /// Encodes raw bytes as standard Base64 text. Both login methods use it for the password
        /// digest they send.
        /// </summary>
        public static string Base64Encode(byte[] plainText)
        {
            return Convert.ToBase64String(plainText);
        }

        /// <summary>
        /// Fetches the broadcast messages and turns their count into a badge image: 0 gives
        /// notification_0.png, 1 to 8 give notification_N.png, and any count above 8 gives
        /// notification_9.png. For example, 3 messages give notification_3.png and 12 give
        /// notification_9.png. A null response shows zero.
        /// </summary>
        public async override void GetUnreadNotificationNumber()
        {
            MobileBroadcastMessage[] messages = (MobileBroadcastMessage[])await ProcessWebServiceRequest(WebServiceRequestType.GETBROADCASTMESSAGES);
            if (CurrentUserSingleton.selectedBroadcastMessages != null)
            {
                CurrentUserSingleton.selectedBroadcastMessages.Clear();
            }
            if (messages != null)
            {
                if (messages.Count() > 0)
                {
                    // The date is checked again after the await, so a request that finishes after
                    // NotificationsCommand has stored today's date shows zero.
                    if (DateTime.Now.Date.CompareTo((DateTime)Application.Current.Properties["notifications.genericlastdate"]) > 0)
                    {
                        if (messages.Count() > 8)
                        {
                            NotificationImage = "notification_9.png";
                        }
                        else
                        {
                            NotificationImage = string.Format("notification_{0}.png", messages.Count());
                        }
                    }
                    else
                    {
                        NotificationImage = "notification_0.png";
                    }

                }
                else
                {
                    NotificationImage = "notification_0.png";
                }
            }
            else
            {
                NotificationImage = "notification_0.png";
            }
            // The chosen image name is raised on the static OnAnonymousNotificationChange event,
            // so listeners outside this instance can update their badge as well.
            OnAnonymousNotificationChange(NotificationImage);
        }

        /// <summary>
        /// Social sign-in for every provider, reached from the MessagingCenter handlers. It posts
        /// the provider's ID and email with a fixed hashed password and records the outcome as a
        /// LoginResponseType. After the try block: authorized goes to HomePageNavigation, a service
        /// login rejection goes to sign-up through VerificationPageNavigation, and any other result
        /// stops once the catch has shown an error.
        /// </summary>
        protected async void OnFacebookButtonPress(MobileUser fbUser)
        {
            _iAnalyticsReport.LogMethodEvent(TextLogin[0], "OnFacebookButtonPress");

            if (!ApplicationVerionValidator.IsMinimumSupported())
            {
                ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                return;
            }

            IsBusy = true;
            IsSocialLoginBusy = true;

            // The status line uses the provider name with its first letter upper-cased, so a type
            // named "google" shows "Verifying  via Google".
            SocialSignIn = string.Format("Verifying  via {0}{1}", fbUser.UserLoginType.Name[0].ToString().ToUpper(), fbUser.UserLoginType.Name.Substring(1));
            CurrentUserSingleton.Instance.CurrentUser = null;

            // Response indicates whether RALRIVEL authorized facebook person should sign up or actually proceed to login page.
            LoginResponseType facebookResponse=  LoginResponseType.None;
            MobileUser responseMobileUser = null;

            try
            {
                var loginParams = new SoldaRex.Models.RequestParams();
                IConfiguration config = DependencyService.Get<IConfiguration>();
                // Every social login sends the same fixed password string, hashed and encoded as
                // in OnLoginButtonPress. The provider's ID and email identify the user.
                var md5pass = Base64Encode(DalsaNor.Helper.MD5.GetMd5Bytes("<social-login-password>"));
                var pushToken = DependencyService.Get<IHelper>().PushToken;
                if (Application.Current.Properties.ContainsKey("user.PushToken") && !string.IsNullOrEmpty((string)Application.Current.Properties["user.PushToken"]))
                {
                    pushToken = (string)Application.Current.Properties["user.PushToken"];
                }


                loginParams.Add("LoginType", fbUser.UserLoginType.Value.ToString());
                loginParams.Add("LoginPassword", md5pass);
                loginParams.Add("LoginID", fbUser.UserID);
                loginParams.Add("LoginEmail", fbUser.UserName.ToLower());
                loginParams.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
                loginParams.Add("DeviceType", Device.RuntimePlatform == Device.iOS ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                loginParams.Add("PushToken", pushToken == null ? "" : pushToken);
                loginParams.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                loginParams.Add("OSVersion", string.Format("{0}",
                Xamarin.Essentials.DeviceInfo.VersionString));
                loginParams.Add("DeviceModel", string.Format("{0}-{1}",
                Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));


                responseMobileUser = await _webservice.Login(loginParams, "Login",false, false);
                if (responseMobileUser == null)
                {
                    return;
                }
                // On success, the service user becomes CurrentUser with the provider's email and
                // ID. The provider login type set here is replaced right after by ENROLLEE or
                // WCCMOBILE, taken from the account type.
                CurrentUser = responseMobileUser;

                CurrentUser.UserName = fbUser.Email;
                CurrentUser.UserID = fbUser.UserID;
                CurrentUser.UserLoginType = fbUser.UserLoginType;

                if (responseMobileUser.RALRIVELAccountType == (int)global::Enums.RALRIVEL_UserAccountType.ENROLLEE)
                {
                    CurrentUser.UserLoginType = UserLoginType.ENROLLEE;
                }
                else
                {
                    CurrentUser.UserLoginType = UserLoginType.WCCMOBILE;
                }
                // Same enrollee rule as the email/password path: the flag is true unless the card
                // number ends in "0000". It is read later by HomePageNavigation.
                if (CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                {
                    CurrentUserSingleton.IsEnrolleeToParticipant = responseMobileUser.EBTCardNumber.EndsWith("0000") ? false : true;
                }
                else
                {
                    CurrentUserSingleton.IsEnrolleeToParticipant = false;
                }

                config.OldPushToken = config.PushToken;
                facebookResponse = LoginResponseType.RALRIVELLoginAuthorized;
            
              }
            catch (SoldaRex.Exceptions.TELMEVONotAvailableException ex)
            {
                // The service reports that social login is unavailable. FacebookShowError reports
                // it, the busy state is reset, and no navigation follows.
                _error = ex;
                facebookResponse = LoginResponseType.SocialLoginError;
                FacebookShowError();
                IsSocialLoginBusy = false;
                SocialSignIn = "";
                IsSocialSignInProcess = false;
            }
            catch (SoldaRex.Exceptions.TELMEVOLoginException ex)
            {
                // The service does not recognize this provider user, so the provider's own user
                // becomes CurrentUser for VerificationPageNavigation to register. Without a user
                // name the error is shown and the method returns before the switch. ShowError's
                // Try Again reruns the email/password login, not this one.
                _error = ex;
                facebookResponse = LoginResponseType.RALRIVELLoginUnAuthorized;
                CurrentUser = fbUser;
                if (fbUser.UserName == null)
                {
                    ShowError();
                    return;
                }
            }
            catch (FormatException ex)
            {
                _error = ex;
                facebookResponse = LoginResponseType.RALRIVELLoginError;

                ShowError();
                IsSocialLoginBusy = false;
                SocialSignIn = "";
                IsSocialSignInProcess = false;

            }
            catch (Exception ex)
            {
                facebookResponse = LoginResponseType.RALRIVELLoginError;
                _error = ex;
                ShowError();
                IsSocialLoginBusy = false;
                SocialSignIn = "";
                IsSocialSignInProcess = false;
            }
            finally
            {
                IsBusy = false;
            }

            // Only the two RALRIVEL login outcomes navigate. SocialLoginError, RALRIVELLoginError
            // and None end here, because the catch blocks have already reported them.
            switch (facebookResponse)
            {
                case LoginResponseType.RALRIVELLoginUnAuthorized:
                    VerificationPageNavigation();
                    break;
                case LoginResponseType.RALRIVELLoginAuthorized:
                    HomePageNavigation();
                    break;
                default:
                    break;
            }
        }

       
        /// <summary>
        /// Records the provider user's login type, ID and email in CurrentUserSingleton, then opens
        /// the registration page through WCCPush and returns the page to its idle social state.
        /// WCCPush is async void and is not awaited, so the resets run while the push is still in
        /// progress.
        /// </summary>
        protected async void VerificationPageNavigation()
        {
            CurrentUser.isRefresh = true;
            CurrentUserSingleton.CurrentLoginType = CurrentUser.UserLoginType;
            CurrentUserSingleton.CurrentLoginUserID = CurrentUser.UserID;
            CurrentUserSingleton.CurrentLoginUserEmail = CurrentUser.Email;

            WCCPush(NavigationType.SIGNUPNAVIGATION);

            IsSocialLoginBusy = false;
            SocialSignIn = "";
            IsSocialSignInProcess = false;
            _iAppContext.IsSocialLoginProcess = false;
            UserName = "";
            Password = "";
         }


        protected async void HomePageNavigation()
        {
           
            // An enrollee whose card number does not end in "0000" is sent to add an EBT account.
            // In this branch the user is not stored in CurrentUserSingleton.Instance and the
            // social flags are not reset.
            if (CurrentUserSingleton.IsEnrolleeToParticipant)
            {
                await _dialogProvider.DisplayAlert(TextAlert[LangNum], TextFamilyInformationChanged[LangNum], TextOK[LangNum]);
                await _navigation.PushAsync<AddEBTAccountPageViewModel>();
            }
            else
            {
                CurrentUser.isRefresh = true;
                CurrentUserSingleton.Instance.CurrentUser = CurrentUser;

                CurrentUserSingleton.CurrentLoginType = CurrentUser.UserLoginType;

                if (Device.RuntimePlatform == Device.iOS && CurrentUser.UserLoginType == UserLoginType.GOOGLE)
                {
                    await Task.Delay(2000);
                }

                IConfiguration config = DependencyService.Get<IConfiguration>();
                // Same login counter rule as the email/password path: null becomes "1"; otherwise
                // the parsed count plus one is stored, and unparsable text counts as 0.
                if (config.ApplicationLoginCount == null)
                {
                    config.ApplicationLoginCount = "1";
                }
                else
                {
                    int count = 0;
                    int.TryParse(config.ApplicationLoginCount, out count);
                    count++;
                    config.ApplicationLoginCount = string.Format("{0}", count);
                }

                _iAppContext.IsAlertShown = false;

                IsSocialLoginBusy = false;
                SocialSignIn = "";
                IsSocialSignInProcess = false;
                _iAppContext.IsSocialLoginProcess = false;
                UserName = "";
                Password = "";
                // Enrollees are signed in at once with no active card. Everyone else goes through
                // GetListOfEBTCards, which is started without await.
                if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;
                }
                else
                {
                
                    GetListOfEBTCards();
                }
            }
        
        }



        /// <summary>
        /// Builds the parameters for two request types. Any other WebServiceRequestType gets an
        /// empty RequestParams.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams retval = new SoldaRex.Models.RequestParams();
            IConfiguration config = DependencyService.Get<IConfiguration>();
            if(requestType == WebServiceRequestType.GETBROADCASTMESSAGES)
            {
                // Broadcast messages are requested with an empty token and page 1, so the badge
                // count covers only what that first page returns.
                retval.Add("Token", string.Empty);
                retval.Add("Page", string.Format("{0}", 1));
                retval.Add("Language", LangCodeList[LangNum]);
            }
            if (requestType == WebServiceRequestType.ALLACCOUNT)
            {
                // The account list uses the signed-in user's token, and the ?. operator passes
                // null when there is no current user. The version field is built from AppVersion,
                // as in the social login.
                retval.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                retval.Add("PushToken", config.PushToken == null ? "" : config.PushToken.ToString());
                retval.Add("DeviceType", Device.RuntimePlatform == Device.iOS ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                retval.Add("OldPushToken", config.OldPushToken == null ? "" : config.OldPushToken.ToString());
                retval.Add("OSVersion", string.Format("{0}",
                        Xamarin.Essentials.DeviceInfo.VersionString));
                    retval.Add("DeviceModel", string.Format("{0}-{1}",
                Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                retval.Add("Language", LangCodeList[LangNum]);
                retval.Add("Version", string.Format("{0}.{1}", config.AppVersion.ToString(), config.CurrentAppBuildNumber.ToString()));
            }
            return retval;
        }

        /// <summary>
        /// Loads the user's EBT accounts into CurrentUserSingleton.ebtCards and decides how the
        /// login ends: sign in with a default card, sign in with a restricted account, or go to
        /// card selection. Every branch except card selection sets IsLoggedIn.
        /// </summary>
        public async void GetListOfEBTCards()
        {
         MobileAllAccounts[] allAccountsList = (MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.ALLACCOUNT);

            if (allAccountsList != null)
            {
                CurrentUserSingleton.ebtCards = new List<MobileAllAccounts>(allAccountsList);
                int index = 0;
                // Tag holds the number of unverified cards seen before the item. For example,
                // cards verified, unverified, verified, unverified get tags 0, 0, 1, 1.
                foreach (var item in CurrentUserSingleton.ebtCards)
                {
                    item.Tag = index;
                    if (item.Verify == "0")
                    {
                        Console.WriteLine("Finding the list of not verified EBT cards ");
                        index++;
                    }
                }
                // defaultCardList holds default cards that are verified, and listOfferedEBTcard
                // holds all verified cards. These two lists drive the branches below.
                var defaultCardList = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("1")).ToList();
                var otherCardList = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("0")).ToList();
                var defaultOtherCardList = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("0") && item.Verify.Equals("1")).ToList();
                var listOfferedEBTcard = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("1")).ToList();
                var listOfferedEBTcardusverified = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("0")).ToList();
                
                // An empty list means a restricted sign-in with no active card after the alert.
                // Otherwise, the first verified default card becomes the session card and the
                // account is unrestricted.
                if (CurrentUserSingleton.ebtCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    await _dialogProvider.DisplayAlert(TextAlert[LangNum], TextFamilyInformationChanged[LangNum], TextOK[LangNum]);
                    _iAppContext.IsLoggedIn = true;
                }
                else if (defaultCardList.Count > 0)
                {

                    CurrentUserSingleton.sessionActiveEBTCard = defaultCardList[0].EBTCard;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = defaultCardList[0].NickName;
                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;
                }
                else if (defaultCardList.Count == 0 && listOfferedEBTcard.Count > 0)
                {

                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false;
                    await _navigation.PushAsync<EBTCardSelectPageViewModel>();
                }
                else
                {
                   
                    // Every card is unverified, so after the alert the user is signed in with a
                    // restricted account and no active card.
                    await _dialogProvider.DisplayAlert(TextAlert[LangNum], TextFamilyInformationChanged[LangNum], TextOK[LangNum]);

                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    _iAppContext.IsLoggedIn = true;
                }            
               

                }
            else
            {
                // A null response is handled like an empty list. The shared list is set to an
                // empty one, so later readers find a list rather than null.
                CurrentUserSingleton.ebtCards = new List<MobileAllAccounts>();
                CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                CurrentUserSingleton.isAccountRestricted = true;
				await _dialogProvider.DisplayAlert(TextAlert[LangNum], TextFamilyInformationChanged[LangNum], TextOK[LangNum]);
                _iAppContext.IsLoggedIn = true;
            }
        }


        //region commands
        public Command UpdateUI { get; set; }
        public BaseLoginPageViewModel()
        {
        }
        /// <summary>
        /// Each command getter builds a new Command on every read. Most of them first check
        /// ApplicationVerionValidator and show a force-update alert instead of acting when the app
        /// is below the minimum version. SettingsCommand, NotificationsCommand and
        /// WillowChatCommand skip that check.
        /// </summary>
        public ICommand LoginCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    OnLoginButtonPress();
                });
            }
        }
        /// <summary>
        /// Clears any social state and the typed credentials, and marks the flow as an email
        /// sign-up, before opening the registration page. VerificationPageNavigation opens the same
        /// page for social sign-up.
        /// </summary>
        public ICommand RegisterCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    IsSocialSignInProcess = false;
                    UserName = "";
                    Password = "";
                    CurrentUserSingleton.CurrentLoginType = UserLoginType.WCCMOBILE;
                    _iAppContext.IsSocialLoginProcess = false;
                    WCCPush(NavigationType.SIGNUPNAVIGATION);
                });

            }
        }
        public ICommand ForgotPasswordCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    CurrentUserSingleton.CurrentLoginType = UserLoginType.WCCMOBILE;
                    IsOTPRefresh = true;
                    WCCPush(NavigationType.FORGOTPASSWORDNAVIGATION);
                });
            }
        }
        public ICommand SettingsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    WCCPush(NavigationType.SETTINGSNAVIGATION);
                });
            }
        }
        public ICommand NotificationsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Stores today as the last-viewed date before opening the messages page. The
                    // save is awaited so the date is persisted first, and the badge rule then
                    // shows zero until the date changes.
                    Application.Current.Properties["notifications.genericlastdate"] =
                        DateTime.Now.Date;
                    await Application.Current.SavePropertiesAsync();

                    WCCPush(NavigationType.NOTIFICATIONSNAVIGATION);
                });
            }
        }
        public ICommand TwitterCommand
        {
            get
            {
                // After the version check this only resets the social sign-in flags. IsBusy is
                // raised and lowered in the same synchronous step.
                return new Command(() =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    IsBusy = true;
                    IsSocialSignInProcess = false;
                    _iAppContext.IsSocialLoginProcess = false;
                    IsBusy = false;
                });
            }
        }
        public ICommand WillowChatCommand
        {
            get
            {
                return new Command(async () =>
                {
                    OnWillowChatCommand();
                });
            }
        }
        public void OnWillowChatCommand()
        {
            WCCPush(NavigationType.WILLOWNAVIGATION);
       }
        public ICommand ClinicsCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }

                    // On Android the location permission is checked first, and a denial cancels
                    // the navigation without a message. Other platforms go straight to the page.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        var CheckPermission = await DependencyService
                            .Get<IAppHelper>().CheckPermission(Enums.PermissionType.LOCATION);
                        if (!CheckPermission)
                        {
                            return;
                        }
                    }

                    WCCPush(NavigationType.CLINICSNAVIGATION);
                });

            }
        }
        public ICommand StoresCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }

                    // Same Android location check as ClinicsCommand before the stores page opens.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        var CheckPermission = await DependencyService
                            .Get<IAppHelper>().CheckPermission(Enums.PermissionType.LOCATION);
                        if (!CheckPermission)
                        {
                            return;
                        }
                    }

				    WCCPush(NavigationType.STORESNAVIGATION);
                });
            }
        }
        public ICommand ResourcesLinksCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }

				    WCCPush(NavigationType.WICRESOURCESNAVIGATION);
                });

            }
        }
        public ICommand FacebookSignInCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (!ApplicationVerionValidator.IsMinimumSupported())
                    {
                        ShowAlert(TextNotSupportedAppVersionMessage[LangNum], Enums.AlertType.FORCEUPDATE);
                        return;
                    }
                    WCCPush(NavigationType.FACEBOOKNONAUTHNAVIGATION);
                });
            }
        }


        //methods
        protected async void ShowError()
        {
            // Generic error prompt: it returns when no error is pending, shows _error's message as
            // the title with Try Again and Cancel, and clears _error before acting. Try Again
            // always reruns OnLoginButtonPress, even when the failure came from a social sign-in.
            if (_error == null)
            {
                return;
            }
            bool retry = await _dialogProvider.DisplayAlert(_error.Message, "", TextTryAgain[LangNum], TextCancel[LangNum]);
            _error = null;
            if (retry)
            {
                OnLoginButtonPress();
            }
        }

   
        /// <summary>
        /// Applies the cached switches from the Application properties. Each one is on only when
        /// the stored value equals "1", and a missing key leaves the current flag untouched.
        /// </summary>
        public void SetAnalyticsStatuses()
        {
            if (Application.Current.Properties.ContainsKey("AnalyticsReportStatus"))
            {
                _iAnalyticsReport.AnalyticsReportStatus = Application.Current.Properties["AnalyticsReportStatus"].Equals("1");
            }
            if (Application.Current.Properties.ContainsKey("AnalyticsScreenReportStatus"))
            {
                _iAnalyticsReport.AnalyticsScreenReportStatus = Application.Current.Properties["AnalyticsScreenReportStatus"].Equals("1");
            }
            if (Application.Current.Properties.ContainsKey("AnalyticsMethodReportStatus"))
            {
                _iAnalyticsReport.AnalyticsMethodReportStatus = Application.Current.Properties["AnalyticsMethodReportStatus"].Equals("1");
            }
            if (Application.Current.Properties.ContainsKey("AnalyticsServicesReportStatus"))
            {
                _iAnalyticsReport.AnalyticsServicesReportStatus = Application.Current.Properties["AnalyticsServicesReportStatus"].Equals("1");
            }
            if (Application.Current.Properties.ContainsKey("AnalyticsCrashReportStatus"))
            {
                _iAnalyticsReport.AnalyticsCrashReportStatus = Application.Current.Properties["AnalyticsCrashReportStatus"].Equals("1");
            }
        }

        /// <summary>
        /// Applies the cache at once, then fetches the switches from the service. Names missing
        /// from the response count as off, and the cache is rewritten in full only when a list
        /// comes back. The final assignments run either way, so a null response turns every flag
        /// off for this session while the cache keeps its old values.
        /// </summary>
        public override async void GetAnalyticsStatuses()
        {
            SetAnalyticsStatuses();

            bool NewAnalyticsReportStatus = false;
            bool NewAnalyticsScreenReportStatus = false;
            bool NewAnalyticsMethodReportStatus = false;
            bool NewAnalyticsServicesReportStatus = false;
            bool NewAnalyticsCrashReportStatus = false;
            MobileSParams[] sparamList =  (MobileSParams[])await ProcessWebServiceRequest(WebServiceRequestType.GETANALYTICSSTATUSES);
            if (sparamList != null)
            {
                foreach (MobileSParams sp in sparamList)
                {
                    var analyticsStatus = sp.SParamValue.Equals("1");
                    switch (sp.SParamName)
                    {
                        case "AnalyticsReportStatus":
                            NewAnalyticsReportStatus = sp.SParamValue.Equals("1");
                            break;
                        case "AnalyticsScreenReportStatus":
                            NewAnalyticsScreenReportStatus = sp.SParamValue.Equals("1");
                            break;
                        case "AnalyticsMethodReportStatus":
                            NewAnalyticsMethodReportStatus = sp.SParamValue.Equals("1");
                            break;
                        case "AnalyticsServicesReportStatus":
                            NewAnalyticsServicesReportStatus = sp.SParamValue.Equals("1");
                            break;
                        case "AnalyticsCrashReportStatus":
                            NewAnalyticsCrashReportStatus = sp.SParamValue.Equals("1");
                            break;
                    }
                }

                Application.Current.Properties["AnalyticsReportStatus"] = NewAnalyticsReportStatus ? "1" : "0";
                Application.Current.Properties["AnalyticsScreenReportStatus"] = NewAnalyticsScreenReportStatus ? "1" : "0";
                Application.Current.Properties["AnalyticsMethodReportStatus"] = NewAnalyticsMethodReportStatus ? "1" : "0";
                Application.Current.Properties["AnalyticsServicesReportStatus"] = NewAnalyticsServicesReportStatus ? "1" : "0";
                Application.Current.Properties["AnalyticsCrashReportStatus"] = NewAnalyticsCrashReportStatus ? "1" : "0";
                await Application.Current.SavePropertiesAsync();
            }

            _iAnalyticsReport.AnalyticsReportStatus = NewAnalyticsReportStatus;
            _iAnalyticsReport.AnalyticsScreenReportStatus = NewAnalyticsScreenReportStatus;
            _iAnalyticsReport.AnalyticsMethodReportStatus = NewAnalyticsMethodReportStatus;
            _iAnalyticsReport.AnalyticsServicesReportStatus = NewAnalyticsServicesReportStatus;
            _iAnalyticsReport.AnalyticsCrashReportStatus = NewAnalyticsCrashReportStatus;
        }


        /// <summary>
        /// Maps a NavigationType to its page by comparing Value fields. IsBusy stays true while the
        /// push is awaited, and a type not listed only toggles IsBusy.
        /// </summary>
        public async override void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<ClinicsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<StoresPageViewModel>();
            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<SettingsPageViewModel>();
            }
            else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
            }
            else if (type.Value == NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == NavigationType.SIGNUPNAVIGATION.Value)
            {
                await _navigation.PushAsync<RegisterPageViewModel>();
            }
            else if (type.Value == NavigationType.NOTIFICATIONSNAVIGATION.Value)
            {
                await _navigation.PushAsync<BroadcastMessagesPageViewModel>();
            }
            else if (type.Value == NavigationType.FACEBOOKNONAUTHNAVIGATION.Value)
            {
                await _navigation.PushAsync<FacebookNonAuthPageViewModel>();
            }
            else if (type.Value == NavigationType.WILLOWNAVIGATION.Value)
            {
                await _navigation.PushAsync<WillowPageViewModel>();
            }

            IsBusy = false;
        }

        /// <summary>
        /// Server-message error prompt, used after a rejected email/password login. Like
        /// ShowError(), it does nothing when no error is pending and clears _error at the end.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error == null)
            {
                return;
            }

            // The message is compared with the language-0 texts of EmailNotVerifiedCode and
            // EmailNotVerified, whatever LangNum is. On a match the user can choose Verify, which
            // stores the typed address in CurrentUserSingleton.email and opens the OTP page.
            // UserName still holds that address here, because only a successful login clears it.
            if (message.Equals(RALRIVEL.Config.Configuration.EmailNotVerifiedCode[0]) || message.Equals(RALRIVEL.Config.Configuration.EmailNotVerified[0]))
            {
                bool verify = await _dialogProvider.DisplayAlert(TextFailure[LangNum], RALRIVEL.Config.Configuration.EmailOPTCodeisNoVerified[LangNum], TextVerify[LangNum], TextOK[LangNum]);
                _iAnalyticsReport.LogMethodEvent(RALRIVEL.Config.Configuration.EmailNotVerified[0], "Verify email to Validate OPT");


                if (verify)
                {
                    CurrentUserSingleton.email = UserName;
                    await _navigation.PushAsync<OTPVerifyPageViewModel>();
                }
            }

            else
            {
                await _dialogProvider.DisplayAlert(message, "", TextTryAgain[LangNum], TextCancel[LangNum]);
            }

            _error = null;

        }


        /// <summary>
        /// The event is static, so its handlers are shared by every instance. The empty delegate
        /// lets it be raised without a null check.
        /// </summary>
        public static event OnAnonymousNotificationChange OnAnonymousNotificationChange = delegate { };
    }
}
