/*
 * Registration page view model. It adds a localized prompt and overrides how validation errors are
 * shown. ShowError maps an incoming message to a localized alert, whether it arrives as
 * default-language text or as an error code. For an existing account or an unknown error, the user
 * may choose to retry, which calls OnRegisterButtonPress again.
 */
using System.Runtime.CompilerServices;
using Config;
using RALRIVEL.Config;
using Factories;
using Interfaces;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Services;

namespace RALRIVEL.ViewModels
{
    public class RegisterPageViewModel : BaseRegisterPageViewModel, IRegisterPageViewModel
    {
        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Reads the entry for the current language, so BaseConfiguration.LangNum has to be a valid
        /// index into Configuration.TextEnterEmail.
        /// </summary>
        public string TextEnterEmailAddress
        {
            get
            {
                return Configuration.TextEnterEmail[BaseConfiguration.LangNum];
            }
        }

        public RegisterPageViewModel(
            Services.INavigator navigator,
            SoldaRex.Services.IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager,
            analyticsreport, appContext)
        {
        }

        /// <summary>
        /// This is used to unit testing
        /// </summary>
        public RegisterPageViewModel()
        {
        }

        /// <summary>
        /// Does nothing unless _error is set, and clears it once the alert closes. A second call
        /// for the same error therefore shows no second dialog. The message must not be null, since
        /// Equals is called on it first.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error != null)
            {
                // Stays false for the four single-button alerts, so only the last two branches can
                // trigger a retry.
                bool _toFix = false;

                // Index 0 of each text array is compared with the message, and the code array
                // covers messages sent as codes. The alert then shows the entry for the current
                // language. For example, with LangNum 1, a message equal to EBTValidation[0]
                // displays EBTValidation[1].
                if (message.Equals(Configuration.EBTValidation[0]) ||
                    message.Equals(Configuration.EBTValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                                                Configuration.EBTValidation[BaseConfiguration.LangNum],
                                                BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else if (message.Equals(Configuration.ZIPValidation[0]) ||
                    message.Equals(Configuration.ZIPValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                                                Configuration.ZIPValidation[BaseConfiguration.LangNum],
                                                BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else if (message.Equals(Configuration.DOBValidation[0]) ||
                    message.Equals(Configuration.DOBValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                                                Configuration.DOBValidation[BaseConfiguration.LangNum],
                                                BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else if (message.Equals(Configuration.EmailValidation[0]) ||
                    message.Equals(Configuration.EmailValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                                                Configuration.EmailValidation[BaseConfiguration.LangNum],
                                                BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else if (message.Equals(Configuration.EmailAccountAlreadyExists[0]) ||
                    message.Equals(Configuration.EmailAccountAlreadyExistsCode[0]))
                {
                    // The four-argument DisplayAlert returns true when the accept button
                    // (TextTryAgain) is tapped and false for TextOK.
                    _toFix = await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                                                              Configuration.EmailAccountAlreadyExists[BaseConfiguration.LangNum],                                            
                                                              BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum],
                                                              BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else
                {
                    // Any message not matched above gets a generic title with an empty body.
                    // Tapping TextTryAgain sets _toFix, while TextCancel leaves it false.
                    _toFix = await _dialogProvider.DisplayAlert(Configuration.TextInvalidRALRIVELAccountInformation[BaseConfiguration.LangNum],
                                                              "",                                            
                                                              BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum],
                                                              BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
                }

                // Cleared before the retry below, so an error raised by the resubmitted
                // registration can show its own dialog.
                _error = null;

                if (_toFix)
                {
                    // Resubmits the registration as if the register button had been pressed again.
                    OnRegisterButtonPress();
                }
            }
        }
    }
}
