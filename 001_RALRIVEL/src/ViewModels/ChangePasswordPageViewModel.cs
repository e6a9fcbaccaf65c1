/*
 * Handles the change-password action on top of the shared base page view model. It sends a
 * change-password web request and then tells the user whether it worked. On success it drops any
 * stored login password and blanks the three password fields. On a null response it shows the
 * configured failure text instead. Every user-facing string is picked from an array indexed by the
 * current language number.
 */
using System;
using System.Collections.Generic;
using DalsaNor;
using Xamarin.Essentials;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using SoldaRex.Models;
using DraviRia.Extensions;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using Xamarin.Forms;
using Enums;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class ChangePasswordPageViewModel : DraviRia.ViewModels.BaseChangePasswordPageViewModel, IChangePasswordPageViewModel
    {
        public object GetViewModel() => this;

        public ChangePasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
            IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }
        public ChangePasswordPageViewModel()
        {
        }

        public override async void ChangePassword()
        {
            // Only a null result is treated as failure; any non-null response, whatever it holds,
            // takes the success branch below.
            var ws_response = await ProcessUserWebServiceRequest(WebServiceRequestType.CHANGEPASSWORD);

            if (ws_response != null)
            {
                await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextSuccess[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextPasswordChangedSuccessfully[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);

                // The remembered login password no longer matches the new one, so it is removed,
                // but only when something is stored.
                if (global::Config.BaseConfiguration.GetStoredValue("login.Password") != null)
                {
                    global::Config.BaseConfiguration.SetStoredValue("login.Password", null);
                }

                //clean fields
                this.CurrentPassword = "";
                this.ConfirmPassword = "";
                this.Password = "";
            }
            else
            {
                // The failure text comes from the IConfiguration implementation resolved through
                // DependencyService, while the title and button texts come from BaseConfiguration.
                var config = DependencyService.Get<global::Interfaces.IConfiguration>();
                await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextFailure[global::Config.BaseConfiguration.LangNum], config.GetChangePasswordIsFailed()[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// Adds nothing to the base refresh.
        /// </summary>
        public override void refresh()
        {
            base.refresh();
        }
    }
}
