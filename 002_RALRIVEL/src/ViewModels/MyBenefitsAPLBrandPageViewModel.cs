/*
 * Routes navigation requests from the APL brand page to other pages. WCCPush checks type.Value
 * against a chain of NavigationType values and pushes the matching view model through _navigation.
 * IsBusy is set before the check and cleared after it.
 */
using System;
using Enums;
using ViewModels;
using Xamarin.Forms;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
  public class MyBenefitsAPLBrandPageViewModel : BaseMyBenefitsAPLBrandPageViewModel, IMyBenefitsAPLBrandPageViewModel
  {
        public object GetViewModel()
        {
            return this;
        }

    #region Construction

        public MyBenefitsAPLBrandPageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
         : base (navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }

        public MyBenefitsAPLBrandPageViewModel()
        { }

    #endregion

     /// <summary>
     /// The first match wins. A type that is not in the chain pushes nothing and only switches
     /// IsBusy on and off.
     /// </summary>
     public async override void WCCPush(NavigationType type)
     {
      IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                // For example, CLINICSNAVIGATION opens MyAppointmentsPageViewModel, not a page
                // named after clinics.
                var page = await _navigation.PushAsync<MyAppointmentsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<StoresPageViewModel>();
            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<SettingsPageViewModel>();
            }
            else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                // WICRESOURCESNAVIGATION leads to the RALRIVEL resources page.
                var page = await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
            }
            else if (type.Value == NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == NavigationType.SIGNUPNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<RegisterPageViewModel>();
            }
            // Reached after whichever branch ran, including when none matched.
            IsBusy = false;
     }

  }
}
