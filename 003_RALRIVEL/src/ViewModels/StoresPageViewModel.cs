/*
 * Store search view model that adds a localized search prompt and a navigation hook with no
 * navigation to BaseStoresPageViewModel, passing all its services to the base constructor.
 */
using Config;
using Enums;
using Factories;
using Interfaces;
using Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    public class StoresPageViewModel : BaseStoresPageViewModel, IStoresPageViewModel
    {
        #region "  Properties  "
        /// <summary>
        /// Returns this instance, so code that holds only IStoresPageViewModel can reach the
        /// concrete view model.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Reads this project's own Configuration array but indexes it with
        /// BaseConfiguration.LangNum, so that array needs an entry for every LangNum value.
        /// </summary>
        public string TextEnterAddressZipForSearch { get { return RALRIVEL.Config.Configuration.TextAddressZipForSearch[BaseConfiguration.LangNum]; } }
        #endregion

        #region "  Constructors  "
        public StoresPageViewModel(INavigator navigator,
                           IService service,
                           IDialogProvider dialogProvider,
                           IViewFactory viewFactory,
                           IThemeManager themeManager,
                           IAnalyticsReport analyticsreport,
                           IAppContext appContext
                           )
            : base(navigator,
                    service,
                    dialogProvider,
                    viewFactory,
                    themeManager,
                    analyticsreport,
                    appContext
                    )
        {

        }

        public StoresPageViewModel()
        {

        }
        #endregion

        #region "  Methods  "
        /// <summary>
        /// Handles no navigation type: IsBusy is set and cleared at once, so a binding sees at most
        /// a brief busy change.
        /// </summary>
        public override void WCCPush(NavigationType type)
        {
            IsBusy = true;
            IsBusy = false;
        }
        #endregion
    }
}
