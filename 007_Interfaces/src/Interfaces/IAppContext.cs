/*
 * Declares shared application state: the root page and its navigation stack, flags for login,
 * logout, social-login and alert display, and the default menu type.
 */
using Xamarin.Forms;
using Config;
using Enums;

namespace Interfaces
{
    public interface IAppContext
    {
        WCCApplication ApplicationInstance
        {
            get;
        }

        IRootPage RootPage { get; set; }
        NavigationPage RootNavigation { get; set; }
        bool IsAppLoggingOut { get; set; }
        bool IsSocialLoginProcess { get; set; }
        bool IsLoggedIn { get; set; }
        bool IsAlertShown { get; set; }
        MenuType DefaultMenuType { get; set; }
    }
}
