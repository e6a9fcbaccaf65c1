/*
 * Chooses the page that opens next from the benefits page. WCCPush compares the given
 * NavigationType's Value against six known types. Most of them push a view model through the
 * inherited _navigation service. The UPC scan type instead switches the root page's menu to the
 * camera entry. IsBusy brackets whichever await runs.
 */
using System;
using System.Runtime.CompilerServices;
using Autofac;
using Config;
using Core;
using Enums;
using Factories;
using Interfaces;
using DataObjects;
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
    public class MyBenefitsPageViewModel : BaseMyBenefitsPageViewModel, IMyBenefitsPageViewModel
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
        /// Passes all seven services to the base class unchanged; nothing is stored here.
        /// </summary>
        public MyBenefitsPageViewModel(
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
        public MyBenefitsPageViewModel()
        {
        }

        /// <summary>
        /// Async void, so callers cannot await it. A type that matches no branch leaves navigation
        /// untouched and just toggles IsBusy.
        /// </summary>
        public override async void WCCPush(NavigationType type )
        {
            IsBusy = true;

            if (type.Value == NavigationType.MYBENEFITSMONTHSNAVIGATION.Value)
            {
                // Opens the future benefits page, whose own WCCPush then handles navigation from
                // there.
                await _navigation.PushAsync<MyBenefitsFuturePageViewModel>();
            }

            else if (type.Value == NavigationType.UPCSCANNAVIGATION.Value)
            {
                // Unlike the other branches, this does not push onto the current stack; it asks
                // the app's root page to switch to the UPCCamera menu entry.
                await _iAppContext.RootPage.NavigateToMenuPageAsync( MenuType.UPCCamera );
            }

            else if (type.Value == NavigationType.MYBENEFITDETAILNAVIGATION.Value)
            {
                await _navigation.PushAsync<MyBenefitsAPLBrandPageViewModel>();
                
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

            // Reached only after whichever navigation call ran has completed.
            IsBusy = false;

        }
    }
}
