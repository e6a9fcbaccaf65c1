/*
 * View model for the future benefits page, built on a shared base class. refresh lets the base
 * refresh run first and then overwrites Title with a localized text picked by the current language
 * number, so whatever title the base set is replaced. WCCPush maps a navigation type to a push of
 * the matching page view model, with IsBusy set around the awaited push.
 */
using System;
using RALRIVEL.Config;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class MyBenefitsFuturePageViewModel : DraviRia.ViewModels.BaseMyBenefitsFuturePageViewModel, DalsaNor.Interfaces.IMyBenefitsFuturePageViewModel
    {
        #region IWCCViewModel
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region constructor
        public MyBenefitsFuturePageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) :
   base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }
        public MyBenefitsFuturePageViewModel()
        {
        }
        #endregion

        public override void refresh()
        {
            base.refresh();
            // Title is set after base.refresh so that the base cannot overwrite it; the lookup is
            // indexed by LangNum, so it needs an entry for the current language number.
            Title = Configuration.TextFutureFoodBalance[global::Config.BaseConfiguration.LangNum];
        }



        #region WCCPush implementation
        /*
    * This function organizes (WCCPush) the pushing of pages onto the navigation object
    * */

        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            // Compared by Value, so an equal NavigationType instance matches; a type matching no
            // branch navigates nowhere yet still toggles IsBusy.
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
                // EnableGroupResources is read fresh on every call and chooses between the group
                // and the plain resources page.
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

            // Runs only once the awaited push has completed.
            IsBusy = false;
        }

        #endregion
    }
}
