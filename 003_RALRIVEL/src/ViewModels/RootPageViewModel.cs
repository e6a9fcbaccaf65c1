/*
 * Root page view model that adds only a GetViewModel accessor and the two constructors to
 * BaseRootPageViewModel.
 */
using DalsaNor.Interfaces;
using Factories;
using Interfaces;
using DraviRia.ViewModels;
using Services;

namespace RALRIVEL.ViewModels
{
    public class RootPageViewModel : BaseRootPageViewModel, IRootPageViewModel
    {
        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Passes all seven services to the base class unchanged.
        /// </summary>
        public RootPageViewModel(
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
        public RootPageViewModel()
        {
        }
    }
}
