/*
 * Wires its page into the app's navigation: the constructor forwards the navigator and services to
 * BaseMyBenefitsFuturePageViewModel, and WCCPush maps a NavigationType to one of six page view
 * models and pushes it through _navigation. IsBusy brackets the awaited push, so bound views can
 * show activity in the meantime. GetViewModel returns the instance for code that holds it only as
 * IViewModel.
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
    public class MyBenefitsFuturePageViewModel : BaseMyBenefitsFuturePageViewModel, IMyBenefitsFuturePageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// All seven services go to the base constructor unchanged; the parameterless overload
        /// below calls the base's parameterless constructor instead.
        /// </summary>
        public MyBenefitsFuturePageViewModel(INavigator navigator, 
                                               IService service,
                                               IDialogProvider dialogProvider,
                                               IViewFactory viewFactory,
                                               IThemeManager themeManager,
                                               IAnalyticsReport analyticsreport,
                                               IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }
        public MyBenefitsFuturePageViewModel() : base()
        {

        }

        /// <summary>
        /// Matching uses Value equality, checked in order, and the first equal branch wins. Because
        /// the method is async void, a caller cannot await it and regains control at the first
        /// pending await, before IsBusy is cleared.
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
