/*
 * Chooses the page that opens next from the future benefits page. WCCPush receives a
 * NavigationType and compares its Value against six known types. It pushes the matching view model
 * through the inherited _navigation service. IsBusy stays true until that push finishes.
 */
using System;
using System.Runtime.CompilerServices;
using Autofac;
using Config;
using Core;
using Enums;
using Factories;
using Interfaces;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using SoldaRex.Models;
using SoldaRex.Services;
using Newtonsoft.Json.Linq;
using Services;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class MyBenefitsFuturePageViewModel : BaseMyBenefitsFuturePageViewModel, IMyBenefitsFuturePageViewModel
    {
        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Passes all seven services to the base class unchanged; this class keeps no fields of its
        /// own.
        /// </summary>
        public MyBenefitsFuturePageViewModel(
            Services.INavigator navigator,
            SoldaRex.Services.IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager,
            analyticsreport, appContext)
        {
        }

        /// <summary>
        /// This is used to unit testing
        /// </summary>
        public MyBenefitsFuturePageViewModel()
        {
        }

        /// <summary>
        /// Async void, so callers cannot await it or observe its exceptions. A type matching none
        /// of the six branches pushes nothing and only sets IsBusy true and then false.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;

            // Types are matched by their Value field rather than by reference, so any
            // NavigationType instance carrying the same Value as CLINICSNAVIGATION opens the
            // appointments page.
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

            // Runs only after the awaited push has completed, so bound busy indicators cover the
            // whole transition.
            IsBusy = false;
        }
    }
}
