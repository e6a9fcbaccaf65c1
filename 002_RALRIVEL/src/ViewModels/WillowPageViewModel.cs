/*
 * A page view model that turns navigation requests into pushes of specific page view models, and
 * offers a close command that behaves differently depending on login state. WCCPush matches the
 * incoming NavigationType against known constants and pushes the matching page through the
 * inherited _navigation, holding IsBusy true while it awaits. CloseCommand either sends the root
 * page to the home menu or pops the current page.
 */
using System;
using System.Windows.Input;
using Autofac;
using DalsaNor.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using SoldaRex.Services;
using DraviRia.ViewModels;
using Enums;
using Services;
using Interfaces;
using Factories;

namespace RALRIVEL.ViewModels
{
    public class WillowPageViewModel : BaseWillowPageViewModel, IMyBenefitsAPLBrandPageViewModel
    {
        #region Constructors
        /// <summary>
        /// Returns the instance itself, so callers holding only the interface can get at the view
        /// model object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        public WillowPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider,
            IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }


        /// <summary>
        /// Parameterless constructor: no services are passed to the base here.
        /// </summary>
        public WillowPageViewModel() { }
        #endregion Constructors

        #region Override Methods
        /// <summary>
        /// Matching is by Value rather than by reference, so any NavigationType carrying a matching
        /// Value selects that page. A type matching none of the seven branches pushes nothing and
        /// only toggles IsBusy on and off.
        /// </summary>
        public override async void WCCPush(NavigationType type)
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
            else if (type.Value == NavigationType.MENUNAVIGATION.Value)
            {
                await _navigation.PushAsync<MenuPageViewModel>();
            }
            IsBusy = false;
        }
        #endregion Override Methods

        #region Navigation Command

        /// <summary>
        /// This expression-bodied property builds a new Command on every read.
        /// </summary>
        public ICommand CloseCommand =>
           new Command(() =>
           {
               if (_iAppContext.IsLoggedIn)
               {
                   _iAppContext?.RootPage?.NavigateToMenuPageAsync(MenuType.HOME);
               }
               else
               {
                   // PopAsync is not awaited, so the command returns before the pop finishes.
                   _navigation.PopAsync();
               }
           });

        #endregion
    }
}
