/*
 * Settings page view model that adds only a GetViewModel accessor and the two constructors to
 * BaseSettingsPageViewModel.
 */
using DalsaNor.Interfaces;
using Factories;
using Interfaces;
using DraviRia.ViewModels;
using Services;

namespace RALRIVEL.ViewModels
{
    public class SettingsPageViewModel : BaseSettingsPageViewModel, ISettingsPageViewModel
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
        /// Passes all seven services to the base class unchanged; nothing is stored here.
        /// </summary>
        public SettingsPageViewModel(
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
        public SettingsPageViewModel()
        {
        }
    }
}
