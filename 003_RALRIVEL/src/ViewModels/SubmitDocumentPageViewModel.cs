/*
 * Document submission view model that passes its services to BaseSubmitDocumentPageViewModel and
 * exposes itself through ISubmitDocumentPageViewModel, with navigation requests left unhandled.
 */
using Enums;
using Factories;
using Interfaces;
using Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    public class SubmitDocumentPageViewModel : BaseSubmitDocumentPageViewModel, ISubmitDocumentPageViewModel
    {
        #region "  Properties  "
        /// <summary>
        /// Returns this instance for callers that hold only the interface.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region "  Constructors  "
        public SubmitDocumentPageViewModel(INavigator navigator,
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
        #endregion

        #region "  Methods  "
        /// <summary>
        /// Empty override: any navigation request routed through WCCPush does nothing here, and
        /// IsBusy is not changed.
        /// </summary>
        public override void WCCPush(NavigationType type)
        {
        }
        #endregion
    }
}
