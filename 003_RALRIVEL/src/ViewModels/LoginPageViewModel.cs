/*
 * Login page view model that layers app-specific pieces over the shared base login view model. It
 * adds a control margin derived from the base's ImageHeight, localized prompt strings, a command
 * that opens a platform-specific URL scheme, and a WCCPush override that maps navigation types to
 * page pushes. The injecting constructor forwards every service unchanged to the base. The
 * parameterless one passes nothing and leaves ControlMargin at a zero Thickness.
 */
using System.Windows.Input;
using Config;
using Enums;
using DalsaNor.Interfaces;
using Xamarin.Forms;
using SelviNo = RALRIVEL.Config;
namespace RALRIVEL.ViewModels
{
    using Interfaces = global::Interfaces;

    public class LoginPageViewModel : DraviRia.ViewModels.BaseLoginPageViewModel, ILoginPageViewModel
    {
        public LoginPageViewModel(Services.INavigator navigator,
        SoldaRex.Services.IService service,
        global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
        global::Interfaces.IThemeManager themeManager,
        IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

            // The top margin equals ImageHeight, with 20 units below. The value is read once here,
            // so a later change to ImageHeight does not move the controls unless ControlMargin is
            // assigned again.
            ControlMargin = new Thickness(0, ImageHeight, 0, 20);

        }

        public LoginPageViewModel()
        {

        }

        private Thickness _controlMargin;

		#region Overrides
		public object GetViewModel()
            {
                return this;
            }
        #endregion

        public Thickness ControlMargin
        {
            get
            {
                return _controlMargin;
            }

            set
            {
                _controlMargin = value;
                // Raising the notification lets bound views pick up a reassigned margin.
                OnPropertyChanged("ControlMargin");
            }
        }


        public string TextEnterEmailAddress
        {
            // Reads the app's own TextUser table rather than a base one, indexed by the current
            // BaseConfiguration.LangNum on every get.
            get { return SelviNo.Configuration.TextUser[BaseConfiguration.LangNum]; }
        }

        public string TextEnterPassword
        {
            get
            {
                // The password prompt comes from the shared BaseConfiguration table, using the
                // same language index.
                return BaseConfiguration.TextPassword[BaseConfiguration.LangNum];
            }
        }


        public ICommand BelteLioCommand
        {

            get
            {
                // A new Command is built on each get. Its action resolves IHelper through
                // DependencyService only when the command runs.
                return new Command(() =>
                {
                    // Android gets BelteLioAndroidURLScheme, and every other RuntimePlatform
                    // value, iOS included, gets INGoviOSURLScheme.
                    DependencyService.Get<global::Interfaces.IHelper>().OpenLink(Device.RuntimePlatform == "Android" ? SelviNo.Configuration.BelteLioAndroidURLScheme : SelviNo.Configuration.INGoviOSURLScheme);
                });
            }

        }

        /// <summary>
        /// Navigation types are matched by Value rather than by reference. The first matching
        /// branch pushes its page, and IsBusy stays true while that push is awaited.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            Sentry.SentrySdk.CaptureMessage("Hello Sentry", Sentry.SentryLevel.Info);

            if (type.Value == NavigationType.CLINICSNAVIGATION.Value)
            {
                await _navigation.PushAsync<ClinicsPageViewModel>();
            }
            else if (type.Value == NavigationType.STORESNAVIGATION.Value)
            {
                await _navigation.PushAsync<StoresPageViewModel>();
            }
            else if (type.Value == NavigationType.SETTINGSNAVIGATION.Value)
            {
                await _navigation.PushAsync<SettingsPageViewModel>();
            }
			else if (type.Value == NavigationType.WICRESOURCESNAVIGATION.Value)
			{
				// The flag is read through DependencyService on each request, so the choice
				// between group resources and plain resources is made at navigation time.
				if (DependencyService.Get<global::Interfaces.IConfiguration>().EnableGroupResources)
				{
					await _navigation.PushAsync<RALRIVELGroupResourcesPageViewModel>();
				}
				else
				{
					await _navigation.PushAsync<RALRIVELResourcesPageViewModel>();
				}
			}
			else if (type.Value == NavigationType.FORGOTPASSWORDNAVIGATION.Value)
            {
                await _navigation.PushAsync<ForgotPasswordPageViewModel>();
            }
            else if (type.Value == NavigationType.SIGNUPNAVIGATION.Value)
            {
                await _navigation.PushAsync<RegisterPageViewModel>();
            }
            else if (type.Value == NavigationType.FACEBOOKNONAUTHNAVIGATION.Value)
            {
                await _navigation.PushAsync<FacebookNonAuthPageViewModel>();
            }
            else if (type.Value == NavigationType.REPORTISSUESNAVIGATION.Value)
            {
                await _navigation.PushAsync<ReportIssuesPageViewModel>();
            }
            else
            {
                // Other routes (the notifications bell) are the base's.
                base.WCCPush(type);
            }
            IsBusy = false;

        }
    }
}
