/*
 * A view model for the OTP verification page that takes its titles from language-indexed
 * configuration tables and resets them whenever a "Refresh" message arrives through Xamarin.Forms
 * MessagingCenter.
 */
using System;
namespace DraviRia.ViewModels
{
    public class BaseOTPVerifyPageViewModel : BaseViewModel
    {
        public BaseOTPVerifyPageViewModel()
        {
        }

        public BaseOTPVerifyPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager,
            DalsaNor.Interfaces.IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Title comes from the TextEmail table until refresh runs, which switches it to the
            // TextAddCard entry.
            Title = Config.BaseConfiguration.TextEmail[Config.BaseConfiguration.LangNum];

            // Refresh when we call the message center to.
            Xamarin.Forms.MessagingCenter.Unsubscribe<string, string>("Refresh", "BaseOTPVerifyPageViewModel");
            Xamarin.Forms.MessagingCenter.Unsubscribe<string, string>("Refresh", "BaseOTPVerifyPageViewModelCleanup");
            // Both subscriber keys are string literals shared by every instance, so unsubscribing
            // them first leaves only the newest instance's handlers registered.
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Refresh", "BaseOTPVerifyPageViewModel", (sender, arg) => { refresh(); });
            Xamarin.Forms.MessagingCenter.Subscribe<string, string>("Refresh", "BaseOTPVerifyPageViewModelCleanup", (sender, arg) => { cleanup(); });
        }

        public override void refresh()
        {
            // Index 0 is fixed, so FaTitle ignores LangNum.
            FaTitle = Config.BaseConfiguration.TextAddCard[0];
            base.refresh();
            // Set after base.refresh returns, so it replaces any Title the base call sets.
            Title = Config.BaseConfiguration.TextAddCard[Config.BaseConfiguration.LangNum];
        }

        void cleanup()
        {
        }
    }
}
