/*
 * Adapts BaseRedemptionDashboardPageViewModel to IViewModel without adding behaviour: both
 * constructors delegate to the base, and GetViewModel returns the instance itself.
 */
using Interfaces;
using Services;
using Factories;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using DraviRia.ViewModels;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class RedemptionDashboardPageViewModel : BaseRedemptionDashboardPageViewModel, IRedemptionDashboardPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }
        /// <summary>
        /// The injecting overload forwards the navigator, service, dialog provider, view factory,
        /// theme manager, analytics and app context in the same order the base constructor takes
        /// them.
        /// </summary>
        public RedemptionDashboardPageViewModel(INavigator navigator, 
                                                IService service,
                                                IDialogProvider dialogProvider,
                                                IViewFactory viewFactory,
                                                IThemeManager themeManager,
                                                IAnalyticsReport analyticsreport,
                                                IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public RedemptionDashboardPageViewModel() : base()
        {
        }


    }
}
