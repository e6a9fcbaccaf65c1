/*
 * Routes navigation requests from the future-benefits page through WCCPush. It compares type.Value
 * with each NavigationType in turn and pushes the matching view model through _navigation, with
 * IsBusy raised for the duration. The mapping is identical to the APL brand page's.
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
  public class MyBenefitsFuturePageViewModel : BaseMyBenefitsFuturePageViewModel, IMyBenefitsFuturePageViewModel
  {
        public object GetViewModel()
        {
            return this;
        }

    #region Construction

        public MyBenefitsFuturePageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
         : base (navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }

        public MyBenefitsFuturePageViewModel()
        { }

    #endregion

     /// <summary>
     /// Async void, so callers cannot await it. IsBusy stays true until the awaited push returns.
     /// </summary>
     public async override void WCCPush(NavigationType type)
     {
      IsBusy = true;
            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                // Clinic navigation is mapped to the appointments page.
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
                // Resource navigation opens RALRIVELResourcesPageViewModel.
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
            // Cleared whether or not any type matched, so an unknown type still leaves the page
            // not busy.
            IsBusy = false;
     }

  }
}
