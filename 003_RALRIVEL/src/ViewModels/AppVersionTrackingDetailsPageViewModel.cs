/*
 * Lets the app version tracking details page move on from the shared base view model by choosing
 * the next screen from a NavigationType. The permissions branch reads the stored
 * "permission_count" application property. That value decides between restarting the app through
 * the Autofac bootstrapper and showing the onboarding permissions page.
 */
using System;
using Enums;
using Interfaces;
using Services;
using SoldaRex.Services;
using Xamarin.Forms;
using RALRIVEL;
using Factories;
using DalsaNor.Interfaces;


namespace RALRIVEL.ViewModels
{
    public class AppVersionTrackingDetailsPageViewModel
        : DraviRia.ViewModels.BaseAppVersionTrackingDetailsPageViewModel, IAppVersionTrackingDetailsPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public AppVersionTrackingDetailsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public AppVersionTrackingDetailsPageViewModel()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.ONBORADINGPERMISSIONNAVIGATION.Value)
            {
                // A missing key is treated like an empty value, so only a stored count with
                // non-empty text, such as "3", takes the rebase path; anything else pushes the
                // permissions page.
                if (!string.IsNullOrEmpty(Xamarin.Forms.Application.Current.Properties.ContainsKey("permission_count") ? Xamarin.Forms.Application.Current.Properties["permission_count"].ToString() : ""))
                {
                    var bootstrapper = (Bootstrapping.AutofacBootstrapper)Bootstrapping.AutofacBootstrapper.Instance();
                    bootstrapper.RebaseApplication(false);
                }
                else
                {
                    await _navigation.PushAsync<OnBoardingPermissionsPageViewModel>(); // OnBoardingPermissionsPageViewModel
                }
            }
            else if (type.Value == NavigationType.LOGINNAVIGATION.Value)
            {
                await _navigation.PushAsync<LoginPageViewModel>();
            }
            // This runs after the awaited push finishes; any other NavigationType only turns
            // IsBusy on and straight back off.
            IsBusy = false;
        }
    }
}
