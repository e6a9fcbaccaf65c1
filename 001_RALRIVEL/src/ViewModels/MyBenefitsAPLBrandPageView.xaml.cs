/*
 * View model for a benefits page that takes its state and services from a shared base class and
 * adds navigation. WCCPush maps a requested navigation type to a push of the matching page view
 * model through the inherited _navigation, holding IsBusy true while the push is awaited.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace RALRIVEL.ViewModels
{
    public class MyBenefitsAPLBrandPageViewModel : DraviRia.ViewModels.BaseMyBenefitsAPLBrandPageViewModel, DalsaNor.Interfaces.IMyBenefitsAPLBrandPageViewModel
    {
        #region IWCCViewModel
        /// <summary>
        /// Returns this same instance, so callers holding only the interface reach the concrete
        /// view model.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region constructor
        /// <summary>
        /// Every dependency goes unchanged to the base class; nothing is stored here.
        /// </summary>
        public MyBenefitsAPLBrandPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) :
   base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }
        public MyBenefitsAPLBrandPageViewModel()
        {
        }
        #endregion

        #region WCCPush implementation
        /*
    * This function organizes (WCCPush) the pushing of pages onto the navigation object
    * */

        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            // Matching is by Value, not by reference, so any NavigationType with the clinics value
            // lands here; a type matching no branch pushes nothing but still toggles IsBusy.
            if (type.Value == Enums.NavigationType.CLINICSNAVIGATION.Value)
            {

                await _navigation.PushAsync<MyAppointmentsPageViewModel>();
            }
            else if (type.Value == Enums.NavigationType.STORESNAVIGATION.Value)
            {

                await _navigation.PushAsync<StoresPageViewModel>();
            }
            else if (type.Value == Enums.NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<SettingsPageViewModel>();
            }
            else if (type.Value == Enums.NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                // The flag is read through DependencyService on each call: true pushes the group
                // resources page, false the plain resources page.
                if (DependencyService.Get<global::Interfaces.IConfiguration>().EnableGroupResources)
                {
                    await _navigation.PushAsync<RALRIVELGroupResourcesPageViewModel>();
                }
                else
                {
                    await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
                }
            }
            else if (type.Value == Enums.NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == Enums.NavigationType.SIGNUPNAVIGATION.Value)
            {
                await _navigation.PushAsync<RegisterPageViewModel>();
            }

            IsBusy = false;
        }

        #endregion
    }
}
