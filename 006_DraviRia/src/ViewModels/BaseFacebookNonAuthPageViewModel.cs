/*
 * Drives a web view through a social login: it loads the logout page, then the OAuth login dialog,
 * and later turns the obtained AccessToken into a MobileUser. The result is passed back to the
 * calling page by MessagingCenter messages sent around popping this page: listeners receive
 * SocialProcess first and then either FBUser or SocialProcessFail. refresh and cleanup run on the
 * FacebookNonAuthPage and FacebookNonAuthPageCleanup messages. UrlSource, IsBusy and the arrow and
 * bar flags are the state the bound view reads.
 */
using Core;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Enums;
using DraviRia.Extensions;
using Factories;
using Services;
using Xamarin.Forms;
using SoldaRex.Services;
using SoldaRex.Exceptions;
using Interfaces;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    public class BaseFacebookNonAuthPageViewModel : BaseViewModel
    {
        #region "Fields"
        private string _urlSource;
        private string _accessToken;
        private bool _makeRequest;
        private bool _isLeftArrowVisible;
        private bool _isRightArrowVisible;
        private bool _isBarVisible;
        #endregion

        #region Property Get Strings
        public string TextAuthenticate { get { return global::Config.BaseConfiguration.TextAuthenticate[global::Config.BaseConfiguration.LangNum]; } }
        public string TextCancel { get { return global::Config.BaseConfiguration.TextCancel[global::Config.BaseConfiguration.LangNum]; } }
        /// <summary>
        /// Unlike the text properties, the color comes from the injected theme manager.
        /// </summary>
        public Xamarin.Forms.Color CancelButtonColor { get { return _themeManager.HyperLinkColor; } }
        #endregion
        #region Binding Properties
        public string UrlSource
        {
            get { return _urlSource; }
            set
            {
                _urlSource = value;
                OnPropertyChanged("UrlSource");
            }
        }
        public string AccessToken
        {
            get { return _accessToken; }
            set
            {
                _accessToken = value;
                OnPropertyChanged("AccessToken");
            }
        }
        public bool MakeRequest
        {
            get { return _makeRequest; }
            set
            {
                _makeRequest = value;
                OnPropertyChanged("MakeRequest");
            }
        }
        public bool IsLeftArrowVisible
        {
            get { return _isLeftArrowVisible; }
            set
            {
                _isLeftArrowVisible = value;
                OnPropertyChanged("IsLeftArrowVisible");
            }
        }
        public bool IsRightArrowVisible
        {
            get { return _isRightArrowVisible; }
            set
            {
                _isRightArrowVisible = value;
                OnPropertyChanged("IsRightArrowVisible");
            }
        }
        public bool IsBarVisible
        {
            get { return _isBarVisible; }
            set
            {
                _isBarVisible = value;
                OnPropertyChanged("IsBarVisible");
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Service injection to constructor
        /// </summary>
        public BaseFacebookNonAuthPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;
            // The page starts busy and stays so until something clears IsBusy, such as the delayed
            // step in refresh; the bar is shown on iOS only.
            Title = "Facebook";
            IsBusy = true;
            if (Device.RuntimePlatform == "iOS")
            {
                IsBarVisible = true;
            }
            else
            {
                IsBarVisible = false;
            }
            IsLeftArrowVisible = false;
            IsRightArrowVisible = false;

            // The message names are FacebookNonAuthPage and FacebookNonAuthPageCleanup; the first
            // arguments are only subscriber objects.
            MessagingCenter.Subscribe<string, string>("Refresh", "FacebookNonAuthPage", (sender, arg) =>
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "FacebookNonAuthPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        public BaseFacebookNonAuthPageViewModel()
        {
        }

        public override void refresh()
        {
            // FaTitle is the runtime type name, so a subclass logs under its own name in the
            // analytics events below.
            FaTitle = GetType().Name;
            base.refresh();
            Title = "Facebook";
            OnPropertyChanged("TextAuthenticate");
            OnPropertyChanged("TextCancel");
            OnPropertyChanged("CancelButtonColor");
            if (Device.RuntimePlatform == "iOS")
            {
                IsBarVisible = true;
            }
            else
            {
                IsBarVisible = false;
            }
            // The logout page is loaded first with the current AccessToken, ending any earlier web
            // session before the login dialog replaces it.
            string uri = "https://www.facebook.com/logout.php?next=http://facebook.com&access_token=" + AccessToken;
            UrlSource = uri;
            IsBusy = true;
            // The continuation may run off the UI thread, so the bound UrlSource and IsBusy
            // changes are marshalled to the main thread; the 2000 ms delay gives the logout page
            // time to load before it is replaced.
            Task.Delay(2000).ContinueWith((_) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    IConfiguration icfg = DependencyService.Get<IConfiguration>();
                    // response_type=token asks for the access token itself to come back in the
                    // redirect, and scope=email requests the email address.
                    string uri2 = "https://www.facebook.com/dialog/oauth?client_id=" + icfg.FacebookClientID + "&display=popup&response_type=token&scope=email&redirect_uri=http://www.facebook.com/connect/login_success.html";
                    UrlSource = uri2;
                    IsBusy = false;
                });
            });
        }
        /// <summary>
        /// Points the web view at the logout page only; AccessToken and the busy flag are left
        /// unchanged.
        /// </summary>
        private void cleanup()
        {
            string uri1 = "https://www.facebook.com/logout.php?next=http://facebook.com&access_token=" + AccessToken;
            UrlSource = uri1;
        }
        /// <summary>
        /// Clears the current user, fetches the profile for AccessToken and, on success, copies
        /// first and last name, email, user id and login type into a new MobileUser, with the email
        /// also used as UserName. Every outcome sends SocialProcess, pops this page and then sends
        /// FBUser or SocialProcessFail, so the listener gets the result after navigation back.
        /// </summary>
        private async void OnFacebookProfileRequest()
        {
            _iAnalyticsReport.LogMethodEvent(FaTitle, "OnFacebookProfileRequest");
            CurrentUserSingleton.Instance.CurrentUser = null;
            IsBusy = true;
            MobileUser fbUser = null;
            try
            {
                fbUser = await _webservice.GetFacebookProfileInformation(AccessToken, "");
                if (fbUser == null)
                {
                    // A null profile takes the same path as the exceptions below: an empty
                    // MobileUser is sent as the failure payload.
                    MobileUser fbUser2 = new MobileUser();
                    MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
                    await this._navigation.PopAsync();
                    MessagingCenter.Send<string, MobileUser>("SocialProcessFail", "SocialProcessFail", fbUser2);
                    return;
                }
                MobileUser newUser = new MobileUser();
                newUser.FirstName = fbUser.FirstName;
                newUser.LastName = fbUser.LastName;
                newUser.Email = fbUser.Email;
                newUser.UserName = fbUser.Email;
                newUser.UserID = fbUser.UserID;
                newUser.UserLoginType = fbUser.UserLoginType;
                MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", true);
                await this._navigation.PopAsync();
                MessagingCenter.Send<string, MobileUser>("FBLogin", "FBUser", newUser);
            }
            catch (TELMEVOLoginException ex)
            {
                // The exception is kept in _error, and the user gets the same failure messages as
                // for a null profile.
                _error = ex;
                MobileUser fbUser2 = new MobileUser();
                MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
                await this._navigation.PopAsync();
                MessagingCenter.Send<string, MobileUser>("SocialProcessFail", "SocialProcessFail", fbUser2);
            }
            catch (System.FormatException ex)
            {
                _error = ex;
                MobileUser fbUser2 = new MobileUser();
                MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
                await this._navigation.PopAsync();
                MessagingCenter.Send<string, MobileUser>("SocialProcessFail", "SocialProcessFail", fbUser2);
            }
            catch (Exception ex)
            {
                _error = ex;
                MobileUser fbUser2 = new MobileUser();
                MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
                await this._navigation.PopAsync();
                MessagingCenter.Send<string, MobileUser>("SocialProcessFail", "SocialProcessFail", fbUser2);
            }
            finally
            {
                // finally clears the busy flag on every path, including the early return.
                IsBusy = false;
            }
            IsBusy = false;
        }
        /// <summary>
        /// Abandons the social login: it reports false on SocialProcess and returns to the root
        /// page without sending a user.
        /// </summary>
        private async void OnLoginCommand()
        {
            _iAnalyticsReport.LogMethodEvent(FaTitle, "OnLoginCommand");
            MessagingCenter.Send<string, bool>("SocialProcess", "SocialProcess", false);
            await this._navigation.PopToRootAsync();
        }
        #endregion
        #region "Commands"
        /// <summary>
        /// Each get builds a new Command that only sets IsBusy; StopActivityCommand clears it.
        /// </summary>
        public new ICommand ActivityCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsBusy = true;
                });
            }
        }
        public new ICommand StopActivityCommand
        {
            get
            {
                return new Command(() =>
                {
                    IsBusy = false;
                });
            }
        }
        public new ICommand FacebookProfileRequestCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnFacebookProfileRequest();
                });
            }
        }
        /// <summary>
        /// Going back pops one page without sending any SocialProcess message.
        /// </summary>
        public new ICommand HardwareBackButtonCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await this._navigation.PopAsync();
                });
            }
        }
        public new ICommand LoginCommand
        {
            get
            {
                return new Command(() =>
                {
                    OnLoginCommand();
                });
            }
        }

        #endregion
    }
    
}
