/*
 * Supplies the broadcast-messages page view model. All behaviour comes from the shared base class;
 * this class adds only GetViewModel, which returns the instance itself, and two constructors. The
 * full one hands the navigator, service, dialog, view factory, theme, analytics and app context
 * straight to the base.
 */
using DraviRia.Models;
using DalsaNor;
using Xamarin.Essentials;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class BroadcastMessagesPageViewModel : DraviRia.ViewModels.BaseBroadcastMessagesPageViewModel, IBroadcastMessagesPageViewModel
    {
        /// <summary>
        /// Returns the instance itself, so callers holding the interface reach the concrete view
        /// model.
        /// </summary>
        public object GetViewModel() => this;

        public BroadcastMessagesPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public BroadcastMessagesPageViewModel()
        {
        }
    }
}
