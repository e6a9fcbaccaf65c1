using System;
using Enums;
using Xamarin.Forms;
using Interfaces;
using Services;
using SoldaRex.Services;
using Factories;
using Config;
using ViewModels;
using DraviRia.Extensions;
using Rg.Plugins.Popup.Services;

namespace DraviRia.ViewModels {
    public class BaseWillowPageViewModel : BaseViewModel
    {
        private Core.MobileUser _currentUser;
        public Color BGColor
        {
            get
            {
                return _themeManager.GradientTopColor;
            }
        }

        private string _contentURL;
        public string ContentURL
        {
            get { return _contentURL; }
            set
            {
                _contentURL = value;
                OnPropertyChanged("ContentURL");
            }
        }

        public Core.MobileUser CurrentUser
        {
            get { return _currentUser; }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }
        private string _issuedQuantity;
        public string IssuedQuantity
        {
            get { return _issuedQuantity; }
            set
            {
                _issuedQuantity = value;
                OnPropertyChanged("IssuedQuantity");
            }
        }
        private string _remainingQuantity;
        public string RemainingQuantity
        {
            get { return _remainingQuantity; }
            set
            {
                _remainingQuantity = value;
                OnPropertyChanged("RemainingQuantity");
            }
        }
        public String FoodDescription
        {
            get { return String.Empty; }
        }

        public String OtherInformation
        {
            get { return String.Empty; }
        }

        public BaseWillowPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;
            Title = BaseConfiguration.TextDetails[BaseConfiguration.LangNum];
            // The first argument is the subscriber key, here a literal string rather than this
            // instance. The message listened for is "WillowPage", sent with a string sender and a
            // string argument, and the handler ignores both.
            MessagingCenter.Subscribe<string, string>("Refresh", "WillowPage", (sender, arg) =>
            {
                refresh();
            });

            MessagingCenter.Subscribe<string, string>("Cleanup", "WillowPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        private void cleanup()
        {
            ContentURL = (Device.RuntimePlatform == "iOS" ? "file://" : "") + BaseConfiguration.Content_Base + "en/content_00.html?image=loading.png";
        }

        /// <summary>
        /// Leaves the services unset and subscribes to nothing, so messages never reach an instance
        /// built this way.
        /// </summary>
        public BaseWillowPageViewModel()
        {
        }

        public override void refresh()
        {
            FaTitle = this.GetType().Name;
            base.refresh();
            // Set after base.refresh so that this title replaces whatever the base sets.
            Title = BaseConfiguration.TextWillow[BaseConfiguration.LangNum];

            OnPropertyChanged("OtherInformation");
            OnPropertyChanged("FoodDescription");

            IConfiguration config = DependencyService.Get<IConfiguration>();
            string appVersionWillowID = "";

            // Reads the ID saved in Application.Current.Properties. A missing key or an empty
            // value falls back to the fixed ID below.
            if (Xamarin.Forms.Application.Current.Properties.ContainsKey("MobileAppVersionWillowID"))
            {
                appVersionWillowID = (string)Xamarin.Forms.Application.Current.Properties["MobileAppVersionWillowID"];
            }

            if (string.IsNullOrEmpty(appVersionWillowID))
            {
                appVersionWillowID = "66fb8bac-08f4-44ff-b509-33f266ff7ada"; //Production
            }
            // Logged-in users send their UserToken. If the user is logged in but CurrentUser is
            // null, the token is null, which concatenates as empty and leaves "token=" with no
            // value. Logged-out users send the fixed token string.
            string userToken = _iAppContext.IsLoggedIn ? DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserToken : "99999999-9999-9999-9999-999999999999";
            // On Android, with ID A, token T and version V, this gives Content_Base +
            // "en/production_willow.html?name=A&token=T&version=V".
            ContentURL = (Device.RuntimePlatform == "iOS" ? "file://" : "") + BaseConfiguration.Content_Base + "en/production_willow.html?name=" + appVersionWillowID + "&token=" + userToken + "&version=" + config.CurrentAppVersion;
        }
    }
}
