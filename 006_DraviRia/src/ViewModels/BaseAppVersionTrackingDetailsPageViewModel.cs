/*
 * Shows the app's installed version and build, read from Xamarin.Essentials VersionTracking, with
 * labels in the current language. The title is set at construction and again on each refresh.
 * Refresh also re-raises PropertyChanged for the bound texts so that a language change reaches the
 * page, and ContinueCommand navigates on.
 */
using System.Windows.Input;
using Enums;
using Factories;
using Interfaces;
using Services;
using SoldaRex.Services;
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model of the page that shows the installed version and build; continuing goes on to
    /// the permissions onboarding.
    /// </summary>
    public class BaseAppVersionTrackingDetailsPageViewModel : BaseViewModel
    {
        #region Property Get Strings
        /// <summary>
        /// Both labels index the shared text arrays by LangNum when they are read, so they follow
        /// whatever language is current at that moment.
        /// </summary>
        public string TextVersion { get { return Config.BaseConfiguration.TextVersion[Config.BaseConfiguration.LangNum]; } }
        public string TextContinue { get { return Config.BaseConfiguration.TextContinue[Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        /// <summary>
        /// Version and build as "1.0 (1)".
        /// </summary>
        public string CurrentVersion
        {
            get { return string.Format("{0} ({1})", Xamarin.Essentials.VersionTracking.CurrentVersion, Xamarin.Essentials.VersionTracking.CurrentBuild); }
        }
        #endregion

        #region Constructors
        public BaseAppVersionTrackingDetailsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = Config.BaseConfiguration.TextVersion[Config.BaseConfiguration.LangNum];
        }

        public BaseAppVersionTrackingDetailsPageViewModel() : base()
        {
        }
        #endregion

        #region Methods
        public override void refresh()
        {
            // FaTitle always takes the index-0 entry, whatever LangNum is, and it is set before
            // base.refresh runs.
            FaTitle = Config.BaseConfiguration.TextVersion[0];
            base.refresh();
            Title = Config.BaseConfiguration.TextVersion[Config.BaseConfiguration.LangNum];

            // Raising these makes bindings read the getters again, which picks up the current
            // LangNum.
            OnPropertyChanged(nameof(TextVersion));
            OnPropertyChanged(nameof(TextContinue));
            OnPropertyChanged(nameof(CurrentVersion));
        }
        #endregion

        #region ICommands
        public ICommand ContinueCommand
        {
            // A new Command is built on every read of this property.
            get { return new Command(() => { WCCPush(NavigationType.ONBORADINGPERMISSIONNAVIGATION); }); }
        }
        #endregion
    }
}
