/*
 * Adapts the shared biometric prompt view model for this app. Both constructors forward to the
 * base class. The only override sets a flag on MobileApp instead of pushing a page, and other
 * navigation types are ignored.
 */
using Enums;
using Interfaces;
using Services;
using ViewModels;
using Factories;
using SoldaRex.Services;
using DraviRia.ViewModels;

namespace RALRIVEL.ViewModels
{
    public class BiometricAuthPromptPageViewModel : BaseBiometricAuthPromptPageViewModel
    {
        public BiometricAuthPromptPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public BiometricAuthPromptPageViewModel() : base()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            // The types are compared by Value, so any NavigationType instance with the biometric
            // value matches.
            if (type.Value == NavigationType.BIOMETRICAUTHNAVIGATION.Value)
            {
                MobileApp.IsBiometricAuthPageDismissed = true;
            }
        }
    }
}
