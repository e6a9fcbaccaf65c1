/*
 * View model for the signature page that sends navigation requests to one of three page view
 * models and exposes a command for managing an EBT account. The command logs an analytics event,
 * then calls WCCPush with the manage-account type.
 */
using Config;
using Enums;
using global::Interfaces;
using System;
using System.Windows.Input;
using ViewModels;
using DraviRia;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;
namespace RALRIVEL.ViewModels
{
	public class SignaturePageViewModel : BaseSignaturePageViewModel, IWCCViewModel, ISignaturePageViewModel
	{
		public SignaturePageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
		{

		}
		public SignaturePageViewModel()
		{

		}

		public object GetViewModel()
		{
			return this;
		}

		/// <summary>
		/// Being async void, it returns to its caller at the first await, so
		/// OnManageEBTAccountCommand finishes before the push does.
		/// </summary>
		public override async void WCCPush(NavigationType type)
		{
			IsBusy = true;
			// Types are matched by their Value, not by reference. Any type other than these three
			// pushes nothing and only toggles IsBusy.
			if (type.Value == NavigationType.SELECTAPLTYPENAVIGATION.Value)
			{
				await _navigation.PushAsync<SignatureDetailPageViewModel>();
			}
			else if(type.Value == NavigationType.SHOWDOCUMENTNAVIGATION.Value)
			{
				await _navigation.PushAsync<SignatureDocumentPageViewModel>();
			}
			else if (type.Value == NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
			{
				await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
			}
			// This runs only after the awaited push completes, so IsBusy stays true during the
			// push.
			IsBusy = false;

		}

		#region ICommands

		public ICommand ManageEBTAccountCommand
		{
			get
			{

				// Each read of the property builds a new Command, and the handler runs
				// synchronously inside its lambda.
				return new Command(async () =>
				{
					OnManageEBTAccountCommand();
				});
			}
		}

		public void OnManageEBTAccountCommand()
		{
			// The first element of BaseConfiguration.TextAddCard is read, so that array must not
			// be empty.
			_iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnManageEBTCardCommand");
			WCCPush(NavigationType.MANAGEEBTACCOUNTNAVIGATION);
		}

		#endregion
	}
}
