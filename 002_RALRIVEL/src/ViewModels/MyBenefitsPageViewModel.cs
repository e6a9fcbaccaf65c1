/*
 * Acts as the navigation hub for the main benefits page and adds an EBT account command. WCCPush
 * maps seven NavigationType values, compared by Value, to the view models it pushes, including the
 * future-months, UPC scan and APL brand detail pages. ManageEBTAccountCommand logs an analytics
 * event and then goes through WCCPush with MANAGEEBTACCOUNTNAVIGATION, so the EBT page is reached
 * by the same route and the same IsBusy handling as the other targets.
 */
using System;
using Enums;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using DraviRia.ViewModels;
using ViewModels;
using Xamarin.Forms;
using System.Windows.Input;

namespace RALRIVEL.ViewModels
{
  public class MyBenefitsPageViewModel : BaseMyBenefitsPageViewModel, IMyBenefitsPageViewModel
   {
        public object GetViewModel()
        {
            return this;
        }

    #region Construction

        public MyBenefitsPageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
         : base (navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }

        public MyBenefitsPageViewModel()
        { }

    #endregion

    /// <summary>
    /// The checks run in order and the first match wins. Unmatched types push nothing but still set
    /// and clear IsBusy.
    /// </summary>
    public async override void WCCPush(NavigationType type)
     {
      IsBusy = true;
            // MYBENEFITSMONTHSNAVIGATION opens MyBenefitsFuturePageViewModel.
            if (type.Value == NavigationType.MYBENEFITSMONTHSNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<MyBenefitsFuturePageViewModel>();
            }
            else if (type.Value == NavigationType.UPCSCANNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<UPCScanPageViewModel>();
            }
            else if (type.Value == NavigationType.MYBENEFITDETAILNAVIGATION.Value)
            {
                // MYBENEFITDETAILNAVIGATION opens MyBenefitsAPLBrandPageViewModel, whose own
                // WCCPush then handles onward navigation.
                var page = await _navigation.PushAsync<MyBenefitsAPLBrandPageViewModel>();
            }
            else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
            }
            else if (type.Value == NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == NavigationType.SIGNUPNAVIGATION.Value)
            {
                var page = await _navigation.PushAsync<RegisterPageViewModel>();
            }
            else if (type.Value == NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
            {
                // This is the branch OnManageEBTAccountCommand reaches.
                var page = await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
            }
            // Runs after the awaited push completes, or at once when nothing matched.
            IsBusy = false;
     }

     #region Properties

        /// <summary>
        /// A fresh Command is built on every property read, and its body runs synchronously until
        /// WCCPush first awaits.
        /// </summary>
        public ICommand ManageEBTAccountCommand => new Xamarin.Forms.Command(async () =>
        {
            OnManageEBTAccountCommand();
        });

        #endregion

        public void OnManageEBTAccountCommand()
        {
            // The event label always comes from entry 0 of TextAddCard, whatever the current
            // language; the logging happens before navigation starts.
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextAddCard[0], "OnManageEBTCardCommand");
            WCCPush(NavigationType.MANAGEEBTACCOUNTNAVIGATION);
        }
   }
}
