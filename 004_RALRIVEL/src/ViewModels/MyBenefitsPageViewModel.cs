/*
 * Drives navigation out of the benefits page. WCCPush maps each supported NavigationType, by its
 * Value, to a page view model and pushes it with _navigation; MyBenefitsFuturePageViewModel and
 * MyBenefitsAPLBrandPageViewModel, two of those targets, route onward themselves. IsBusy is raised
 * before the push and lowered after it completes. The constructors only forward to
 * BaseMyBenefitsPageViewModel, and GetViewModel returns this.
 */
using System;
using RALRIVEL.Factories;
using Interfaces;
using RALRIVEL.Services;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using DalsaNor.Interfaces;
using RALRIVEL.Enums;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class MyBenefitsPageViewModel : BaseMyBenefitsPageViewModel, IMyBenefitsPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Dependencies go untouched to the base class.
        /// </summary>
        public MyBenefitsPageViewModel(INavigator navigator,
            IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
                                       IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }
        public MyBenefitsPageViewModel() : base()
        {

        }


        /// <summary>
        /// Six Value comparisons run in order; for example, MYBENEFITDETAILNAVIGATION pushes
        /// MyBenefitsAPLBrandPageViewModel. A type that matches none of them pushes nothing and
        /// only flips IsBusy on and off.
        /// </summary>
        public async override void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.MYBENEFITSMONTHSNAVIGATION.Value)
            {
                await _navigation.PushAsync<MyBenefitsFuturePageViewModel>();
            }
            else if (type.Value == NavigationType.UPCSCANNAVIGATION.Value)
            {
                await _navigation.PushAsync<CustomUPCOverlayPageViewModel>();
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
            IsBusy = false;
        }
    }
}
