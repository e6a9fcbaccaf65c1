/*
 * Offers biometric sign-in. EnableCommand runs a check through Plugin.Fingerprint's
 * CrossFingerprint, and SkipCommand just navigates on. The only result kept is the flag
 * BaseConfiguration.UserEnableBiometricAuthentication. All texts are read by LangNum, and refresh
 * re-raises them after a language change.
 */
using System.Threading;
using System.Windows.Input;
using Config;
using Enums;
using Factories;
using Interfaces;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Services;
using SoldaRex.Services;
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model of the prompt that offers biometric sign-in after a sign-in with a password.
    /// Enabling asks for the biometric once, as the settings switch does; either answer closes
    /// the prompt through WCCPush(BIOMETRICAUTHNAVIGATION).
    /// </summary>
    public class BaseBiometricAuthPromptPageViewModel : BaseViewModel
    {
        #region Property Get Strings
        /// <summary>
        /// Joins two translated words with a space. It is also passed as the second argument of the
        /// authentication request configuration in OnEnablePress.
        /// </summary>
        public string TextEnableBiometricAuthentication { get { return BaseConfiguration.TextEnable[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]; } }
        public string TextSkip { get { return BaseConfiguration.TextSkip[BaseConfiguration.LangNum]; } }
        #endregion

        #region Constructors
        public BaseBiometricAuthPromptPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextBiometric[BaseConfiguration.LangNum];
        }

        public BaseBiometricAuthPromptPageViewModel() : base()
        {
        }
        #endregion

        #region Methods
        public override void refresh()
        {
            base.refresh();
            Title = BaseConfiguration.TextBiometric[BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(TextEnableBiometricAuthentication));
            OnPropertyChanged(nameof(TextSkip));
        }

        /// <summary>
        /// Success stores biometric sign-in as enabled; a device without biometrics set up gets
        /// the not-configured alert.
        /// </summary>
        private async void OnEnablePress()
        {
            // AllowAlternativeAuthentication lets the platform offer another device credential in
            // place of the biometric.
            var conf = new AuthenticationRequestConfiguration(BaseConfiguration.TextBiometric[BaseConfiguration.LangNum], TextEnableBiometricAuthentication)
            {
                CancelTitle = BaseConfiguration.TextCancel[BaseConfiguration.LangNum],
                AllowAlternativeAuthentication = true
            };

            // The token comes from a fresh CancellationTokenSource that nothing cancels, so the
            // call ends only when the user or the platform ends the prompt.
            var result = await CrossFingerprint.Current.AuthenticateAsync(conf, new CancellationTokenSource().Token);

            // Only a successful check turns biometric sign-in on. Cancelling or failing leaves the
            // stored flag as it was, and only NotAvailable gets an alert.
            if (result.Authenticated)
            {
                BaseConfiguration.UserEnableBiometricAuthentication = true;
            }
            else if (result.Status == FingerprintAuthenticationResultStatus.NotAvailable)
            {
                DisplayBiometricsNotConfiguredAlert();
            }

            // This runs after every outcome, including success, failure and NotAvailable, so the
            // prompt is always left once the check returns.
            WCCPush(NavigationType.BIOMETRICAUTHNAVIGATION);
        }
        #endregion

        #region ICommands
        public ICommand EnableCommand
        {
            get { return new Command(() => { OnEnablePress(); }); }
        }

        public ICommand SkipCommand
        {
            get { return new Command(() => { WCCPush(NavigationType.BIOMETRICAUTHNAVIGATION); }); }
        }
        #endregion
    }
}
