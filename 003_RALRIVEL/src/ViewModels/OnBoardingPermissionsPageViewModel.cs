/*
 * Handles the single navigation action offered by the onboarding permissions page. When WCCPush
 * receives the login type, the app is rebased through the Autofac bootstrapper; any other type
 * does nothing.
 */
using Bootstrapping;
using Config;
using Factories;
using Interfaces;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using Enums;
using Services;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class OnBoardingPermissionsPageViewModel : BaseOnBoardingPermissionsPageViewModel, IAppVersionTrackingDetailsPageViewModel
    {
        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        public OnBoardingPermissionsPageViewModel(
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
        public OnBoardingPermissionsPageViewModel()
        {
        }

        /// <summary>
        /// Nothing here is awaited, so the method runs synchronously and IsBusy is true only while
        /// RebaseApplication runs.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;

            // Matched by Value rather than by reference. The cast throws InvalidCastException if
            // Bootstrapper.Instance() returns anything other than an AutofacBootstrapper.
            if (type.Value == NavigationType.LOGINNAVIGATION.Value)
                ((AutofacBootstrapper)Bootstrapper.Instance()).RebaseApplication(false);

            IsBusy = false;
        }
    }
}
