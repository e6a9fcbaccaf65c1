/*
 * Implementation of IAppContext registered with the Xamarin.Forms DependencyService, so
 * DependencyService.Get<IAppContext>() resolves to it, as the push handler in MobileApp does. It
 * holds navigation roots and session flags in plain properties; the root page and root navigation
 * sit in static fields shared by every instance, while the other flags belong to each object.
 * Setting IsLoggedIn to a new value rebases the Autofac bootstrapper the same way MobileApp does.
 */
using Bootstrapping;
using Interfaces;
using Xamarin.Forms;
using Config;
using Enums;

[assembly: Dependency(typeof(RALRIVEL.MobileAppContext))]

namespace RALRIVEL
{
    public class MobileAppContext : IAppContext
    {
        private WCCApplication _instance;
        /// <summary>
        /// Static, so a root page set through any MobileAppContext is seen through all others.
        /// </summary>
        private static IRootPage _rootpage;
        /// <summary>
        /// Public and static, so code can read or replace the root navigation without an instance.
        /// </summary>
        public static NavigationPage _rootNavigation;
        bool _isSocialLoginProcess;
        MenuType _defaultMenuType;
        bool _isAppLoggingOut;
        bool _IsLoggedIn;
        bool _isAlertShown;

        public WCCApplication ApplicationInstance
        {
            get
            {
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        public IRootPage RootPage
        {
            get
            {
                return _rootpage;
            }
            set
            {
                _rootpage = value;
            }
        }

        public NavigationPage RootNavigation
        {
            get
            {
                return _rootNavigation;
            }
            set
            {
                _rootNavigation = value;
            }
        }

        public bool IsSocialLoginProcess
        {
            get
            {
                return _isSocialLoginProcess;
            }
            set
            {
                _isSocialLoginProcess = value;
            }
        }

        public MenuType DefaultMenuType
        {
            get
            {
                return _defaultMenuType;
            }
            set
            {
                _defaultMenuType = value;
            }
        }

        public bool IsAppLoggingOut
        {
            get
            {
                return _isAppLoggingOut;
            }
            set
            {
                if(_isAppLoggingOut != value)
                {
                    _isAppLoggingOut = value;
                }
            }
        }
       public bool IsLoggedIn
        {
            get
            {
                return _IsLoggedIn;
            }
            set
            {
                // Equal values are ignored; a change calls RebaseApplication with the new state,
                // and the cast requires Bootstrapper.Instance() to be an AutofacBootstrapper.
                if(_IsLoggedIn != value)
                {
                    _IsLoggedIn = value;
                    ((AutofacBootstrapper)Bootstrapper.Instance()).RebaseApplication(_IsLoggedIn);
                }
            }
        }

        public bool IsAlertShown
        {
            get
            {
                return _isAlertShown;
            }
            set
            {
                if(_isAlertShown != value)
                {
                    _isAlertShown = value;
                }
            }
        }
        public MobileAppContext()
        {
        }
    }
}
