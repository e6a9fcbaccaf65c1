/*
 * Sets up the root page's view model. The constructor keeps the injected navigator, view factory,
 * service and dialog provider, and sets the page title from a per-language configuration table. It
 * also subscribes to the "FBLogout" and "GoogleLogout" messages, and each of them marks the app
 * context as logged out and pops the root navigation stack back to its first page.
 */
using System;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using SoldaRex.Services;
using SoldaRex.Models;
using DraviRia.ServiceModels;
using Enums;
using Xamarin.Forms;
using DalsaNor.Interfaces;
using Config;


namespace DraviRia.ViewModels
{
	public class BaseRootPageViewModel : BaseViewModel
	{
        #region Constructors
        public BaseRootPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
			          : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
		{
			_navigation = navigator;
			_viewFactory = viewFactory;
			IConfiguration configuration = DependencyService.Get<IConfiguration>();
			
            // The array from GetStateRALRIVEL is indexed by BaseConfiguration.LangNum, so it needs
            // an entry for every language number that can be current.
            Title = configuration.GetStateRALRIVEL()[Config.BaseConfiguration.LangNum];
            _webservice = service;
            _dialogProvider = dialogProvider;
         
            MessagingCenter.Subscribe<string, string>("FBLogout", "FBLogout", (sender, arg) => {
                appContext.IsLoggedIn = false;
                appContext.RootNavigation.PopToRootAsync();

            }
                );

            MessagingCenter.Subscribe<string, string>("GoogleLogout", "GoogleLogout", (sender, arg) => {
                appContext.IsLoggedIn = false;
                appContext.RootNavigation.PopToRootAsync();

            }
                );



        }

        public BaseRootPageViewModel()
        {
        }
        #endregion
    }
}
