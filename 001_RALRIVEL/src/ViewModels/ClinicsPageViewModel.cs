/*
 * Reuses the shared clinics page view model unchanged except for the page title. The title is set
 * to this app's locations-in-my-area text on every refresh.
 */
using DraviRia.Models;
using DalsaNor;
using Xamarin.Essentials;
using DalsaNor.Interfaces;
using SoldaRex;
using SoldaRex.Models;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using Core;
using RALRIVEL.Config;
namespace RALRIVEL.ViewModels
{
    public class ClinicsPageViewModel : DraviRia.ViewModels.BaseClinicsPageViewModel, IClinicsPageViewModel
    {
        public object GetViewModel() => this;

        public ClinicsPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public ClinicsPageViewModel()
        {
        }

        public override void refresh()
        {
            base.refresh();
            // Set after base.refresh() so this title, looked up by the current language number,
            // takes precedence over any title the base refresh assigns.
            Title = Configuration.TextRALRIVELLocationsInMyArea[global::Config.BaseConfiguration.LangNum];
        }
    }
}
