/*
 * Connects the signature detail page to navigation: WCCPush recognizes a single NavigationType,
 * SELECTAPLTYPENAVIGATION, and pushes SignatureDocumentPageViewModel while IsBusy is held true.
 * Everything else, including the service dependencies, comes from BaseSignatureDetailPageViewModel
 * through the forwarding constructors, and GetViewModel returns the instance.
 */
using Interfaces;
using Services;
using Factories;
using Enums;
using RALRIVEL.Models;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class SignatureDetailPageViewModel : BaseSignatureDetailPageViewModel, ISignatureDetailPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public SignatureDetailPageViewModel(INavigator navigator, 
                                               IService service,
                                               IDialogProvider dialogProvider,
                                               IViewFactory viewFactory,
                                               IThemeManager themeManager,
                                               IAnalyticsReport analyticsreport,
                                               IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { 
        }
        public SignatureDetailPageViewModel() : base()
        {
           
        }

        /// <summary>
        /// Any other Value leaves the navigation stack as it is, although IsBusy is still set and
        /// cleared. Because the method is async void, the caller cannot await the push.
        /// </summary>
        public async override void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.SELECTAPLTYPENAVIGATION.Value)
            {
               await _navigation.PushAsync<SignatureDocumentPageViewModel>();
            }
            IsBusy = false;
        }
    }
}
