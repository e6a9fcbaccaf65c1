/*
 * Passes every dependency it receives straight to the shared home-page base view model. Its one
 * addition, GetViewModel, returns the instance itself.
 */
using DraviRia.Extensions;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class HomePageViewModel : DraviRia.ViewModels.BaseHomePageViewModel, IHomePageViewModel
    {   
        public object GetViewModel()
        {
            return this;
        }

        public HomePageViewModel(Services.INavigator navigator,
                     IService service, global::Interfaces.IDialogProvider dialogProvider,
                     Factories.IViewFactory viewFactory,
                     global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport,
                                  global::Interfaces.IAppContext appContext)
                     : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }
        /// <summary>
        /// The parameterless constructor hands no services to the base class. The base's own
        /// parameterless constructor runs instead.
        /// </summary>
        public HomePageViewModel() { }
        
    }
}
