/*
 * Provides the forgot-password page view model by inheriting the shared base class. It adds a
 * self-returning GetViewModel, constructors that forward the injected services to the base, and a
 * refresh override that only calls the base.
 */
using DraviRia.Models;
using DalsaNor;
using Xamarin.Essentials;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using SoldaRex.Models;
using DraviRia.Extensions;
using Core;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class ForgotPasswordPageViewModel : DraviRia.ViewModels.BaseForgotPasswordPageViewModel, IForgotPasswordPageViewModel
    {
        public object GetViewModel() => this;

        public ForgotPasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public ForgotPasswordPageViewModel()
        {
        }

        /// <summary>
        /// Adds nothing to the base refresh.
        /// </summary>
        public override void refresh()
        {
            base.refresh();
        }
    }
}
