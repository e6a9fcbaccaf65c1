/*
 * Scan-page view model whose own logic is navigation out of the page. WCCPush compares the
 * requested type's Value with two NavigationType entries and pushes the matching page view model,
 * keeping IsBusy true across the push. refresh only defers to the base.
 */
using System;
using Autofac;
using Config;
using Enums;
using Factories;
using Interfaces;
using MvvmHelpers;
using Services;
using Xamarin.Forms;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class UPCScanPageViewModel : BaseUPCScanPageViewModel, IUPCScanPageViewModel
    {
        public object GetViewModel() => this;

        public UPCScanPageViewModel(
            INavigator navigator,
            IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(
            navigator,
            service,
            dialogProvider,
            viewFactory,
            themeManager,
            analyticsreport,
            appContext)
        {
        }

        public override void refresh()
        {
            base.refresh();
        }
        public UPCScanPageViewModel()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            // The two checks are independent ifs. A type that matches neither pushes nothing, and
            // IsBusy still returns to false.
            if (type.Value == (NavigationType.SUBMITUPCNAVIGATION).Value)
                await _navigation.PushAsync<SubmitUPCPageViewModel>();
            if (type.Value == (NavigationType.CUSTOMZXINGUPCSCANNAVIGATION).Value)
                await _navigation.PushAsync<CustomUPCOverlayPageViewModel>();
            IsBusy = false;
        }
    }
}
