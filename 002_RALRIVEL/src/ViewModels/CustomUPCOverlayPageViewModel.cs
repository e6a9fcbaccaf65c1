/*
 * Overlay view model for the custom UPC flow. Beyond the base class, its only behaviour is
 * WCCPush, which pushes the UPC scan page for the UPC scan navigation type and does nothing else
 * for other types.
 */
using Enums;
using Interfaces;
using Services;
using System;
using ViewModels;
using Xamarin.Forms;
using Factories;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;

namespace RALRIVEL.ViewModels
{
    public class CustomUPCOverlayPageViewModel : BaseCustomUPCOverlayPageViewModel, ICustomUPCOverlayPageViewModel
    {
        #region IWCCViewModel NonImplementation
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        public CustomUPCOverlayPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public CustomUPCOverlayPageViewModel() : base()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            // IsBusy stays true while the push is awaited. For any other type, it is set and
            // cleared with no navigation between.
            base.IsBusy = true;
            if (type.Value == NavigationType.UPCSCANNAVIGATION.Value)
            {
                await _navigation.PushAsync<UPCScanPageViewModel>();
            }
            base.IsBusy = false;
        }
    }
}
