/*
 * Concrete resources page view model that implements IWICResourcesPageViewModel on top of
 * BaseRALRIVELResourcesPageViewModel. It adds only the GetViewModel accessor and two constructors
 * that hand everything to the base class.
 */
using Factories;
using Interfaces;
using ModalCore;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Thin concrete page model. All behaviour comes from BaseRALRIVELResourcesPageViewModel.
    /// </summary>
    public class RALRIVELResourcesPageViewModel : DraviRia.ViewModels.BaseRALRIVELResourcesPageViewModel, IWICResourcesPageViewModel
    {
        #region IViewModel Members
        /// <summary>
        /// Returns the instance itself, so callers holding only the interface get the bindable view
        /// model object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region IMainViewModel Members
        #endregion

        #region Constructor
        /// <summary>
        /// Forwards all seven dependencies unchanged and in the same order to the base constructor.
        /// </summary>
        public RALRIVELResourcesPageViewModel(INavigator navigator,      // Navigation provider
                             IService service,        // MobileClient service
                             IDialogProvider dialogProvider,      // Alert dialog provider
                             IViewFactory viewFactory,         // View factory
                             IThemeManager themeManager,       // Theme provider
                             IAnalyticsReport analyticsreport, // Analytic provider
                             IAppContext appContext)
            :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        /// <summary>
        /// No services are passed here, so the base class is built through its own parameterless
        /// constructor.
        /// </summary>
        public RALRIVELResourcesPageViewModel()
        {
        }
        #endregion
    }


}
