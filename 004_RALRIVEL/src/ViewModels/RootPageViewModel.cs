/*
 * Binds the root page to BaseRootPageViewModel under IRootPageViewModel and IViewModel. It adds no
 * state or behaviour: GetViewModel returns the instance itself, and both constructors defer to the
 * base, one with the full set of services and one without arguments.
 */
using RALRIVEL.Factories;
using Interfaces;
using RALRIVEL.Services;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class RootPageViewModel : BaseRootPageViewModel, IRootPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }
        public RootPageViewModel(INavigator navigator, 
                                 IService service,
                                 IDialogProvider dialogProvider,
                                 IViewFactory viewFactory,
                                 IThemeManager themeManager,
                                 IAnalyticsReport analyticsreport,
                                 IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public RootPageViewModel() : base()
        {
        }
    }
}
