/*
 * View model for the signature document screen that hands all of its dependencies to the base
 * class and returns itself from GetViewModel. Its navigation override pushes no page for any type.
 */
using Config;
using Enums;
using global::Interfaces;
using ViewModels;
using DraviRia;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;
namespace RALRIVEL.ViewModels
{
	public class SignatureDocumentPageViewModel : BaseSignatureDocumentPageViewModel, IWCCViewModel, ISignatureDocumentPageViewModel
	{
		public SignatureDocumentPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
		{
		
		}
		public SignatureDocumentPageViewModel()
		{
		
		}

		public object GetViewModel()
		{
			return this;
		}

		public override void WCCPush(Enums.NavigationType type)
		{
			// IsBusy is back to false when the method returns, since nothing runs between the two
			// assignments.
			IsBusy = true;
		
			IsBusy = false;
			
		}
	}
}
