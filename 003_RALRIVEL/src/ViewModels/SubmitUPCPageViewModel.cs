/*
 * View model for submitting a food item. It adds no behaviour of its own: the injected services go
 * to BaseSubmitUPCPageViewModel, and the instance can hand itself out through GetViewModel.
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
    /// <summary>
    /// Submit food item page view model; the photo steps and the submission come from
    /// BaseSubmitUPCPageViewModel.
    /// </summary>
    public class SubmitUPCPageViewModel : BaseSubmitUPCPageViewModel
    {
        #region "  Properties  "
        /// <summary>
        /// Returns this same instance, typed as object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region "  Constructors  "
        /// <summary>
        /// Forwards every dependency to the base constructor in the same order and sets nothing
        /// else.
        /// </summary>
        public SubmitUPCPageViewModel(INavigator navigator,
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

        /// <summary>
        /// Runs the base class's parameterless constructor implicitly, so no services are passed
        /// in.
        /// </summary>
        public SubmitUPCPageViewModel()
        {

        }
        #endregion
    }
}
