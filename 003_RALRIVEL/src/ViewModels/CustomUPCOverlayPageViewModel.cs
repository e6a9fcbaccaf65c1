/*
 * Gives the custom UPC overlay page a RALRIVEL view model whose only added behaviour is navigating
 * to the UPC scan page.
 */
using System;
using DraviRia.Extensions;
using Enums;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL;

namespace RALRIVEL.ViewModels
{
    public class CustomUPCOverlayPageViewModel : DraviRia.ViewModels.BaseCustomUPCOverlayPageViewModel, ICustomUPCOverlayPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public CustomUPCOverlayPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public CustomUPCOverlayPageViewModel() : base()
        {
        }

        /// <summary>
        /// Only UPCSCANNAVIGATION pushes a page, and it requests the RALRIVEL UPCScanPageViewModel
        /// rather than a base type; every other type just sets IsBusy on and back off.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.UPCSCANNAVIGATION.Value)
            {
                await _navigation.PushAsync<UPCScanPageViewModel>();
            }
            IsBusy = false;
        }
	}
}
