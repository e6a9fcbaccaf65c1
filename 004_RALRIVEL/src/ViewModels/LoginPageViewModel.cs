/*
 * Adds page navigation on top of BaseLoginPageViewModel, to which the constructor passes every
 * service. WCCPush checks the navigation type against each known value in turn and pushes the view
 * model for the first match. IsBusy stays true until that push completes.
 */
using System;
using Interfaces;
using Services;
using DraviRia.ViewModels;
using SoldaRex.Services;
using Factories;
using DalsaNor.Interfaces;

namespace RALRIVEL.ViewModels
{
    public class LoginPageViewModel : BaseLoginPageViewModel,ILoginPageViewModel
    {
        #region page members
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Takes IService rather than the IWICService used by the lesson view models, and hands all
        /// dependencies to the base constructor.
        /// </summary>
        public LoginPageViewModel(INavigator navigator, IService service,
                IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport,IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager,analyticsreport,appContext)
        {
        }

        public LoginPageViewModel()
        {

        }
        #endregion

        #region Navigations

        /// <summary>
        /// Types are compared by their Value. A type with no match pushes nothing and only toggles
        /// IsBusy.
        /// </summary>
        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            if (type.Value == Enums.NavigationType.CLINICSNAVIGATION.Value)
                await _navigation.PushAsync<ClinicsPageViewModel>();
            else if (type.Value == Enums.NavigationType.STORESNAVIGATION.Value)
                await _navigation.PushAsync<StoresPageViewModel>();
            else if (type.Value == Enums.NavigationType.SETTINGSNAVIGATION.Value)
                await _navigation.PushAsync<SettingsPageViewModel>();
            else if (type.Value == Enums.NavigationType.WICRESOURCESNAVIGATION.Value)
                await _navigation.PushAsync<RALRIVELGroupResourcesPageViewModel>();
            else if (type.Value == Enums.NavigationType.FORGOTPASSWORDNAVIGATION.Value)
                await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            else if (type.Value == Enums.NavigationType.SIGNUPNAVIGATION.Value)
                await _navigation.PushAsync<RegisterPageViewModel>();
            else if (type.Value == Enums.NavigationType.FACEBOOKNONAUTHNAVIGATION.Value)
                await _navigation.PushAsync<FacebookNonAuthPageViewModel>();
            IsBusy = false;
        }
        #endregion
    }
}
