/*
 * Backs a page where the user enters a card number, cardholder birth date, mailing zip code and,
 * in verify mode, a nickname, and then either verifies an existing card or adds a new one through
 * web service calls. The constructor reads shared flags from CurrentUserSingleton to pick the mode
 * and title, and it subscribes to "Refresh" and "Cleanup" messages that reset the form.
 * ConfirmCommand validates the fields and then calls VerifyAccount or AddAccount. For an enrollee,
 * a successful call is followed by GetListOfEBTCards, which rewrites the session's active card and
 * login state in CurrentUserSingleton. AppendPayLoad builds the request parameters for the three
 * request types the class sends, and ShowError turns server messages into alerts, with an optional
 * retry.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;

using Xamarin.Forms;

using ViewModels;
using Config;
using DraviRia.Extensions;
using SoldaRex.Services; 
using SoldaRex.Models;
using Interfaces;
using System.Linq;
using System.Globalization;
using System.Net.Http;
using Microsoft.AppCenter.Crashes;

namespace RALRIVEL.ViewModels
{
    // Add EBT Account View...
    public class AddEBTAccountPageViewModel : DraviRia.ViewModels.BaseViewModel, DalsaNor.Interfaces.IBaseAddEBTAccountPageViewModel
    {
        // Private Members...
        #region Private Members...
        private string _zipCode;
        private string _ebtCardNumber;
        private string _cardholderBirthDate;
        private string _nickName;
        /// <summary>
        /// Backing field for CurrentUser; the only code here that writes it is that property's
        /// setter.
        /// </summary>
        private Core.MobileUser _responseUser;
        /// <summary>
        /// Backing field for CurrentUserLogin. The constructor seeds it once from
        /// CurrentUserSingleton.CurrentLoginType, and refresh does not update it.
        /// </summary>
        private Enums.UserLoginType currentUserLogin;
        private string _emailOTPCode;
        private bool _isEmailVerificationConfirmed;
        /// <summary>
        /// Keeps the service passed to the constructor; the same service is also handed to the base
        /// class.
        /// </summary>
        private readonly IService _registerService;
        /// <summary>
        /// The four row-number fields hold the strings "1" to "4", set in the constructor in the
        /// order card number, birth date, zip code, nickname, and are exposed for binding.
        /// </summary>
        private string _dynamicRowNumberDOB;
        private string _dynamicRowNumberEBT;
        private string _dynamicRowNumberZip;
        private string _dynamicRowNumberNickName;
        /// <summary>
        /// Mirrors CurrentUserSingleton.IsEBTCardVerify. When true the page is in verify mode:
        /// OnConfirmCommand calls VerifyAccount and the title reads as verify. When false it calls
        /// AddAccount.
        /// </summary>
        private bool _isNickNameShow;
        private bool _isVerifyShow;
        private string _loginLogoImageURL;
        /// <summary>
        /// Copied from CurrentUserSingleton.IsEnrolleeToParticipant in the constructor and again in
        /// refresh.
        /// </summary>
        private bool _isEnrolleeToParticipant;
        #endregion Private Members...

        // Commands...
        #region Commands...
        public ICommand ConfirmCommand => new Command(async () => OnConfirmCommand());
        /// <summary>
        /// Skip only marks the app context as logged in; it sends no request and runs no
        /// validation.
        /// </summary>
        public ICommand SkipCommand => new Command(async () => OnSkipCommand());
        #endregion Commands...

        /// The get view model.
        public object GetViewModel()
        {
            // Returns this instance as a plain object for callers that hold the page through its
            // interface.
            return this;
        }

        // Public Properties...
        #region Public Properties...

        /// Gets the text enteree ralrivel card number.
        /// The text enteree ralrivel card number.
        public string TextEntereRALRIVELCardNumber
        {
            // Computed on every read, so the label follows the current BaseConfiguration.LangNum.
            // refresh raises PropertyChanged for these computed labels so bindings pick up a
            // changed language.
            get
            {
                // The configuration is resolved through DependencyService on each read. The
                // card-number label comes from it, not from BaseConfiguration.
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return (BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + configuration.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
            }
        }

        /// Gets the text enter cardholder birth date.
        /// The text enter cardholder birth date.
        public string TextEnterCardholderBirthDate
        {
            // Reads the array entry for the current language on each get; nothing is cached.
            get { return BaseConfiguration.TextinMMDDYYFLFormat[BaseConfiguration.LangNum]; }
        }

        /// Gets the text enter mailing address zip code.
        /// The text enter mailing address zip code.
        public string TextEnterMailingAddressZipCode
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderFLMailingZipCode[BaseConfiguration.LangNum]; }
        }

        /// Gets the text email address.
        /// The text email address.
        public string TextEmailAddress
        {
            get { return BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]; }
        }

        /// Gets the texte ralrivel card number.
        /// The texte ralrivel card number.
        public string TexteRALRIVELCardNumber
        {
            // Same card-number text as TextEntereRALRIVELCardNumber, without the leading "enter"
            // prefix.
            get { return DependencyService.Get<IConfiguration>().GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]; }
        }

        /// Gets the text cardholder birth date.
        /// The text cardholder birth date.
        public string TextCardholderBirthDate
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderBirthdate[BaseConfiguration.LangNum]; }
        }

        /// Gets the text mailing address zip code.
        /// The text mailing address zip code.
        public string TextMailingAddressZipCode
        {
            get { return BaseConfiguration.TextPrimaryRALRIVELAccountHolderMailingZipCode[BaseConfiguration.LangNum]; }
        }

        /// Gets the text enter nickname.
        /// The text enter nickname.
        public string TextEnterNickname
        {
            // Joins the localized "enter" word and the nickname word with one space.
            get { return (BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextNickName[BaseConfiguration.LangNum]); }
        }

        /// Gets the text nick name.
        /// The text nick name.
        public string TextNickName
        {
            get { return BaseConfiguration.TextNickName[BaseConfiguration.LangNum]; }
        }

        /// Gets the text confirm.
        /// The text confirm.
        public string TextConfirm
        {
            get { return BaseConfiguration.TextConfirm[BaseConfiguration.LangNum]; }
        }

        /// Gets the text skip.
        /// The text skip.
        public string TextSkip
        {
            get { return BaseConfiguration.TextSkip[BaseConfiguration.LangNum]; }
        }
#endregion Public Properties...

        // Constructor...
        #region Constructor
        public AddEBTAccountPageViewModel(Services.INavigator navigator, IService service
                                      , IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
                                      IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) :
                                      base(navigator, service, dialogProvider, viewFactory, themeManager,analyticsreport, appContext)
        {
            // Stores the injected navigator, view factory and dialog provider in the inherited
            // fields that the navigation and alert calls below use.
            _navigation = navigator;
            _viewFactory = viewFactory;
            // The login type is captured once when the view model is built.
            CurrentUserLogin = CurrentUserSingleton.CurrentLoginType;
            _registerService = service;
            _dialogProvider = dialogProvider;
            // Row numbers are strings, not integers, and are fixed here; nothing else in the class
            // changes them.
            DynamicRowNumberEBT = "1";
            DynamicRowNumberDOB = "2";
            DynamicRowNumberZip = "3";
            DynamicRowNumberNickName = "4";
            // Verify mode comes from the shared singleton flag. OnConfirmCommand writes that flag
            // back before it calls the service, and refresh reads it again.
            IsNickNameShow = CurrentUserSingleton.IsEBTCardVerify;
            if (IsNickNameShow)
            {
                // In verify mode the title joins the localized verify and account words. Otherwise
                // the add-card text is used.
                Title = BaseConfiguration.TextVerify[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAccount[BaseConfiguration.LangNum];
            }
            else
            {
                Title = BaseConfiguration.TextAddCard[BaseConfiguration.LangNum];
            }
            IsEnrolleeToParticipant = CurrentUserSingleton.IsEnrolleeToParticipant;
            // Under Xamarin.Forms MessagingCenter, the string "Refresh" is the subscriber object
            // and "AddEBTAccountPage" is the message name. refresh runs when a string sender sends
            // that message with a string argument; the argument is ignored.
            MessagingCenter.Subscribe<string, string>("Refresh", "AddEBTAccountPage", (sender, arg) =>
            {
                refresh();
            });

            // Same pattern: message "AddEBTAccountPageCleanup", with the string "Cleanup" as
            // subscriber, runs cleanup.
            MessagingCenter.Subscribe<string, string>("Cleanup", "AddEBTAccountPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }

        /// <summary>
        /// Parameterless constructor: sets no injected fields, no row numbers or title, and
        /// subscribes to no messages. Commands that navigate or show dialogs need the other
        /// constructor.
        /// </summary>
        public AddEBTAccountPageViewModel()
        {
        }

        /// <summary>
        /// Re-reads the singleton flags because OnConfirmCommand and GetListOfEBTCards change them
        /// between visits. It then resets the form and re-raises the computed label properties.
        /// </summary>
        public override void refresh()
        {
            IsNickNameShow = CurrentUserSingleton.IsEBTCardVerify;
            if (IsNickNameShow)
            {
                Title = BaseConfiguration.TextVerify[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAccount[BaseConfiguration.LangNum];
                // FaTitle is built from index 0 of the same arrays rather than LangNum, so it
                // stays in one fixed language whatever the current setting.
                FaTitle= BaseConfiguration.TextVerify[0] + " " + BaseConfiguration.TextAccount[0];
            }
            else
            {
                Title = BaseConfiguration.TextAddCard[BaseConfiguration.LangNum];
                FaTitle = BaseConfiguration.TextAddCard[0];
            }
            IsEnrolleeToParticipant = CurrentUserSingleton.IsEnrolleeToParticipant;
            base.refresh();
            // The logo URL is taken for the current language on each refresh.
            LoginLogoImageURL = BaseConfiguration.LoginLogoImageURL[BaseConfiguration.LangNum];
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            // The card number is reset to configuration.EBTDigits17. OnConfirmCommand treats that
            // exact value like an empty field and rejects it.
            EBTCardNumber = configuration.EBTDigits17;
            ZipCode = "";
            // Set to "" rather than null on purpose: the birth-date setter only inserts slashes
            // when the stored value is already non-null. With "" stored, the next input is
            // formatted.
            CardholderBirthDate = "";
            NickName = "";
            // These labels are computed getters with no setter of their own, so the notifications
            // are the only way bindings re-read them after a language change.
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("TextEnterCardholderBirthDate");
            OnPropertyChanged("TextEnterMailingAddressZipCode");
            OnPropertyChanged("TextEmailAddress");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextEnterNickname");
            OnPropertyChanged("TextConfirm");
            OnPropertyChanged("EmailOTPCode");
            OnPropertyChanged("TextNickName");
            OnPropertyChanged("IsNickNameShow");
            OnPropertyChanged("TextSkip");
            OnPropertyChanged("IsEnrolleeToParticipant");
        }
        #endregion Constructor...

        /// Gets or sets the zip code.
        /// The zip code.
        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                // Stored as given, with no trimming or format check; OnConfirmCommand only rejects
                // an empty value.
                _zipCode = value;
                OnPropertyChanged("ZipCode");
            }
        }

        /// Gets or sets the eb t card number.
        /// The eb t card number.
        public string EBTCardNumber
        {
            get
            {
                return _ebtCardNumber;
            }
            set
            {
                // Stored as given. Validation compares it against empty and against
                // configuration.EBTDigits17.
                _ebtCardNumber = value;
                OnPropertyChanged("EBTCardNumber");
            }
        }

        /// Gets or sets the cardholder birth date.
        /// The cardholder birth date.
        public string CardholderBirthDate
        {
            get
            {
                return _cardholderBirthDate;
            }
            set
            {
                // Formats typed digits as MM/dd/yyyy, but only when both the stored and the new
                // value are non-null. After the field is set to null, the next value is stored raw
                // and only the one after that is formatted.
                if (_cardholderBirthDate != null && value != null)
                {
                    // Slashes are stripped first so the user can delete or retype without slashes
                    // doubling up. Example: "01/152000" becomes "01152000".
                    _cardholderBirthDate = value.Replace("/", "");
                    if (_cardholderBirthDate.Length >= 3)
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 2) + "/" + _cardholderBirthDate.Substring(2);

                    if (_cardholderBirthDate.Length >= 6)
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 5) + "/" + _cardholderBirthDate.Substring(5);

                    // Caps the text at 10 characters, the length of MM/dd/yyyy. Example: digits
                    // "011520001" format to "01/15/20001" and are cut to "01/15/2000".
                    if (_cardholderBirthDate.Length > 10)
                    {
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 10);
                    }
                }
                else
                {
                    // A null value, or a first value set while the field is null, is stored
                    // without formatting.
                    _cardholderBirthDate = value;
                }
                OnPropertyChanged("CardholderBirthDate");
            }
        }

        /// Gets or sets the name of the nick.
        /// The name of the nick.
        public string NickName
        {
            get { return _nickName; }

            set
            {
                _nickName = value;
                OnPropertyChanged("NickName");
            }
        }

        /// Gets or sets the current user.
        /// The current user.
        public Core.MobileUser CurrentUser
        {
            get
            {
                return _responseUser;
            }
            set
            {
                _responseUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        /// Gets or sets the current user login.
        /// The current user login.
        public Enums.UserLoginType CurrentUserLogin
        {
            get { return currentUserLogin; }
            // Raises the change notification on every set, even when the value is unchanged.
            set { currentUserLogin = value; OnPropertyChanged("CurrentUserLogin"); }
        }

        /// Gets or sets the dynamic row number dob.
        /// The dynamic row number dob.
        public string DynamicRowNumberDOB { get { return _dynamicRowNumberDOB; } set { _dynamicRowNumberDOB = value; OnPropertyChanged("DynamicRowNumberDOB"); } }

        /// Gets or sets the dynamic row number zip.
        /// The dynamic row number zip.
        public string DynamicRowNumberZip { get { return _dynamicRowNumberZip; } set { _dynamicRowNumberZip = value; OnPropertyChanged("DynamicRowNumberZip"); } }

        /// Gets or sets the dynamic row number eb t.
        /// The dynamic row number eb t.
        public string DynamicRowNumberEBT { get { return _dynamicRowNumberEBT; } set { _dynamicRowNumberEBT = value; OnPropertyChanged("DynamicRowNumberEBT"); } }

        /// Gets or sets the dynamic row number nick name.
        /// The dynamic row number nick name.
        public string DynamicRowNumberNickName { get { return _dynamicRowNumberNickName; } set { _dynamicRowNumberNickName = value; OnPropertyChanged("DynamicRowNumberNickName"); } }

        /// Gets or sets a value indicating whether this instance is email verification confirmed.
        ///   true if this instance is email verification confirmed; otherwise, false.
        public bool IsEmailVerificationConfirmed
        {
            get
            {
                return _isEmailVerificationConfirmed;
            }
            set
            {
                _isEmailVerificationConfirmed = value;
                OnPropertyChanged("IsEmailVerificationConfirmed");
            }
        }

        /// Gets or sets a value indicating whether this instance is nick name show.
        ///   true if this instance is nick name show; otherwise, false.
        public bool IsNickNameShow
        {
            get
            {
                return _isNickNameShow;
            }
            set
            {
                _isNickNameShow = value;
                OnPropertyChanged("IsNickNameShow");
            }
        }

        /// Gets or sets a value indicating whether this instance is verify show.
        ///   true if this instance is verify show; otherwise, false.
        public bool IsVerifyShow
        {
            get { return _isVerifyShow; }
            set { _isVerifyShow = value; OnPropertyChanged("IsVerifyShow"); }
        }

        /// Gets or sets the email ot p code.
        /// The email ot p code.
        public string EmailOTPCode
        {
            get
            {
                return _emailOTPCode;
            }
            set
            {
                _emailOTPCode = value;
                OnPropertyChanged("EmailOTPCode");
            }
        }

        /// Gets or sets the login logo image URL.
        /// The login logo image URL.
        public string LoginLogoImageURL { get { return _loginLogoImageURL; } set { _loginLogoImageURL = value; OnPropertyChanged("LoginLogoImageURL"); } }


        /// Gets or sets a value indicating whether this instance is enrollee to participant.
        ///   true if this instance is enrollee to participant; otherwise, false.
        public bool IsEnrolleeToParticipant { get { return _isEnrolleeToParticipant; } set { _isEnrolleeToParticipant = value; OnPropertyChanged("IsEnrolleeToParticipant"); } }

        private void OnSkipCommand()
        {
            // Sets the flag on the shared app context; the page itself is not popped here.
            _iAppContext.IsLoggedIn = true;
        }

        #region IBaseAuthPageViewModel Members...

        /// Called when [confirm command].
        private void OnConfirmCommand()
        {
            // The event name uses index 0 of the add-card text, so it is the same in every
            // language.
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnConfirmCommand");

            IConfiguration configuration = DependencyService.Get<IConfiguration>();

            // The card number counts as missing when it is empty or still equals the EBTDigits17
            // value that refresh and the success paths put back.
            if (string.IsNullOrEmpty(EBTCardNumber) || EBTCardNumber.Equals(configuration.EBTDigits17))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + configuration.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
                return;
            }
            // An empty birth date gives the same message as a badly formatted one below.
            if (string.IsNullOrEmpty(CardholderBirthDate))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                return;
            }
            else
            {
                //Adding DOB format validation MM/dd/yyyy in case to modify DOB
                var formats = new[] { "MM/dd/yyyy" };
                DateTime result;
                // Exact parse with the en-US culture. The setter only supplies slashes, so month
                // and day ranges are checked here. Example: "13/01/2000" and "02/30/2000" both
                // fail, while "02/29/2000" passes.
                if (!DateTime.TryParseExact(CardholderBirthDate, formats, new CultureInfo("en-US"), DateTimeStyles.None, out result))
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                    return;
                }
                // Compared with local DateTime.Now. A parsed date has midnight as its time, so
                // today's date passes.
                if (DateTime.Now < result)
                {
                    ShowValidationError(BaseMessages.BirthDateCannotBeFutureDate);
                    return;
                }
            }

            // The zip code is only checked for being non-empty here; its length and digits are not
            // checked in this class.
            if (string.IsNullOrEmpty(ZipCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum]
                    + " " + BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]);
                return;
            }

            // The shared flag is written to match the chosen path, so refresh keeps the same mode
            // when the page is shown again.
            if (IsNickNameShow)
            {
                CurrentUserSingleton.IsEBTCardVerify = true;
                VerifyAccount();
            }
            else
            {
                CurrentUserSingleton.IsEBTCardVerify = false;
                AddAccount();
            }
        }

        /// Verifies the account.
        public override async void VerifyAccount()
        {
            // IsBusy stays true until one of the exits below sets it back.
            IsBusy = true;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnVerifyCommand");

            // Goes through the base class's user-request path with VERIFYACCOUNT. A null result
            // counts as failure.
            var verifyAccountDetails = await base.ProcessUserWebServiceRequest(Enums.WebServiceRequestType.VERIFYACCOUNT);
            Console.WriteLine("Verification of the EBT card / Family details, VERIFY ACCOUNT service call:-" + verifyAccountDetails);

            if (verifyAccountDetails == null)
            {
                // On failure the method returns before the reset at the end, so the entered values
                // stay on screen for correction.
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextUnableVerifyAccount[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                IsBusy = false;
                return;
            }

            if (verifyAccountDetails != null)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextVerifiedSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                // An enrollee reloads the card list. That method is async void and is not awaited,
                // so the field reset below runs while the list request is still pending.
                if (CurrentUserSingleton.IsEnrolleeToParticipant)
                {
                    GetListOfEBTCards();
                }
                else
                {
                    // If the session's active card is the old card being verified, the active card
                    // is switched to the newly entered number and nickname.
                    // CurrentUserSingleton.ebtCard is also sent as OldEBTCard.
                    if (!string.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCard) && CurrentUserSingleton.sessionActiveEBTCard.Equals(CurrentUserSingleton.ebtCard)) {
                        CurrentUserSingleton.sessionActiveEBTCard = EBTCardNumber;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = NickName;
                    }
                        await _navigation.PopAsync();
                }
            }
            // Clears the form after success. The nickname is kept here, unlike in AddAccount, and
            // the birth date goes to null, so the next typed value is stored raw.
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            EBTCardNumber = configuration.EBTDigits17;
            ZipCode = "";
            CardholderBirthDate = null;
            IsBusy = false;
        }

        /// <summary>
        /// Reloads all cards for the user and uses the result to set the active card, the
        /// restriction flag, the login type and logged-in state in CurrentUserSingleton.
        /// </summary>
        public async void GetListOfEBTCards()
        {
            // A direct cast: a null result takes the else branch at the end, while a non-null
            // result of another type would throw InvalidCastException.
            var response = (Core.MobileAllAccounts[])await base.ProcessWebServiceRequest(Enums.WebServiceRequestType.ALLACCOUNT);
            if (response != null)
            {
                CurrentUserSingleton.ebtCards = response.ToList();
                // Each card's Tag is the number of unverified cards before it, because index only
                // grows after a card with Verify "0". Example: Verify values "0","1","0","1" give
                // tags 0, 1, 1, 2.
                var index = 0;
                foreach (var card in CurrentUserSingleton.ebtCards)
                {
                    card.Tag = index;
                    if (card.Verify == "0")
                    {
                        Console.WriteLine("Finding the list of not verified EBT cards ");
                        index = index + 1;
                    }
                }

                // A default card must also be verified to count. verifiedCards includes default
                // and non-default verified cards.
                var defaultCards = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("1")).ToList();
                var verifiedCards = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("1")).ToList();

                // An empty list clears the session's active card. What follows depends on whether
                // the current login type is ENROLLEE.
                if (CurrentUserSingleton.ebtCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;

                    // An enrollee with no cards stays unrestricted, gets an empty ActiveEBTCard
                    // and leaves the method without logging in.
                    if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == Enums.UserLoginType.ENROLLEE)
                    {
                        CurrentUserSingleton.isAccountRestricted = false;
                        ActiveEBTCard = "";
                        return;
                    }
                    else
                    {
                        // For any other login type, an empty list restricts the account, switches
                        // the login type to WCCMOBILE, clears the enrollee flag, alerts the user
                        // and logs in.
                        CurrentUserSingleton.isAccountRestricted = true;
                        CurrentUserSingleton.Instance.CurrentUser.UserLoginType = Enums.UserLoginType.WCCMOBILE;
                        CurrentUserSingleton.IsEnrolleeToParticipant = false;
                        await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], BaseConfiguration.TextFamilyInformationChanged[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                        _iAppContext.IsLoggedIn = true;
                    }
                }
                else
                {
                    // With at least one card, the user is switched to WCCMOBILE and is no longer
                    // treated as an enrollee, whatever the cards' verify state.
                    CurrentUserSingleton.Instance.CurrentUser.UserLoginType = Enums.UserLoginType.WCCMOBILE;
                    CurrentUserSingleton.IsEnrolleeToParticipant = false;
                }

                // If a verified default card exists, the first such card becomes the active card
                // and the user is logged in directly.
                if (defaultCards.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = defaultCards[0].EBTCard;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = defaultCards[0].NickName;
                   
                    CurrentUserSingleton.isAccountRestricted = false;
                    _iAppContext.IsLoggedIn = true;
                }
                else if(defaultCards.Count == 0 && verifiedCards.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = false; 
                    await _navigation.PushAsync<EBTCardSelectPageViewModel>();
                }
                else
                {
                    // No verified card at all: the user is alerted, the account is marked
                    // restricted and the user is logged in with no active card.
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], BaseConfiguration.TextFamilyInformationChanged[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    CurrentUserSingleton.isAccountRestricted = true;
                    _iAppContext.IsLoggedIn = true;
                }
            }
            else
            {
                // A null response is treated like no usable cards: the list is emptied, the
                // account restricted, an alert shown and the user logged in.
                CurrentUserSingleton.ebtCards = new List<Core.MobileAllAccounts>();
                CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                CurrentUserSingleton.isAccountRestricted = true;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], BaseConfiguration.TextFamilyInformationChanged[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                _iAppContext.IsLoggedIn = true;
            }
        }

        /// Adds the account.
        public override async void AddAccount()
        {
            IsBusy = true;

            // Sent through the base ProcessWebServiceRequest with ADDACCOUNT; the result is cast
            // straight to an array of MobileAddAccount.
            var response = (Core.MobileAddAccount[])await base.ProcessWebServiceRequest(Enums.WebServiceRequestType.ADDACCOUNT);

            Console.WriteLine("Adding the EBT card to a family, ADD ACCOUNT service call info:-" + response);
            if (response == null)
            {
                // On a null response the method returns at once, leaving the entered values in
                // place.
                return;
            }
            else
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextAddedSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                // Same split as in VerifyAccount: an enrollee reloads the card list without
                // awaiting it, and anyone else goes back one page.
                if (CurrentUserSingleton.IsEnrolleeToParticipant)
                {
                    GetListOfEBTCards();
                }
                else
                {
                   
                    await _navigation.PopAsync();
                }
            }
            // Clears every field, including the nickname. The birth date goes to null, so the next
            // typed value is stored without slash formatting.
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            EBTCardNumber = configuration.EBTDigits17;
            ZipCode = "";
            NickName = "";
            CardholderBirthDate = null;
            IsBusy = false;
        }

        /// Wccs the push.
        /// The type.
        public override async void WCCPush(Enums.NavigationType type)
        {
            IsBusy = true;
            // Compares by Value; only the manage-account navigation type pushes a page, and any
            // other type just toggles IsBusy.
            if (type.Value == Enums.NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
            {
                 await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
            }
            IsBusy = false;
        }
        #endregion IBaseAuthPageViewModel Members...

        /// Appends the pay load.
        /// The request type.
        public override RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType)
        {
            // Builds named parameters for the request type. Every branch sends the token and
            // device details. ADDACCOUNT adds the form fields, VERIFYACCOUNT adds them without the
            // nickname but with the old card, and any other type gets an empty set.
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            RequestParams requestParam = new RequestParams();
            if (requestType == Enums.WebServiceRequestType.ALLACCOUNT)
            {
                // The null-conditional passes a null token when there is no current user.
                requestParam.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // A missing push token is sent as "", not null.
                requestParam.Add("PushToken", configuration.PushToken == null ? "" : configuration.PushToken.ToString());
                // Only the exact platform string "iOS" maps to the iOS device type; every other
                // platform is reported as Android.
                requestParam.Add("DeviceType", Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
                requestParam.Add("OldPushToken", configuration.OldPushToken == null ? "" : configuration.OldPushToken.ToString());
                requestParam.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                // Sent as "Manufacturer-Model", for example "Acme-X1".
                requestParam.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                // Sent as "version.build", for example version 2 and build 15 give "2.15".
                requestParam.Add("Version", string.Format("{0}.{1}", configuration.AppVersion.ToString(), configuration.CurrentAppBuildNumber.ToString()));
            }
            else if (requestType == Enums.WebServiceRequestType.ADDACCOUNT)
            {
                requestParam.Add("EBTCard", EBTCardNumber);
                requestParam.Add("ZipCode", ZipCode);
                requestParam.Add("NickName", NickName);
                // The birth date goes out as the MM/dd/yyyy string built by the setter and checked
                // in OnConfirmCommand, not as a DateTime.
                requestParam.Add("BirthDate", CardholderBirthDate);
                requestParam.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParam.Add("PushToken", configuration.PushToken == null ? "" : configuration.PushToken.ToString());
                requestParam.Add("DeviceType", Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
                requestParam.Add("OldPushToken", configuration.OldPushToken == null ? "" : configuration.OldPushToken.ToString());
                requestParam.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParam.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                requestParam.Add("Version", string.Format("{0}.{1}", configuration.AppVersion.ToString(), configuration.CurrentAppBuildNumber.ToString()));
            }
            else if (requestType == Enums.WebServiceRequestType.VERIFYACCOUNT)
            {
                // OldEBTCard is the card held in CurrentUserSingleton.ebtCard. VerifyAccount
                // compares the same value when it swaps the session's active card.
                requestParam.Add("OldEBTCard", CurrentUserSingleton.ebtCard);
                requestParam.Add("EBTCard", EBTCardNumber);
                requestParam.Add("ZipCode", ZipCode);
                requestParam.Add("BirthDate", CardholderBirthDate);
                requestParam.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParam.Add("PushToken", configuration.PushToken == null ? "" : configuration.PushToken.ToString());
                requestParam.Add("DeviceType", Device.RuntimePlatform == "iOS" ? Enums.DeviceType.IOS.Value.ToString() : Enums.DeviceType.ANDROID.Value.ToString());
                requestParam.Add("OldPushToken", configuration.OldPushToken == null ? "" : configuration.OldPushToken.ToString());
                requestParam.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParam.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                requestParam.Add("Version", string.Format("{0}.{1}", configuration.AppVersion.ToString(), configuration.CurrentAppBuildNumber.ToString()));
            }
            return requestParam;
        }

        /// Cleanups this instance.
        private void cleanup()
        {
            // Setting null first and then "" leaves the field at "", because the second set goes
            // through the raw branch, so the next typed value gets slash formatting.
            CardholderBirthDate = null;
            // The card number becomes "" here rather than EBTDigits17. Both values fail the check
            // in OnConfirmCommand.
            EBTCardNumber = "";
            ZipCode = "";
            CardholderBirthDate = "";
            NickName = "";
        }

        /// Shows the error.
        /// The message.
        protected override async void ShowError(string message)
        {
            // Does nothing unless the inherited _error field is set. It is cleared at the end, so
            // later calls return at once until _error is set again.
            if (_error == null)
            {
                return;
            }

            bool result = false;

            // The incoming message is matched against index 0 of each validation text and code
            // array, but the alert shows the text for the current LangNum.
            if (message.Equals(Config.Configuration.EBTValidation[0]) || message.Equals(Config.Configuration.EBTValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Config.Configuration.EBTValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Config.Configuration.ZIPValidation[0]) || message.Equals(Config.Configuration.ZIPValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Config.Configuration.ZIPValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Config.Configuration.DOBValidation[0]) || message.Equals(Config.Configuration.DOBValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Config.Configuration.DOBValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Config.Configuration.EmailValidation[0]) || message.Equals(Config.Configuration.EmailValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Config.Configuration.EmailValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Config.Configuration.EmailAccountAlreadyExists[0]) || message.Equals(Config.Configuration.EmailAccountAlreadyExistsCode[0]))
            {
                // For an existing email account, the incoming message itself is shown rather than
                // a localized text.
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], message, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (string.IsNullOrEmpty(message))
            {
                // An empty message gets an alert with an empty title and Try Again or Cancel
                // buttons.
                result = await _dialogProvider.DisplayAlert(message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            }
            else if (message.Contains("Manage EBT Account screen"))
            {
                await _dialogProvider.DisplayAlert(message, "", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                result = false;
            }
			else
            {
                // Any other message becomes the alert title, with a Try Again or Cancel choice.
                result = await _dialogProvider.DisplayAlert(message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            } 
            _error = null;
            // Choosing Try Again reruns AddAccount with the field values as they stand. The first
            // five branches show OK-only alerts and never set result.
            if (result)
            {
                AddAccount();
            } 
        }
    }
}
