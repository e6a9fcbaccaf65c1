/*
 * Adds a path from the broadcast messages view model to the card account management page.
 * ManageEBTAccountCommand runs OnManageEBTAccountCommand, which logs an analytics event. Only for
 * a logged-in user, it then calls WCCPush, which pushes ManageEBTAccountPageViewModel while IsBusy
 * is set.
 */
using System;
using System.Windows.Input;
using Enums;
using Interfaces;
using Services;
using ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;
using Factories;
using SoldaRex.Services;
using DraviRia.ViewModels;
using Models;
using Config;

namespace RALRIVEL.ViewModels
{
    public class BroadcastMessagesPageViewModel : BaseBroadcastMessagesPageViewModel, IBroadcastMessagesPageViewModel
    {
        #region IWCCViewModel NonImplementation
        public object GetViewModel()
        {
            return this;
        }

        #endregion

        public BroadcastMessagesPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public BroadcastMessagesPageViewModel() : base()
        {
        }

        public override async void WCCPush(NavigationType type)
        {
            // IsBusy is cleared only after the push is awaited. Because the method is async void,
            // callers cannot await it and get control back at the first yielding await.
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
                // Each read of the property builds a new Command, and the handler runs the
                // synchronous method directly.
                return new Command(async () =>
                {
                    OnManageEBTAccountCommand();
                });
            }
        }
        public void OnManageEBTAccountCommand()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnManageEBTCardCommand");
            // Users who are signed out still get the analytics event logged but are not navigated
            // anywhere.
            if (_iAppContext.IsLoggedIn)
            {
                WCCPush(NavigationType.MANAGEEBTACCOUNTNAVIGATION);
            }
        }
    }
}
