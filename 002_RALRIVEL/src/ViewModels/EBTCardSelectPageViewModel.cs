/*
 * Backs a page that lists the signed-in user's EBT cards, lets the user make one the default, and
 * verifies a further card from its number, birth date and ZIP code. The card list is read from
 * CurrentUserSingleton.ebtCards and wrapped in Items2. MessagingCenter messages trigger a refresh,
 * a cleanup, or a new default choice that rewrites each card's Defaultcard flag. ProceedCommand
 * runs OnMakeDefault, which sends MANAGEACCOUNT and then SELECTACCOUNT. ConfirmCommand validates
 * the form and then runs OnVerifyAccount, which sends VERIFYACCOUNT. AppendPayLoad builds each
 * request's parameters from the current property values, so those values must be set before a
 * request is sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Config;
using Core;
using Enums;
using DraviRia.Extensions;
using SoldaRex.Exceptions;
using RALRIVEL.Interfaces;
using Xamarin.Forms;
using static Core.MobileSelectAccount;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// The service calls, IsBusy, Title, FaTitle and the base refresh all come from the base view
    /// model. This class supplies the page state, the commands and the request payloads through the
    /// overrides below.
    /// </summary>
    public class EBTCardSelectPageViewModel : DraviRia.ViewModels.BaseViewModel, DalsaNor.Interfaces.IEBTCardSelectPageViewModel, global::Interfaces.INavigationAware
    {
        /// <summary>
        /// Each text property indexes a localized array by BaseConfiguration.LangNum on every read.
        /// After a language change the view shows new text only once refresh raises PropertyChanged
        /// for these names.
        /// </summary>
        public string TextProcessed => BaseConfiguration.TextProcessed[BaseConfiguration.LangNum];
        public string TextEntereRALRIVELCardNumber
        {
            get
            {
                // The configuration is fetched from DependencyService on each read, because the
                // card-number label comes from it rather than from BaseConfiguration.
                var _config = DependencyService.Get<global::Interfaces.IConfiguration>();
                return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + _config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum];
            }
        }
        /// <summary>
        /// The prompt is built from three localized pieces joined by single spaces: "enter", the
        /// birthdate label and the MM/DD/YY format hint.
        /// </summary>
        public string TextEnterCardholderBirthDate => BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPrimaryRALRIVELAccountHolderBirthdate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum];
        public string TextEnterMailingAddressZipCode => BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextPrimaryRALRIVELAccountHolderMailingZipCode[BaseConfiguration.LangNum];
        public string TextCardholderBirthDate => BaseConfiguration.TextPrimaryRALRIVELAccountHolderBirthdate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum];
        public string TextMailingAddressZipCode => BaseConfiguration.TextPrimaryRALRIVELAccountHolderMailingZipCode[BaseConfiguration.LangNum];
        public string TextEnterNickname => BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextNickName[BaseConfiguration.LangNum];
        public string TextConfirm => BaseConfiguration.TextConfirm[BaseConfiguration.LangNum];
        public string TextSelectDefaultEBTCard => BaseConfiguration.TextSelectDefaultCard[BaseConfiguration.LangNum];
        public string TextProceed => BaseConfiguration.TextProceed[BaseConfiguration.LangNum];

        /// <summary>
        /// The four DynamicRowNumber properties hold row positions as strings. The constructor sets
        /// them to "1" through "4" for card number, birth date, ZIP and nickname, and nothing else
        /// in this class changes them.
        /// </summary>
        private string _dynamicRowNumberDOB;
        public string DynamicRowNumberDOB
        {
            get { return _dynamicRowNumberDOB; }
            set { _dynamicRowNumberDOB = value; OnPropertyChanged("DynamicRowNumberDOB"); }
        }
        private string _dynamicRowNumberZip;
        public string DynamicRowNumberZip
        {
            get { return _dynamicRowNumberZip; }
            set { _dynamicRowNumberZip = value; OnPropertyChanged("DynamicRowNumberZip"); }
        }
        private string _dynamicRowNumberEBT;
        public string DynamicRowNumberEBT
        {
            get { return _dynamicRowNumberEBT; }
            set { _dynamicRowNumberEBT = value; OnPropertyChanged("DynamicRowNumberEBT"); }
        }
        private string _dynamicRowNumberNickName;
        public string DynamicRowNumberNickName
        {
            get { return _dynamicRowNumberNickName; }
            set { _dynamicRowNumberNickName = value; OnPropertyChanged("DynamicRowNumberNickName"); }
        }

        /// <summary>
        /// Sets the initial page state and subscribes to three MessagingCenter messages, each with
        /// a string sender. The parameterless constructor below does neither.
        /// </summary>
        public EBTCardSelectPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service,
       global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory,
       global::Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            ShowDefaultMessage = false;
            // Setting IsRefreshing also sets IsBusy (see its setter), so the page starts busy
            // until GetEBTCards finishes.
            IsRefreshing = true;
            IsDefaultCardSelectedHide = false;

            Title = BaseConfiguration.TextSelectEBTCard[BaseConfiguration.LangNum];

            DynamicRowNumberEBT = "1";
            DynamicRowNumberDOB = "2";
            DynamicRowNumberZip = "3";
            DynamicRowNumberNickName = "4";


            // The payload of this message is a card number. Every card equal to it gets
            // Defaultcard "1" and every other card gets "0". For example, with cards A, B and C
            // and payload B, only B is marked, and then EBTCard and NickName2 take B's number and
            // nickname.
            MessagingCenter.Subscribe<string, string>("EBTCardSelect", "EBTCardSelected", (sender, ebtcard) =>
            {
                // Empties the existing list object before a new EBTCardSelectItemList replaces it,
                // so anything still holding the old list sees no items.
                if (Items2 != null && Items2.Items.Count() > 0)
                {
                    Items2.Items.Clear();
                }
                foreach (var ebt in CurrentUserSingleton.ebtCards)
                {
                    if (ebt.EBTCard.Equals(ebtcard))
                        ebt.Defaultcard = "1";
                    else
                        ebt.Defaultcard = "0";
                }
                if (CurrentUserSingleton.ebtCards != null)
                {
                    Items2 = new EBTCardSelectItemList(CurrentUserSingleton.ebtCards);
                }
                // Takes the first card marked "1". If none is marked, EBTCard, NickName2 and
                // IsDefaultCardSelected keep their previous values.
                foreach (var item in CurrentUserSingleton.ebtCards)
                {
                    if (item.Defaultcard.Equals("1"))
                    {
                        IsDefaultCardSelected = true;
                        EBTCard = item.EBTCard;
                        NickName2 = item.NickName;
                        break;
                    }
                }
                OnPropertyChanged("Items2");
                OnPropertyChanged("IsDefaultCardSelected");
            });
            // A "Refresh" message reloads the cards and resets the form. A "Cleanup" message
            // empties the list and leaves the page busy.
            MessagingCenter.Subscribe<string, string>("Refresh", "EBTCardSelectPage", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "EBTCardSelectPageCleanup", (sender, arg) =>
            {
                cleanup();
            });
        }
        /// <summary>
        /// Sets no initial state and subscribes to no messages, and all fields stay at their
        /// defaults.
        /// </summary>
        public EBTCardSelectPageViewModel()
        {
        }

        /// <summary>
        /// IsRefreshing is left true, and with it IsBusy, until the next refresh runs GetEBTCards
        /// and clears it.
        /// </summary>
        private void cleanup()
        {
            if (Items2 != null && Items2.Items != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }
            ShowDefaultMessage = false;
            IsDefaultCardSelectedHide = true;
            IsRefreshing = true;
        }

        /// <summary>
        /// FaTitle is always set from the first language entry (index 0), before the base refresh.
        /// Title then uses the current language.
        /// </summary>
        public override void refresh()
        {
            base.FaTitle = BaseConfiguration.TextSelectEBTCard[0];
            base.refresh();
            Title = BaseConfiguration.TextSelectEBTCard[BaseConfiguration.LangNum];
            OnPropertyChanged("TextNoNotificationsAreAvailable");
            OnPropertyChanged("TextNoNotificationsAreAvailable");
            IsRefreshing = true;
            IsNotEmpty = false;
            ShowDefaultMessage = false;
            // GetEBTCards is async void but contains no await, so it runs to completion before the
            // next line.
            GetEBTCards();
            IsRefreshing = false;
            var _config = DependencyService.Get<global::Interfaces.IConfiguration>();
            // The card number resets to the configured EBTDigits17 value, which OnConfirmCommand
            // treats the same as an empty field.
            EBTCardNumber = _config.EBTDigits17;
            ZipCode = "";
            // Setting "" rather than null matters: once the stored value is non-null, the
            // CardholderBirthDate setter starts inserting slashes into typed input.
            CardholderBirthDate = "";
            NickName = "";
            NickName2 = "";

            // Raises change notifications for the text properties so that bound labels re-read
            // them in the current language.
            OnPropertyChanged(nameof(TextEntereRALRIVELCardNumber));
            OnPropertyChanged(nameof(TextEnterCardholderBirthDate));
            OnPropertyChanged(nameof(TextEnterMailingAddressZipCode));
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged(nameof(TextCardholderBirthDate));
            OnPropertyChanged(nameof(TextMailingAddressZipCode));
            OnPropertyChanged(nameof(TextEnterNickname));
            OnPropertyChanged(nameof(TextSelectDefaultEBTCard));
            OnPropertyChanged(nameof(TextProcessed));
            OnPropertyChanged(nameof(TextConfirm));
            OnPropertyChanged(nameof(TextProceed));
        }

        /// <summary>
        /// Rebuilds Items2 from the shared card list, chooses between the list and the default
        /// message, and copies the default card into EBTCard and NickName2.
        /// </summary>
        public override async void GetEBTCards()
        {
            if (Items2 != null && Items2.Items.Count() > 0)
            {
                Items2.Items.Clear();
            }
            if (CurrentUserSingleton.ebtCards != null)
            {
                Items2 = new EBTCardSelectItemList(CurrentUserSingleton.ebtCards);
            }

            // A list with items shows the list. An empty list, or no list object at all, shows the
            // default message instead.
            if (Items2 != null)
            {
                if (Items2.Items.Count() > 0)
                {
                    IsNotEmpty = true;
                    ShowDefaultMessage = false;
                }
                else
                {
                    IsNotEmpty = false;
                    ShowDefaultMessage = true;
                }
            }
            else
            {
                IsNotEmpty = false;
                ShowDefaultMessage = true;
            }
            foreach (var item in CurrentUserSingleton.ebtCards)
            {
                if (item.Defaultcard.Equals("1"))
                {
                    IsDefaultCardSelected = true;
                    break;
                }
            }
            // EBTCard is the card that OnMakeDefault checks and that the SELECTACCOUNT and
            // MANAGEACCOUNT payloads send.
            foreach (var item in CurrentUserSingleton.ebtCards)
            {
                if (item.Defaultcard.Equals("1"))
                {
                    IsDefaultCardSelected = true;
                    EBTCard = item.EBTCard;
                    NickName2 = item.NickName;
                    break;
                }
            }
            // Also clears IsBusy, through the IsRefreshing setter.
            IsRefreshing = false;
        }

        /// <summary>
        /// A new Command is created on every read of this property. It runs only the synchronous
        /// validation in OnConfirmCommand, which starts the verification request itself.
        /// </summary>
        public ICommand ConfirmCommand => new Command(async () =>
        {
            OnConfirmCommand();
        });

        /// <summary>
        /// Makes EBTCard the default card. An unverified card is refused before anything else
        /// happens; otherwise the user is asked to confirm, and the code sends MANAGEACCOUNT then
        /// SELECTACCOUNT and updates the session card only after both return non-null.
        /// </summary>
        public async void OnMakeDefault()
        {
            this._iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextMakeDefault[0], "OnMakeDefault");

            // Only the first card whose number equals EBTCard is checked. A Verify value of "0"
            // blocks the change. If no card matches, the check passes.
            var currVerifyState = CurrentUserSingleton.ebtCards.Where(item => item.EBTCard.Equals(EBTCard)).ToList();

            if (currVerifyState.Count > 0 && currVerifyState[0].Verify.Equals("0"))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                    BaseConfiguration.TextSelectedCardNotVerified[BaseConfiguration.LangNum],
                    BaseConfiguration.TextOK[BaseConfiguration.LangNum]);

                return;
            }

            // IsBusy is set before the confirmation dialog. Every path from here on reaches the
            // IsBusy = false at the end, including when the user declines.
            IsBusy = true;
            var confirm = await _dialogProvider.DisplayAlert(BaseConfiguration.TextConfirm[BaseConfiguration.LangNum],
                BaseConfiguration.TextMakeDefault[BaseConfiguration.LangNum],
                BaseConfiguration.TextYes[BaseConfiguration.LangNum],
                BaseConfiguration.TextNo[BaseConfiguration.LangNum]);

            if (confirm)
            {
                // Sends MANAGEACCOUNT with Remove "0" and AddDefault "1" (see AppendPayLoad). A
                // null response shows the failure alert and skips SELECTACCOUNT.
                var response = (MobileManageAccount[])await ProcessWebServiceRequest(WebServiceRequestType.MANAGEACCOUNT);
                if (response != null)
                {
                    var userEBTCardList = new List<MobileManageAccount>();
                    var processedMessge = response.Select(t => t).ToList().FirstOrDefault();

                    // SELECTACCOUNT runs only after MANAGEACCOUNT succeeds. A null result changes
                    // no session state and shows no alert.
                    var result = (MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.SELECTACCOUNT);
                    if (result != null)
                    {
                        // The shared session fields take the chosen card so that other pages read
                        // it as the active card.
                        CurrentUserSingleton.ebtCard = EBTCard;
                        CurrentUserSingleton.sessionActiveEBTCard = EBTCard;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = NickName2;
                        // The home greeting shows the signed-in user's card: the chosen one from now on.
                        CurrentUserSingleton.Instance.CurrentUser.EBTCardNumber = EBTCard;
                        // The label is the nickname (or nothing), then twelve asterisks, then
                        // EBTCard from index 12 onward. For example, nickname "Home" and card
                        // "1111222233334444" give "Home(************4444)". EBTCard needs at least
                        // 12 characters, or Substring throws.
                        ActiveEBTCard = (string.IsNullOrEmpty(NickName2) ? "" : NickName2) + "(************" + EBTCard.Substring(12) + ")";
                        CurrentUserSingleton.isAccountRestricted = false;
                        this._iAppContext.IsLoggedIn = true;
                    }

                    IsBusy = false;
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                        BaseConfiguration.TextUnableToSelectDefault[BaseConfiguration.LangNum],
                        BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Checks the form in order: card number, birth date present, birth date parseable, birth
        /// date not in the future, then ZIP. The first failure shows its message and stops; if all
        /// pass, OnVerifyAccount runs.
        /// </summary>
        private void OnConfirmCommand()
        {
            this._iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnConfirmCommand");

            var _config = DependencyService.Get<global::Interfaces.IConfiguration>();
            // The configured EBTDigits17 value counts as "not entered", because refresh and a
            // successful verification put it back into the field.
            if (string.IsNullOrEmpty(EBTCardNumber) || EBTCardNumber.Equals(_config.EBTDigits17))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + _config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(CardholderBirthDate))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                return;
            }
            else
            {
                // The birth date must match MM/dd/yyyy exactly under en-US rules. For example,
                // "02/15/1990" passes, while "13/01/1990" and "02/30/1990" fail because they are
                // not real dates.
                string[] formats = { "MM/dd/yyyy" };

                DateTime dateTime;
                var parse = DateTime.TryParseExact(CardholderBirthDate, formats, new CultureInfo("en-US"),
                                        DateTimeStyles.None, out dateTime);

                if (!parse)
                {
                    ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextBirthDate[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextinMMDDYYFormat[BaseConfiguration.LangNum]);
                    return;
                }
                else
                {
                    // The date is compared with the current date and time, so today's date, taken
                    // at midnight, passes and only later dates are rejected.
                    if (DateTime.Now < dateTime)
                    {
                        ShowValidationError(BaseMessages.BirthDateCannotBeFutureDate);
                        return;
                    }
                }
            }
            // The ZIP code is only checked for being non-empty; its format is not checked here.
            if (string.IsNullOrEmpty(ZipCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextAuthorizedRepresentative[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextMailingAddressZipCode[BaseConfiguration.LangNum]);
                return;
            }
            OnVerifyAccount();
        }

        /// <summary>
        /// These backing fields hold the page state that the properties below expose to the view
        /// with change notification.
        /// </summary>
        private bool _showDefaultMessage;
        private string _ebtCard;
        private string _nickName2;
        private string _isRemove;
        private string _isMakeDefault;
        private EBTCardSelectItemList _items;
        private bool _isNotEmpty;
        private bool _isRefreshing;
        private bool _isDefaultCardSelected;
        private bool _isDefaultCardSelectedHide;
        private bool _isVerify;
        private string _zipCode;
        private string _ebtCardNumber;
        private string _cardholderBirthDate;
        private string _nickName;

        public string EBTCard
        {
            get
            {
                return _ebtCard;
            }
            set
            {
                _ebtCard = value;
                OnPropertyChanged("EBTCard");
            }
        }
        public string NickName2
        {
            get { return _nickName2; }
            set
            {
                _nickName2 = value;
                OnPropertyChanged("NickName2");
            }
        }

        public string IsRemove
        {
            get { return _isRemove; }
            set
            {
                _isRemove = value;
                OnPropertyChanged("IsRemove");
            }
        }

        public string IsMakeDefault
        {
            get { return _isMakeDefault; }
            set
            {
                _isMakeDefault = value;
                OnPropertyChanged("IsMakeDefault");
            }
        }


        /// <summary>
        /// The list object bound to the page. GetEBTCards and the EBTCardSelected handler replace
        /// it with a new EBTCardSelectItemList built from CurrentUserSingleton.ebtCards.
        /// </summary>
        public EBTCardSelectItemList Items2
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items2");
            }
        }

        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set { _isNotEmpty = value; OnPropertyChanged("IsNotEmpty"); }
        }
        /// <summary>
        /// Setting IsRefreshing also sets IsBusy to the same value, so any refresh-state change
        /// overwrites a busy flag set elsewhere.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); IsBusy = value; }
        }

        /// <summary>
        /// Set to true when a card marked "1" is found. Nothing in this class sets it back to
        /// false.
        /// </summary>
        public bool IsDefaultCardSelected
        {
            get { return _isDefaultCardSelected; }
            set { _isDefaultCardSelected = value; OnPropertyChanged("IsDefaultCardSelected"); }
        }
        public bool IsDefaultCardSelectedHide
        {
            get { return _isDefaultCardSelectedHide; }
            set { _isDefaultCardSelectedHide = value; OnPropertyChanged("IsDefaultCardSelectedHide"); }
        }



        /// <summary>
        /// A new Command is created on every read of this property. Each execution starts
        /// OnMakeDefault, which runs on its own as async void.
        /// </summary>
        public ICommand ProceedCommand => new Command(() =>
        {
            OnMakeDefault();
        });

        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set { _showDefaultMessage = value; OnPropertyChanged("ShowDefaultMessage"); }
        }

        public bool IsVerify
        {
            get { return _isVerify; }
            set { _isVerify = value; OnPropertyChanged("IsVerify"); }
        }

        public string ZipCode
        {
            get
            {
                return _zipCode;
            }
            set
            {
                _zipCode = value;
                OnPropertyChanged("ZipCode");
            }
        }
        public string EBTCardNumber
        {
            get { return _ebtCardNumber; }
            set { _ebtCardNumber = value; OnPropertyChanged("EBTCardNumber"); }
        }
        /// <summary>
        /// Formats typed digits as MM/dd/yyyy, but only when the stored value is already non-null.
        /// After a null, the next value is stored as given and later values are formatted.
        /// </summary>
        public string CardholderBirthDate
        {
            get
            {
                return _cardholderBirthDate;
            }
            set
            {
                if (_cardholderBirthDate != null)
                {
                    if (value != null)
                    {
                        // Strips existing slashes and then re-inserts them, so the result is the
                        // same however the user typed them. For example, "0215" becomes "02/15",
                        // "02/151990" becomes "02/15/1990", and "021519901" becomes "02/15/19901",
                        // which is then cut to "02/15/1990".
                        _cardholderBirthDate = value.Replace("/", "");
                        if (_cardholderBirthDate.Length >= 3)
                        {
                            _cardholderBirthDate = _cardholderBirthDate.Substring(0, 2) + "/" + _cardholderBirthDate.Substring(2);
                        }
                        if (_cardholderBirthDate.Length >= 6)
                        {
                            _cardholderBirthDate = _cardholderBirthDate.Substring(0, 5) + "/" + _cardholderBirthDate.Substring(5);
                        }
                        if (_cardholderBirthDate.Length > 10)
                        {
                            _cardholderBirthDate = _cardholderBirthDate.Substring(0, 10);
                        }
                    }
                    else
                        _cardholderBirthDate = value;
                }
                else
                    _cardholderBirthDate = value;
                OnPropertyChanged("CardholderBirthDate");
            }
        }
        public string NickName
        {
            get
            {
                return _nickName;
            }
            set
            {
                _nickName = value;
                OnPropertyChanged("NickName");
            }
        }

        /// <summary>
        /// Sends VERIFYACCOUNT with the typed card number, ZIP and birth date. On success it marks
        /// the user logged in and clears the form. Each failure shows a message, and IsBusy is
        /// cleared on every path by the finally block.
        /// </summary>
        public async void OnVerifyAccount()
        {
            IsBusy = true;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextVerify[0], "OnVerifyCommand");
            try
            {
                var response = await ProcessUserWebServiceRequest(WebServiceRequestType.VERIFYACCOUNT);

                // A null response counts as a failed verification. The return still runs the
                // finally block.
                if (response == null)
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum],
                        BaseConfiguration.TextUnableVerifyAccount[BaseConfiguration.LangNum],
                        BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    IsBusy = false;
                    return;
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum],
                           BaseConfiguration.TextVerifiedSuccessfully[BaseConfiguration.LangNum],
                           BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    this._iAppContext.IsLoggedIn = true;
                    System.Console.WriteLine("Verification of the EBT card / Famiy details, VERIFY ACCOUNT service call:-" + response?.ToString());

                    var _config = DependencyService.Get<global::Interfaces.IConfiguration>();
                    EBTCardNumber = _config.EBTDigits17;
                    ZipCode = "";
                    // Resetting to null means the next birth-date input is stored without slash
                    // formatting (see the setter), while the card field goes back to the
                    // EBTDigits17 value.
                    CardholderBirthDate = null;
                }
            }
            catch (TELMEVONotAvailableException exc)
            {
                _error = exc;
                ShowError(_error.Message);
            }
            catch (FormatException exc)
            {
                _error = exc;
                ShowError(_error.Message);
            }
            catch (TELMEVOInvalidResponseException exc)
            {
                _error = exc;
                ShowError(_error.Message);
            }
            catch (Exception exc)
            {
                _error = exc;
                ShowError(_error.Message);
            }
            finally
            {
                IsBusy = false;
            }
            IsBusy = false;
        }

        /// <summary>
        /// Builds the request parameters for the four request types handled here. All four carry
        /// the user token, push tokens, device type, OS version, device model and app version. Any
        /// other request type gets an empty parameter set.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var _config = DependencyService.Get<global::Interfaces.IConfiguration>();
            var requestParams = new SoldaRex.Models.RequestParams();
            if (requestType == WebServiceRequestType.ALLACCOUNT)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // A null push token is sent as an empty string rather than omitted.
                requestParams.Add("PushToken", _config.PushToken == null ? "" : _config.PushToken.ToString());
                // DeviceType is IOS when RuntimePlatform is "iOS" and ANDROID for any other
                // platform.
                requestParams.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                requestParams.Add("OldPushToken", _config.OldPushToken == null ? "" : _config.OldPushToken.ToString());

                requestParams.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParams.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                // Version is sent as AppVersion and CurrentAppBuildNumber joined by a dot.
                requestParams.Add("Version", string.Format("{0}.{1}", _config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
            }
            if (requestType == WebServiceRequestType.SELECTACCOUNT)
            {
                // SELECTACCOUNT sends the selected card, EBTCard, not the number typed into the
                // form.
                requestParams.Add("EBTCard", EBTCard);
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("PushToken", _config.PushToken == null ? "" : _config.PushToken.ToString());
                requestParams.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                requestParams.Add("OldPushToken", _config.OldPushToken == null ? "" : _config.OldPushToken.ToString());
                requestParams.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParams.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                requestParams.Add("Version", string.Format("{0}.{1}", _config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
            }
            if (requestType == WebServiceRequestType.MANAGEACCOUNT)
            {
                requestParams.Add("EBTCard", EBTCard);
                // MANAGEACCOUNT always asks to keep the card (Remove "0") and to make it the
                // default (AddDefault "1").
                requestParams.Add("Remove", "0");
                requestParams.Add("AddDefault", "1");
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("PushToken", _config.PushToken == null ? "" : _config.PushToken.ToString());
                requestParams.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                requestParams.Add("OldPushToken", _config.OldPushToken == null ? "" : _config.OldPushToken.ToString());
                requestParams.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParams.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                requestParams.Add("Version", string.Format("{0}.{1}", _config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
            }
            if (requestType == WebServiceRequestType.VERIFYACCOUNT)
            {
                // VERIFYACCOUNT sends the typed EBTCardNumber, and the birth date as the
                // MM/dd/yyyy string that OnConfirmCommand validated.
                requestParams.Add("EBTCard", EBTCardNumber);
                requestParams.Add("ZipCode", ZipCode);
                requestParams.Add("BirthDate", CardholderBirthDate);
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                requestParams.Add("PushToken", _config.PushToken == null ? "" : _config.PushToken.ToString());
                requestParams.Add("DeviceType", Xamarin.Forms.Device.RuntimePlatform == "iOS" ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
                requestParams.Add("OldPushToken", _config.OldPushToken == null ? "" : _config.OldPushToken.ToString());
                requestParams.Add("OSVersion", string.Format("{0}", Xamarin.Essentials.DeviceInfo.VersionString));
                requestParams.Add("DeviceModel", string.Format("{0}-{1}", Xamarin.Essentials.DeviceInfo.Manufacturer, Xamarin.Essentials.DeviceInfo.Model));
                requestParams.Add("Version", string.Format("{0}.{1}", _config.AppVersion.ToString(), _config.CurrentAppBuildNumber.ToString()));
            }
            return requestParams;
        }
        /// <summary>
        /// Returns this instance, so code working through the interface can reach the view model
        /// itself.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
    }
}
