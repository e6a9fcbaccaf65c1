/*
 * Customises the shared home page view model for this app. On refresh it renames three menu
 * entries from language-indexed text, and the fifth entry switches between IBCLC and grocers
 * depending on a configuration flag. It then raises change notifications for all six menu image
 * URLs so bound images reload. It also builds a greeting from the user's upper-cased name and a
 * spaced EBT card number.
 */
using System;
using DalsaNor;
using Xamarin.Essentials;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using SoldaRex.Models;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using Xamarin.Forms;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class HomePageViewModel : DraviRia.ViewModels.BaseHomePageViewModel, IHomePageViewModel
    {
        public object GetViewModel() => this;

        public HomePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public HomePageViewModel()
        {
        }
       
        public override void refresh()
        {
            base.refresh();
            // Resolved through DependencyService on every refresh; only its EnableIBCLC flag is
            // read below.
            var configuration = DependencyService.Get<global::Interfaces.IConfiguration>();

            HomePageMenu2Title = Configuration.TextFoodBalance[global::Config.BaseConfiguration.LangNum];
            HomePageMenu4Title = Configuration.TextRALRIVELLocations[global::Config.BaseConfiguration.LangNum];
            // When EnableIBCLC is true the fifth menu shows the IBCLC text from BaseConfiguration,
            // otherwise this app's grocers text.
            HomePageMenu5Title = configuration.EnableIBCLC ? global::Config.BaseConfiguration.TextIBCLC[global::Config.BaseConfiguration.LangNum] : Configuration.TextRALRIVELGrocers[global::Config.BaseConfiguration.LangNum];

            // The image URL properties are not set here; raising these notifications makes
            // bindings read their current values again.
            OnPropertyChanged(nameof(HomePageMenu1ImageURL));
            OnPropertyChanged(nameof(HomePageMenu2ImageURL));
            OnPropertyChanged(nameof(HomePageMenu3ImageURL));
            OnPropertyChanged(nameof(HomePageMenu4ImageURL));
            OnPropertyChanged(nameof(HomePageMenu5ImageURL));
            OnPropertyChanged(nameof(HomePageMenu6ImageURL));
        }


        protected override void CustomGreeting(string FirstName, string LastName)
        {
            // The card number is split into groups of four with the remainder kept whole, e.g.
            // 1234567890123456789 becomes 1234 5678 9012 3456789. A number shorter than 12
            // characters makes Substring throw ArgumentOutOfRangeException.
            Greeting = string.Format("\n{0} {1}\n{2}", FirstName.ToUpper(), LastName.ToUpper(), CurrentUser.EBTCardNumber.Substring(0, 4) + " " + CurrentUser.EBTCardNumber.Substring(4, 4) + " " + CurrentUser.EBTCardNumber.Substring(8, 4) + " " + CurrentUser.EBTCardNumber.Substring(12, CurrentUser.EBTCardNumber.Length - 12));
        }
    }   
}
