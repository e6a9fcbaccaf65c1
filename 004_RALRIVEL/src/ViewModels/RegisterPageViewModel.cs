/*
 * Specializes how registration errors are shown: ShowError turns a failure message into a
 * localized alert and, when the user chooses to retry, starts registration again through
 * OnRegisterButtonPress. A known message is recognized whether it matches the first entry of a
 * text table or of its matching code table, and the alert then shows that text table's entry for
 * the current LangNum. The constructors just forward to BaseRegisterPageViewModel.
 */
using System;
using RALRIVEL.Factories;
using Interfaces;
using RALRIVEL.Services;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Forms;
using ViewModels;
using static Config.BaseConfiguration;
using static RALRIVEL.Config.Configuration;

namespace RALRIVEL.ViewModels
{
    public class RegisterPageViewModel : BaseRegisterPageViewModel, IRegisterPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public RegisterPageViewModel(INavigator navigator, 
                                      IService service,
                                      IDialogProvider dialogProvider,
                                      IViewFactory viewFactory,
                                      IThemeManager themeManager,
                                      IAnalyticsReport analyticsreport,
                                      IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public RegisterPageViewModel() : base()
        {
        }

        async protected override void ShowError(string message)
        {
            // Acts only while _error is set; it is cleared after the dialog, so a later call does
            // nothing until a new error is recorded.
            if (_error != null)
            {
                // Stays false for the four validation alerts, which offer only OK, so those alerts
                // never retry.
                var tryAgain = false;
                if (message.Equals(EBTValidation[0]) || message.Equals(EBTValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(TextFailure[LangNum], EBTValidation[LangNum], TextOK[LangNum]);
                }
                else if (message.Equals(ZIPValidation[0]) || message.Equals(ZIPValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(TextFailure[LangNum], ZIPValidation[LangNum], TextOK[LangNum]);
                }
                else if (message.Equals(DOBValidation[0]) || message.Equals(DOBValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(TextFailure[LangNum], DOBValidation[LangNum], TextOK[LangNum]);
                }
                else if (message.Equals(EmailValidation[0]) || message.Equals(EmailValidationCode[0]))
                {
                    await _dialogProvider.DisplayAlert(TextFailure[LangNum], EmailValidation[LangNum], TextOK[LangNum]);
                }
                else if (message.Equals(EmailAccountAlreadyExists[0]) || message.Equals(EmailAccountAlreadyExistsCode[0]))
                {
                    // Here and in the fallback, the two-button DisplayAlert returns true when the
                    // first button, try again, is chosen.
                    tryAgain = await _dialogProvider.DisplayAlert(TextFailure[LangNum], EmailAccountAlreadyExists[LangNum], TextTryAgain[LangNum], TextOK[LangNum]);
                }
                else
                {
                    // An unrecognized message becomes the alert title with an empty body, offering
                    // try again or cancel.
                    tryAgain = await _dialogProvider.DisplayAlert(message, "", TextTryAgain[LangNum], TextCancel[LangNum]);
                }

                _error = null;
                if (tryAgain)
                {
                    // Retries by running the register button handler again, after _error has
                    // already been set to null.
                    OnRegisterButtonPress();
                }
            }
        }
    }
}
