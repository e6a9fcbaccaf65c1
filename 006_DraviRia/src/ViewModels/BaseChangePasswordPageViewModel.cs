/*
 * Checks the three password fields on the change-password screen and, when they pass, sends the
 * old and new passwords to the server and reports the outcome in an alert. The command runs
 * OnChangePasswordButtonPress, which stops at the first failing check. Only input that passes
 * every check reaches ChangePassword, which calls ProcessUserWebServiceRequest; that call gets its
 * fields from the AppendPayLoad override. refresh runs on each "ChangePasswordPage" message,
 * re-reads the language texts and empties the fields, and a successful change empties them too.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Core;
using DalsaNor.Helper;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using Enums;
using Factories;
using Interfaces;
using Services;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Change password screen of a signed-in user: the current password, the new one and its
    /// confirmation are checked, then sent to ChangePassword with the user's token.
    /// </summary>
    public class BaseChangePasswordPageViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The fields start as empty strings, not null, so bound entries show blank and the
        /// validation treats them as missing.
        /// </summary>
        private string _currentPassword = string.Empty;
        private string _password = string.Empty;
        private string _confirmPassword = string.Empty;
        #endregion

        #region Property Get Strings
        /// <summary>
        /// Each getter indexes its text array with LangNum on every read, so raising its change in
        /// refresh is enough to show a new language.
        /// </summary>
        public string TextCurrentPassword { get { return Config.BaseConfiguration.TextPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextNewPassword { get { return Config.BaseConfiguration.TextNewPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextConfirmPassword { get { return Config.BaseConfiguration.TextConfirmPassword[Config.BaseConfiguration.LangNum]; } }
        public string TextChangePassword { get { return Config.BaseConfiguration.TextChangePassword[Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        public string CurrentPassword
        {
            get { return _currentPassword; }
            set
            {
                _currentPassword = value;
                OnPropertyChanged(nameof(CurrentPassword));
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                OnPropertyChanged(nameof(ConfirmPassword));
            }
        }
        #endregion

        #region Constructors
        public BaseChangePasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Title is set here so the page has a title before the first refresh.
            Title = Config.BaseConfiguration.TextChangePassword[Config.BaseConfiguration.LangNum];

            // refresh runs each time a string sender sends "ChangePasswordPage" with a string
            // argument; the sender and the argument are not used.
            MessagingCenter.Subscribe<string, string>("Refresh", "ChangePasswordPage", (sender, arg) =>
            {
                refresh();
            });
        }

        public BaseChangePasswordPageViewModel() : base()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets the labels and empties the three fields each time the page is shown.
        /// </summary>
        public override void refresh()
        {
            // FaTitle always takes index 0 of the text array, whatever LangNum is. Title is set
            // after base.refresh, so the current-language text replaces any value left there.
            FaTitle = Config.BaseConfiguration.TextChangePassword[0];
            base.refresh();
            Title = Config.BaseConfiguration.TextChangePassword[Config.BaseConfiguration.LangNum];

            OnPropertyChanged(nameof(TextCurrentPassword));
            OnPropertyChanged(nameof(TextNewPassword));
            OnPropertyChanged(nameof(TextConfirmPassword));
            OnPropertyChanged(nameof(TextChangePassword));
            OnPropertyChanged(nameof(ButtonHeight));

            // Emptying the fields here means typed passwords are not kept from one visit to the
            // next.
            CurrentPassword = "";
            Password = "";
            ConfirmPassword = "";
        }

        /// <summary>
        /// Passwords are sent as Base64 of their MD5 hash, as at sign-in.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            // Any request type other than CHANGEPASSWORD gets an empty parameter set.
            var requestParams = new RequestParams();

            if (requestType == WebServiceRequestType.CHANGEPASSWORD)
            {
                // With nobody signed in, the null-conditional gives a null Token instead of
                // throwing.
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("OldPassword", Base64Encode(MD5.GetMd5Bytes(CurrentPassword)));
                requestParams.Add("NewPassword", Base64Encode(MD5.GetMd5Bytes(Password)));
            }

            return requestParams;
        }

        /// <summary>
        /// Convert.ToBase64String throws ArgumentNullException for null input. A 16-byte digest
        /// encodes to 24 characters ending in "==".
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Sends the change; a response means success, and the fields are then emptied.
        /// </summary>
        public async override void ChangePassword()
        {
            // IsBusy goes false before either alert, so the busy indicator is gone while the user
            // reads the outcome.
            IsBusy = true;
            var user = await ProcessUserWebServiceRequest(WebServiceRequestType.CHANGEPASSWORD);
            IsBusy = false;

            // Any null result counts as failure. In that case the typed fields are kept, so the
            // user can correct them and try again.
            if (user != null)
            {
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextSuccess[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextPasswordHasBeenChangedSuccessfully[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);

                CurrentPassword = "";
                Password = "";
                ConfirmPassword = "";
            }
            else
            {
                await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextChangePasswordIsFailed[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
            }
        }

        /// <summary>
        /// All three fields are required; the new password must match its confirmation and follow
        /// the same rules as at registration (a digit, an upper-case letter, 8 to 20 characters).
        /// </summary>
        private void OnChangePasswordButtonPress()
        {
            // The analytics event is logged on every press, even when validation then fails.
            _iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextChangePassword[0], "OnChangePasswordButtonPress");

            if (string.IsNullOrEmpty(CurrentPassword))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + TextCurrentPassword);
                return;
            }

            if (string.IsNullOrEmpty(Password))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextNewPassword[Config.BaseConfiguration.LangNum] + ".\n" + Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum]);
                return;
            }

            if (string.IsNullOrEmpty(ConfirmPassword))
            {
                ShowValidationError(Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidConfirmPassword[Config.BaseConfiguration.LangNum]);
                return;
            }

            // Equals is ordinal and case-sensitive, so "Abcdefg1" and "abcdefg1" do not match.
            if (!Password.Equals(ConfirmPassword))
            {
                ShowValidationError(Config.BaseMessages.TextNewPasswordAndConfirmPasswordDidntMatch[Config.BaseConfiguration.LangNum]);
                return;
            }

            // The patterns are unanchored, so a digit or an ASCII upper-case letter anywhere is
            // enough. For example, "abcdefg1" fails only the upper-case check, while "Abcdefg1"
            // passes both.
            Regex hasNumber = new Regex(@"[0-9]+");
            Regex hasUpperChar = new Regex(@"[A-Z]+");
            Regex hasMinimum8Chars = new Regex(@".{8,20}");

            // Every rule failure shows the same message, which does not say which rule failed.
            if (!hasNumber.IsMatch(Password) || !hasUpperChar.IsMatch(Password) || !hasMinimum8Chars.IsMatch(Password))
            {
                ShowValidationError(Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum]);
                return;
            }

            // ChangePassword is async void, so this method returns before the server answers.
            ChangePassword();
        }
        #endregion

        #region ICommands
        public ICommand ChangePasswordCommand
        {
            // Each read of the property builds a new Command around the validation method.
            get { return new Command(() => { OnChangePasswordButtonPress(); }); }
        }
        #endregion
    }
}
