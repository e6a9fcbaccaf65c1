/*
 * Menu page view model that adds nothing over the shared base menu view model except a public
 * GetViewModel returning the instance itself. The constructor forwards every injected service
 * unchanged to the base, and the parameterless one supplies none.
 */
using DalsaNor.Interfaces;

namespace RALRIVEL.ViewModels
{
    using Interfaces = global::Interfaces;

    public class MenuPageViewModel : DraviRia.ViewModels.BaseMenuPageViewModel, IMenuPageViewModel
    {
        public MenuPageViewModel(Services.INavigator navigator,
        SoldaRex.Services.IService service,
        Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
        Interfaces.IThemeManager themeManager,
        IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext) :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public MenuPageViewModel()
        {

        }

        #region Overrides
        public object GetViewModel()
        {
            return this;
        }
        #endregion


    }
}
