/*
 * Binds the shared change password view model to IChangePasswordPageViewModel without adding
 * behaviour; GetViewModel returns this same object for callers that hold only the interface.
 */
using Base.ViewModels;
using Enums;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL;

namespace RALRIVEL.ViewModels
{
    public class ChangePasswordPageViewModel : DraviRia.ViewModels.BaseChangePasswordPageViewModel, IChangePasswordPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }


        /// <summary>
        /// Forwards every injected service to the base constructor in the same order.
        /// </summary>
        public ChangePasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public ChangePasswordPageViewModel() : base()
        {
        }
	}
}
