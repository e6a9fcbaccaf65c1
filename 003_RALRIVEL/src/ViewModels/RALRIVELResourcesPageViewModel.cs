/*
 * Resources page view model that adds almost nothing to its base. It hands itself back through
 * GetViewModel and overrides WCCPush. That override sets IsBusy and clears it again at once
 * without pushing any page, so navigation requests of any type lead nowhere from here.
 */
using Autofac;
using Config;
using Enums;
using Factories;
using Interfaces;
using Services;
using Xamarin.Forms;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class RALRIVELResourcesPageViewModel : BaseRALRIVELResourcesPageViewModel, IWICResourcesPageViewModel
    {
        public object GetViewModel() => this;


        public RALRIVELResourcesPageViewModel(
            INavigator navigator,
            IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        /// <summary>
        /// Used without dependencies; it relies on the base's own parameterless constructor.
        /// </summary>
        public RALRIVELResourcesPageViewModel()
        {
        }


        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            IsBusy = false;
        }
    }
}
