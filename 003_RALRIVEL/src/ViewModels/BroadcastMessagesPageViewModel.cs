/*
 * Exposes the shared broadcast messages view model as the RALRIVEL
 * IBroadcastMessagesPageViewModel; besides its constructors it adds only GetViewModel, which hands
 * back the instance itself.
 */
using DraviRia.Extensions;
using Enums;
using Factories;
using Interfaces;
using Newtonsoft.Json;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL;

namespace RALRIVEL.ViewModels
{
    public class BroadcastMessagesPageViewModel : DraviRia.ViewModels.BaseBroadcastMessagesPageViewModel, IBroadcastMessagesPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Passes all seven services unchanged to the base; the parameterless constructor below
        /// supplies none.
        /// </summary>
        public BroadcastMessagesPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public BroadcastMessagesPageViewModel() : base()
        {
        }
    }
}
