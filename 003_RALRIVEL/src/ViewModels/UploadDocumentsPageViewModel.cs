/*
 * Upload-documents view model whose one piece of logic is WCCPush. For the NAVIGATEToSubmitDocPage
 * type it pushes the submit-document page, keeping IsBusy true until the push completes.
 */
using System;
using Autofac;
using Config;
using Enums;
using Factories;
using Interfaces;
using Services;
using Xamarin.Forms;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    public class UploadDocumentsPageViewModel : BaseUploadDocumentsPageViewModel, IUploadDocumentsPageViewModel
    {
        public object GetViewModel() => this;

        public UploadDocumentsPageViewModel(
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

        public UploadDocumentsPageViewModel()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            // Matching is by Value alone. Any other navigation type pushes nothing, and IsBusy is
            // still reset afterwards.
            if (type.Value == (NavigationType.NAVIGATEToSubmitDocPage).Value)
                await _navigation.PushAsync<SubmitDocumentPageViewModel>();
            IsBusy = false;
        }
    }
}
