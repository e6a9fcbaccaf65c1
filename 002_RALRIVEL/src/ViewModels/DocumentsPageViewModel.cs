/*
 * Adds a route from the documents view model to the card account management page.
 * ManageEBTAccountCommand calls OnManageEBTAccountCommand, which logs an analytics event and then
 * calls WCCPush. WCCPush pushes ManageEBTAccountPageViewModel while IsBusy is set.
 */
using Config;
using Enums;
using Factories;
using Interfaces;
using Services;
using System.Windows.Input;
using SoldaRex.Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class DocumentsPageViewModel : BaseDocumentsPageViewModel, IDocumentsPageViewModel
    {
        #region IWCCViewModel NonImplementation
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        public DocumentsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public DocumentsPageViewModel() : base()
        {
        }

        /// <summary>
        /// Only the card management page is pushed; any other type sets and clears IsBusy at once.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            base.IsBusy = true;
            if (type.Value == NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
            {
                await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
            }
            base.IsBusy = false;
        }
        public ICommand ManageEBTAccountCommand
        {
            get
            {
                // Each read of the property builds a fresh Command that wraps the handler.
                return new Command(async () =>
                {
                    OnManageEBTAccountCommand();
                });
            }
        }
        public void OnManageEBTAccountCommand()
        {
            // The event is filed under the first entry of BaseConfiguration.TextAddCard.
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnManageEBTCardCommand");
            // Unlike the broadcast messages page, no logged-in check guards this push, so
            // navigation happens for every caller.
            WCCPush(NavigationType.MANAGEEBTACCOUNTNAVIGATION);
        }
    }
}
