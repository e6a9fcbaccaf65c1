/*
 * Extends the shared UPC overlay view model so that a UPC-scan navigation request opens this app's
 * UPCScanPageViewModel page; any other navigation type pushes nothing here. IsBusy is raised while
 * the request is handled and lowered afterwards.
 */
using Core;
using DraviRia.Extensions;
using DalsaNor;
using ExtendedViews;
using DalsaNor.Interfaces;
using SoldaRex;
using SoldaRex.Models;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class CustomUPCOverlayPageViewModel : DraviRia.ViewModels.BaseCustomUPCOverlayPageViewModel, ICustomUPCOverlayPageViewModel
    {
        public object GetViewModel() => this;

        public CustomUPCOverlayPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public CustomUPCOverlayPageViewModel()
        {
        }

        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;

            // Both the requested type and UPCSCANNAVIGATION are converted to WCCEnum and compared
            // by their Value, so only a matching value leads to the push.
            if (((Enums.WCCEnum)type).Value == ((Enums.WCCEnum)Enums.NavigationType.UPCSCANNAVIGATION).Value)
            {
                await _navigation.PushAsync<UPCScanPageViewModel>(null);
            }

            IsBusy = false;
        }
    }
}
