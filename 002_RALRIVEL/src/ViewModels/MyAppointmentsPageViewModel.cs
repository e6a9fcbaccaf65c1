/*
 * Adds a route from the appointments page to the EBT account page. ManageEBTAccountCommand calls
 * OnManageEBTAccountCommand, which logs an analytics event and then calls WCCPush, which pushes
 * ManageEBTAccountPageViewModel while IsBusy is true.
 */
using System;
using Enums;
using ViewModels;
using Xamarin.Forms;
using System.Windows.Input;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
  public class MyAppointmentsPageViewModel : BaseMyAppointmentsPageViewModel, IMyAppointmentsPageViewModel
  {
        public object GetViewModel()
        {
            return this;
        }

    #region Construction

        public MyAppointmentsPageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
         : base (navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }

        public MyAppointmentsPageViewModel()
        { }

    #endregion

     /// <summary>
     /// Async void, so callers cannot await it. Navigation types are matched by their Value, and
     /// any type other than MANAGEEBTACCOUNTNAVIGATION only switches IsBusy on and off.
     /// </summary>
     public async override void WCCPush(NavigationType type)
     {
      IsBusy = true;
      if (type.Value == NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
      {
        var page = await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
      }
      IsBusy = false;
     }


     /// <summary>
     /// A new Command is created on each read; the lambda awaits nothing, so it runs straight
     /// through to WCCPush's first await.
     /// </summary>
     public ICommand ManageEBTAccountCommand => new Xamarin.Forms.Command(async () =>
     {
      OnManageEBTAccountCommand();
     });

     public void OnManageEBTAccountCommand()
     {
            // Always uses entry 0 of TextAddCard, whatever the current language index, together
            // with a fixed method name.
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextAddCard[0], "OnManageEBTCardCommand");
            WCCPush(NavigationType.MANAGEEBTACCOUNTNAVIGATION);
        }



   }
}
