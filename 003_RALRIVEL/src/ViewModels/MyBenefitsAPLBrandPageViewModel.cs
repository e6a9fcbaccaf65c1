/*
 * Benefits page view model whose only additions over its base are GetViewModel and a WCCPush
 * override that maps navigation types to page pushes. Types are compared by their Value. IsBusy is
 * set true before the matched push is awaited and false after it completes.
 */
using Enums;
using DalsaNor.Interfaces;
namespace RALRIVEL.ViewModels
{
    using Interfaces = global::Interfaces;

    public class MyBenefitsAPLBrandPageViewModel : DraviRia.ViewModels.BaseMyBenefitsAPLBrandPageViewModel, IMyBenefitsAPLBrandPageViewModel
    {
        public MyBenefitsAPLBrandPageViewModel(Services.INavigator navigator,
        SoldaRex.Services.IService service,
        Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
        Interfaces.IThemeManager themeManager,
        IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext) :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {



        }
        
        public MyBenefitsAPLBrandPageViewModel()
        {

        }
        #region Overrides
        public object GetViewModel()
        {
            return this;
        }
        #endregion
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            // Here the clinics route opens MyAppointmentsPageViewModel. The resources route always
            // opens RALRIVELResourcesPageViewModel, with no group-resources check.
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<MyAppointmentsPageViewModel>();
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

            // Types that match no branch, such as report issues, are not handed to the base, so
            // they only switch IsBusy on and off.
            IsBusy = false;

        }
    }
}
