/*
 * Holds app-wide session state shared through IAppContext: the running application object, the
 * root page and its navigation page, the default menu, and flags for social login, logout, login
 * and alert display. Every property is a plain field-backed value except IsLoggedIn, whose change
 * of value triggers a rebase through the BaseBootstrapper singleton.
 */
using Xamarin.Forms;
using Config;
using Interfaces;
using Enums;

namespace DraviRia
{
    /// <summary>
    /// Fields start null or false, so callers reading RootPage, RootNavigation or
    /// ApplicationInstance before anything assigns them get null.
    /// </summary>
    public class BaseAppContext : IAppContext
    {
        private WCCApplication _instance = null;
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

        private IRootPage _rootpage = null;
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

        private NavigationPage _rootNavigation = null;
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


        private bool _isSocialLoginProcess = false;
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

        //  App Logging Out local
        private bool _isAppLoggingOut = false;
        public bool IsAppLoggingOut
        {
            get
            {
                return _isAppLoggingOut;
            }
            set
            {
                if (_isAppLoggingOut != value)
                {
                    _isAppLoggingOut = value;
                }
            }
        }

        private bool _IsLoggedIn = false;
        public bool IsLoggedIn
        {
            get
            {
                return _IsLoggedIn;
            }
            set
            {
                // Assigning the current value again, such as true while already logged in, does
                // nothing and does not re-run the rebase.
                if (_IsLoggedIn != value)
                {
                    _IsLoggedIn = value;
                    // The field is written before the call, so anything reading IsLoggedIn during
                    // the rebase sees the new state; the call receives that same new value.
                    BaseBootstrapper.Instance().RebaseApplication(_IsLoggedIn);
                }
            }
        }

        private bool _isAlertShown = false;
        public bool IsAlertShown
        {
            get
            {
                return _isAlertShown;
            }
            set
            {
                if (_isAlertShown != value)
                {
                    _isAlertShown = value;
                }
            }
        }

        /// <summary>
        /// Stays MenuType.HOME until something assigns another value.
        /// </summary>
        private MenuType _defaultMenuType = MenuType.HOME;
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
    }
}
