/*
 * Routes navigation requests from its page to other page view models, on top of a base view model
 * that receives the navigator, services, dialogs, theme, analytics and app context. WCCPush
 * compares the requested NavigationType by its Value and pushes the matching page through
 * _navigation, holding IsBusy true while the push is awaited. GetViewModel hands the instance
 * itself to callers that only know IViewModel.
 */
using System;
using RALRIVEL.Enums;
using RALRIVEL.Factories;
using Interfaces;
using RALRIVEL.Models;
using RALRIVEL.Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class MyBenefitsAPLBrandPageViewModel : BaseMyBenefitsAPLBrandPageViewModel, IMyBenefitsAPLBrandPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Passes every dependency straight to the base class; this type keeps no state of its own.
        /// </summary>
        public MyBenefitsAPLBrandPageViewModel(INavigator navigator, 
                                               IService service,
                                               IDialogProvider dialogProvider,
                                               IViewFactory viewFactory,
                                               IThemeManager themeManager,
                                               IAnalyticsReport analyticsreport,
                                               IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }
        public MyBenefitsAPLBrandPageViewModel() : base()
        {

        }

        /// <summary>
        /// Each branch compares Value rather than the instances, so two NavigationType objects with
        /// an equal Value select the same page. A type with no matching branch pushes nothing but
        /// still turns IsBusy on and off.
        /// </summary>
        public async override void WCCPush(NavigationType type)
        {
            IsBusy = true;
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
            IsBusy = false;
        }
    }
}
