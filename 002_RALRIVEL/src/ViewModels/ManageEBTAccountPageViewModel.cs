/*
 * Loads the signed-in user's EBT cards from the web service, decides which card is active for the
 * session, and handles select, remove, make-default, verify and nickname actions. Those actions
 * arrive either as MessagingCenter messages from native list cells or as bound commands. State is
 * shared through CurrentUserSingleton: the card list, the session's active card and nickname, and
 * the restriction flag. Before a request, the target card and the Remove/AddDefault flags are
 * stored in EBTCard, IsRemove and IsMakeDefault, which AppendPayLoad reads when building that
 * request's parameters. Most actions confirm with a dialog, call the service, show the outcome,
 * then reload the list through GetListOfEBTCards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core;
using DraviRia.Extensions;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;
using Xamarin.Essentials;
using Enums;
using Config;
using Enums;
using Services;
using DalsaNor.Interfaces;
using Config;
using ViewModels;
using Interfaces;
using DataObjects;
using Factories;
using DraviRia.ViewModels;
using DeviceType = Enums.DeviceType;

namespace RALRIVEL.ViewModels
{
    public class ManageEBTAccountPageViewModel : BaseViewModel, IBaseManageEBTAccountPageViewModel, IWCCViewModel, INavigationAware
    {
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Label texts index each localized string array by BaseConfiguration.LangNum, so they
        /// follow the current language; refresh re-raises some of them after a language change.
        /// </summary>
        public string TextAddCard => BaseConfiguration.TextAddCard[BaseConfiguration.LangNum];
        public string TextActiveAccount => BaseConfiguration.TextCurrentActiveAccount[BaseConfiguration.LangNum];
        public string TextConfirm => BaseConfiguration.TextConfirm[BaseConfiguration.LangNum];
        private bool _isNotEmpty;
        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged(nameof(IsNotEmpty));
            }
        }

        private string _isRemove;
        public string IsRemove
        {
            get { return _isRemove; }
            set
            {
                _isRemove = value;
                OnPropertyChanged(nameof(IsRemove));
            }
        }

        private string _isMakeDefault;
        public string IsMakeDefault
        {
            get { return _isMakeDefault; }
            set
            {
                _isMakeDefault = value;
                OnPropertyChanged(nameof(IsMakeDefault));
            }
        }

        private bool _isVerify;
        public bool IsVerify
        {
            get { return _isVerify; }
            set
            {
                _isVerify = value;
                OnPropertyChanged(nameof(IsVerify));
            }
        }

        private bool _isNickNameShow;
        public bool IsNickNameShow
        {
            get { return _isNickNameShow; }
            set
            {
                _isNickNameShow = value;
                OnPropertyChanged(nameof(IsNickNameShow));
            }
        }

        /// <summary>
        /// Reads and writes CurrentUserSingleton.isAccountRestricted rather than a local field, so
        /// the flag persists across instances; the setter also raises the negated
        /// IsAccountNotRestricted so bindings on either stay in step.
        /// </summary>
        public bool IsAccountRestricted
        {
            get
            {
                return CurrentUserSingleton.isAccountRestricted;
            }
            set
            {            
                CurrentUserSingleton.isAccountRestricted = value;
                OnPropertyChanged(nameof(IsAccountRestricted));
                OnPropertyChanged(nameof(IsAccountNotRestricted));
            }
        }

        public bool IsAccountNotRestricted
        {
            get
            {
                return !CurrentUserSingleton.isAccountRestricted;
            }          
        }
        public string TextLogout => BaseConfiguration.TextLogout[BaseConfiguration.LangNum];

        private string _ebtCard;
        public string EBTCard
        {
            get { return _ebtCard; }
            set { _ebtCard = value;  OnPropertyChanged(nameof(EBTCard)); }
        }

        /// <summary>
        /// Formats typed input as MM/DD/YYYY-style text: slashes are stripped, then re-inserted
        /// after the second and fourth characters, and the result is cut to 10 characters.
        /// </summary>
        private string _cardholderBirthDate;
        public string CardholderBirthDate
        {        
            get
            { return _cardholderBirthDate; }
            set
            {
                // The first assignment while the field is still null, and any null assignment, is
                // stored unformatted; formatting applies only once a previous value exists.
                if (_cardholderBirthDate == null || value == null)
                {
                    _cardholderBirthDate = value;             
                }
                else
                {
                    // Traces: "01151990" gives "01/151990", then "01/15/1990". "0115199012" gives
                    // "01/15/199012", which is truncated to "01/15/1990". "011" gives "01/1", and
                    // "01" is left as is.
                    _cardholderBirthDate = value.Replace("/", "");
                    if (_cardholderBirthDate.Length >= 3)
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 2) + "/" + _cardholderBirthDate.Substring(2);
                    if (_cardholderBirthDate.Length >= 6)
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 5) + "/" + _cardholderBirthDate.Substring(5);
                    if(_cardholderBirthDate.Length > 10)
                        _cardholderBirthDate = _cardholderBirthDate.Substring(0, 10);
                }


                OnPropertyChanged(nameof(CardholderBirthDate));
            }
        }

        private string _zipCode;
        public string ZipCode
        {
            get { return _zipCode; }
            set { _zipCode = value; OnPropertyChanged(nameof(ZipCode)); }
        }

        private MobileUser _currentUser;
        public MobileUser CurrentUser
        {
            get { return _currentUser; }
            set { _currentUser = value; OnPropertyChanged(nameof(CurrentUser)); }
        }

        private AccountItemList _ebtAccountItemList;
        public AccountItemList EBTAccountItemList
        {
            get { return _ebtAccountItemList; }
            set
            {
                _ebtAccountItemList = value;
                OnPropertyChanged(nameof(EBTAccountItemList));
            }
        }

        string _userNickName;
        public string UserNickName
        {
            get { return _userNickName; }
            set { _userNickName = value; OnPropertyChanged(nameof(UserNickName)); }
        }

        /// <summary>
        /// Assigning an item here drives the select-account flow, so code that only needs to clear
        /// the selection writes _selectedItem directly, as cleanup does.
        /// </summary>
        MobileAllAccounts _selectedItem;
        public MobileAllAccounts SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // The value is stored before the guard, so while IsBusy is true the item is
                // remembered but no alert or selection request follows.
                _selectedItem = value;
                if (value == null || IsBusy) return;
                    EBTCard = _selectedItem.EBTCard;
                // A card whose Verify flag is "0" only shows the not-verified alert, which is not
                // awaited, and is never made active from here.
                if(value.Verify == "0")
                {
                    _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], BaseConfiguration.TextEBTNotVerify[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    return;
                }
                this.OnSelectAccountCommand(value);
            }
        }

        /// <summary>
        /// The title is set in the current language, and one MessagingCenter handler is subscribed
        /// per native cell action plus refresh and cleanup. In each Subscribe&lt;string, string&gt;
        /// call, the first string is the subscriber object and the second is the message name, so
        /// senders must use Send&lt;string, string&gt; with that message name and pass the card
        /// number or other text as the argument.
        /// </summary>
        public ManageEBTAccountPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            this.Title = BaseConfiguration.TextManageEBTAccount[BaseConfiguration.LangNum];
            MessagingCenter.Subscribe<string, string>("Refresh", "ManageEBTAccountPage", (sender, arg) =>
            {
                refresh();
            });
            MessagingCenter.Subscribe<string, string>("Cleanup", "ManageEBTAccountPageCleanup", (sender, arg) =>
            {
                cleanup();
            });

            // Remove: the card comes from the message argument, and IsRemove "1" with
            // IsMakeDefault "0" become the Remove and AddDefault parameters of the MANAGEACCOUNT
            // request sent by OnRemoveCommand.
            MessagingCenter.Subscribe<string, string>("NativeEBTRemoveCellAction", "NativeEBTRemoveCellAction", (sender, arg) =>
            {
                this.EBTCard = arg;
                this.IsRemove = "1";
                this.IsMakeDefault = "0";
                this.OnRemoveCommand();
            });

            // Verify reuses the add-account page: IsEBTCardVerify is set true and the card is
            // stored in CurrentUserSingleton.ebtCard before the push, whereas OnAddAccountCommand
            // pushes the same page with the flag false.
            MessagingCenter.Subscribe<string, string>("NativeEBTVerifyCellAction", "NativeEBTVerifyCellAction", (sender, arg) =>
            {
                this.EBTCard = arg;
                this.IsNickNameShow = true;
                CurrentUserSingleton.IsEBTCardVerify = this.IsNickNameShow;
                CurrentUserSingleton.ebtCard = this.EBTCard;
                _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextVerify[0], "OnVerifyAccountIsCalling");
                this.WCCPush(NavigationType.ADDEBTACCOUNTNAVIGATION);
            });

            // Select with both flags "0": OnSelectAccountCommand looks up the card in the loaded
            // list and assigns SelectedItem, whose setter runs the verification check and the
            // activation request.
            MessagingCenter.Subscribe<string, string>("NativeEBTSelectedCellAction", "NativeEBTSelectedCellAction", (sender, arg) =>
            {
                this.EBTCard = arg;
                this.IsRemove = "0";
                this.IsMakeDefault = "0";
                this.OnSelectAccountCommand();
            });

            // Make default: IsMakeDefault "1" with IsRemove "0" turns the MANAGEACCOUNT request
            // into a default-card change.
            MessagingCenter.Subscribe<string, string>("NativeEBTMakeDefaultCellAction", "NativeEBTMakeDefaultCellAction", (sender, arg) =>
            {
                this.EBTCard = arg;
                this.IsRemove = "0";
                this.IsMakeDefault = "1";
                this.OnMakeDefault();
            });

            // The argument is card and nickname joined by '_': "card_nick" stores "card" and
            // "nick" in CurrentUserSingleton. With no underscore, only the card is stored and the
            // nickname stays empty. With "a_b_c", the nickname is "b" and the rest is dropped.
            MessagingCenter.Subscribe<string, string>("NativeEBTEditNicknameCellAction", "NativeEBTEditNicknameCellAction", (sender, args) =>
            {
                string ebtCard = string.Empty;
                string nickName = string.Empty;

                if (!String.IsNullOrEmpty(args))
                {
                    if (args.Split('_').Length > 1)
                    {
                        ebtCard = args.Split('_')[0];
                        nickName = args.Split('_')[1];
                    }
                    else
                    {
                        ebtCard = args.Split('_')[0];
                    }
                }

                CurrentUserSingleton.ebtCard = ebtCard;
                CurrentUserSingleton.nickName = nickName;

                // EBTCard receives the whole argument, nickname part included, not the split card
                // number.
                this.EBTCard = args;
                this.OnEditNickname();

            });

        }

        /// <summary>
        /// The parameterless constructor subscribes to no messages and sets no title or services.
        /// </summary>
        public ManageEBTAccountPageViewModel()
        {
        }

        /// <summary>
        /// Each read of a command property builds a new Command, and the action calls the
        /// synchronous-looking handler without awaiting it.
        /// </summary>
        public ICommand AddAccountCommand => new Command(async () =>
        {
            this.OnAddAccountCommand();
        });

        public void OnAddAccountCommand()
        {
            // Analytics entries use the index 0 text of each localized array, not the current
            // language.
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0],"OnAddAccountCommand");
            this.IsNickNameShow = false;
            CurrentUserSingleton.IsEBTCardVerify = this.IsNickNameShow;
            this.WCCPush(NavigationType.ADDEBTACCOUNTNAVIGATION);
          
        }

        public void OnEditNicknameCommand()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0],"OnEditNicknameCommand");
            this.WCCPush(NavigationType.EDITNICKNAMENAVIGATION);
          
        }

        /// <summary>
        /// IsBusy is raised for the duration of the push. Types are compared through their WCCEnum
        /// Value, so only the nickname and add-account navigation types lead anywhere, and any
        /// other type just toggles IsBusy.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (((WCCEnum)type).Value == ((WCCEnum)NavigationType.EDITNICKNAMENAVIGATION).Value)
            {
                await _navigation.PushAsync<EditNicknamePageViewModel>();
            }

            if (((WCCEnum)type).Value == ((WCCEnum)NavigationType.ADDEBTACCOUNTNAVIGATION).Value)
            {
                await _navigation.PushAsync<AddEBTAccountPageViewModel>();
            }

            IsBusy = false;
        }
        public ICommand RemoveCommand => new Command(async () =>
        {
            this.OnRemoveCommand();
        });


        /// <summary>
        /// Linear search over the loaded items by card number; the first match is assigned to
        /// SelectedItem, and setting x to Count ends the loop there. With no match, nothing
        /// happens.
        /// </summary>
        public async void OnSelectAccountCommand()
        {
            for (int x = 0; x < this.EBTAccountItemList.Items.Count; x++)
            {
                if (this.EBTAccountItemList.Items.ElementAt(x).EBTCard.Equals(this.EBTCard))
                {
                    this.SelectedItem = this.EBTAccountItemList.Items.ElementAt(x);
                    x = this.EBTAccountItemList.Items.Count;
                }
            }
        }

        /// <summary>
        /// The comparison uses EBTCard, which the SelectedItem setter has just set from the chosen
        /// item. Picking the card that is already session-active only shows an alert.
        /// </summary>
        public async void OnSelectAccountCommand(MobileAllAccounts mobileAllAccounts)
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextEBTActive[0], "OnSelectAccountCommand");
            if (this.EBTCard == CurrentUserSingleton.sessionActiveEBTCard)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextAlert[BaseConfiguration.LangNum], BaseConfiguration.TextAlreadyActiveEBT[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }            
            else
            {
                IsBusy = true;
                if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextConfirm[BaseConfiguration.LangNum], BaseConfiguration.TextAreyouSureMakeActive[BaseConfiguration.LangNum], BaseConfiguration.TextYes[BaseConfiguration.LangNum], BaseConfiguration.TextNo[BaseConfiguration.LangNum]))
                {
                    // A non-null SELECTACCOUNT response is treated as success. The session card
                    // and nickname are then taken from the argument, and the profile reload shows
                    // the activation message.
                    if ((MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.SELECTACCOUNT) != null)
                    {
                        CurrentUserSingleton.sessionActiveEBTCard = mobileAllAccounts.EBTCard;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = mobileAllAccounts.NickName;
                        // The active-card label is the nickname, or nothing, followed by the card
                        // with its first 12 characters masked. For example, nickname "Main" and
                        // card "1234567890123456" give "Main(************3456)". Substring(12)
                        // throws if the card has fewer than 12 characters.
                        this.ActiveEBTCard = (string.IsNullOrEmpty(mobileAllAccounts.NickName) ? "" : mobileAllAccounts.NickName) + "(************" + mobileAllAccounts.EBTCard.Substring(12) + ")";
                        // GetProfileInfo is async void and not awaited, so its request and success
                        // alert run alongside the navigation to the home menu below.
                        GetProfileInfo(true);
                    }

                    IsBusy = false;
                    // Once the user confirms, navigation to HOME happens whether or not the
                    // request succeeded; declining only clears IsBusy.
                    await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.HOME);
                }
                else
                {
                    IsBusy = false;
                }
                
            }
           
        }

        /// <summary>
        /// Sends whatever IsRemove and IsMakeDefault currently hold. The native remove handler sets
        /// them to "1" and "0" before calling this, and the list is reloaded after a confirmed
        /// request whether or not it succeeded.
        /// </summary>
        public async void OnRemoveCommand()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0],"OnRemoveCommand");
            IsBusy = true;
            if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextConfirm[BaseConfiguration.LangNum], BaseConfiguration.TextAreyouSureRemove[BaseConfiguration.LangNum], BaseConfiguration.TextYes[BaseConfiguration.LangNum], BaseConfiguration.TextNo[BaseConfiguration.LangNum]))
            {
                List<MobileManageAccount> list = new List<MobileManageAccount>();
                MobileManageAccount[] mobileManageAccount = (MobileManageAccount[])await ProcessWebServiceRequest(WebServiceRequestType.MANAGEACCOUNT);


                // A null response leaves list null, so the success alert and session update are
                // skipped.
                list = mobileManageAccount?.Select(t => t).ToList();

                if (list != null)
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextRemoveSuccessful[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    // If the removed card matches CurrentUserSingleton.selectedEBTCard, the
                    // session active card is cleared, so the reload below picks a new active card
                    // from the default verified cards.
                    if (this.EBTCard.Equals(CurrentUserSingleton.selectedEBTCard))
                    {
                        CurrentUserSingleton.sessionActiveEBTCard = null;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = null;
                    }
                }

                this.GetListOfEBTCards();
            }
            IsBusy = false;
        }

        /// <summary>
        /// The VERIFYACCOUNT payload sends ZipCode from this view model but BirthDate from
        /// CurrentUser.CardholderDate, not the CardholderBirthDate property. Any non-null response
        /// counts as verified.
        /// </summary>
        public async void OnVerifyCommand()
        {
            IsBusy = true;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0],"OnVerifyCommand");
            if (await ProcessWebServiceRequest(WebServiceRequestType.VERIFYACCOUNT) != null)
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextVerifiedSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextUnableVerifyAccount[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            IsBusy = false;
        }

        /// <summary>
        /// OnEditNicknameCommand starts an async push without awaiting it, so IsBusy is set back to
        /// false straight away, before WCCPush has finished.
        /// </summary>
        public async void OnEditNickname()
        {
            IsBusy = true;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0],"OnEditNickname");
            this.OnEditNicknameCommand();
            IsBusy = false;
        }

        public ICommand VerifyCommand => new Command(async () =>
        {
            this.OnVerifyCommand();
        });
        
        /// <summary>
        /// FaTitle always takes the index 0 text while Title follows the current language. Items
        /// are cleared first so the page does not show stale cards while GetListOfEBTCards waits
        /// for the service.
        /// </summary>
        public override void refresh()
        {
            FaTitle = BaseConfiguration.TextManageEBTAccount[0];
            base.refresh();
            Title = BaseConfiguration.TextManageEBTAccount[BaseConfiguration.LangNum];
            OnPropertyChanged(nameof(TextLogout));
            OnPropertyChanged(nameof(TextConfirm));
            this.CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            if(this.EBTAccountItemList != null && this.EBTAccountItemList.Items != null)
            {
                this.EBTAccountItemList.Items.Clear();
            }
            this.GetListOfEBTCards();
            this.GetListOfEBTCards();
        }

        /// <summary>
        /// The list is reloaded even when the user declines. On a non-null response,
        /// GetProfileInfo(false) refreshes the user's name and shows the default-changed message.
        /// </summary>
        public async void OnMakeDefault()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextMakeDefault[0],"OnMakeDefault");
            IsBusy = true;
            if (await _dialogProvider.DisplayAlert(BaseConfiguration.TextConfirm[BaseConfiguration.LangNum], BaseConfiguration.TextAreyouSureMakeDefault[BaseConfiguration.LangNum], BaseConfiguration.TextYes[BaseConfiguration.LangNum], BaseConfiguration.TextNo[BaseConfiguration.LangNum]))
            {
                List<MobileManageAccount> list = new List<MobileManageAccount>();
                MobileManageAccount[] mobileManageAccount = (MobileManageAccount[])await ProcessWebServiceRequest(WebServiceRequestType.MANAGEACCOUNT);

                list = mobileManageAccount?.Select(t => t).ToList();
                if (list != null)
                {
                    GetProfileInfo(false);
                }
            }
            this.GetListOfEBTCards();
            IsBusy = false;
        }

        /// <summary>
        /// Only the first family record is used: its household head first and last names replace
        /// the current user's names. A "Refresh" argument is then sent on the "MenuPage" message so
        /// the menu can redraw, and isActive chooses between the activation and default-changed
        /// success texts. A null response skips all of this, and an empty array returns before any
        /// of it.
        /// </summary>
        public async override void GetProfileInfo(bool isActive)
        {
            IsBusy = true;
            MobileBasicFamilyInfo[] objNewFamilyInfo = (MobileBasicFamilyInfo[])await ProcessWebServiceRequest(WebServiceRequestType.GETBASICFAMILYINFO);
            System.Console.WriteLine("Mobile basic family information (GET BASIC FAMILY INFO service call:-" + objNewFamilyInfo);
            if (objNewFamilyInfo != null)
            {
                List<MobileBasicFamilyInfo> listNew = new List<MobileBasicFamilyInfo>();
                listNew = objNewFamilyInfo.Select(t => t).ToList();
                if (listNew.Count == 0)
                    return;
                MobileBasicFamilyInfo itemNew = listNew.ElementAt(0);
                CurrentUserSingleton.Instance.CurrentUser.FirstName = itemNew.HouseholdHeadFirstName;
                CurrentUserSingleton.Instance.CurrentUser.LastName = itemNew.HouseholdHeadLastName;
                MessagingCenter.Send<string, string>("MenuPage", "MenuPage", "Refresh");
                if(isActive)
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextEBTActive[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
                else
                {
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextDefaultSuccessful[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
            }
            IsBusy = false;
        }

        /// <summary>
        /// Rebuilds the card list and settles the session's active card and restriction flag from
        /// the ALLACCOUNT response. All flag values are compared as the strings "1" and "0".
        /// </summary>
        public async void GetListOfEBTCards()
        {
            IsBusy = true;
            MobileAllAccounts[] mobileAllAccounts  = (MobileAllAccounts[])await ProcessWebServiceRequest(WebServiceRequestType.ALLACCOUNT);
            if(mobileAllAccounts != null)
            {
                List<MobileAllAccounts> listMobileAllAccounts = new List<MobileAllAccounts>();
                listMobileAllAccounts = mobileAllAccounts.Select(t => t).ToList();
                // The full response is copied to CurrentUserSingleton.ebtCards. The same item
                // objects are numbered 0, 1, 2… through their Tag in list order, and that list is
                // the one shown.
                CurrentUserSingleton.ebtCards = mobileAllAccounts.ToList();
                int i = 0;
                foreach (MobileAllAccounts item in listMobileAllAccounts)
                {
                    item.Tag = i;
                    i++;
                }

                // firstEBTCards holds cards that are both default and verified;
                // lastNonVerifiedEBTCards holds default cards not yet verified;
                // anyVerifiedEBTCards holds every verified card.
                List<MobileAllAccounts> firstEBTCards = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("1")).ToList();
                List<MobileAllAccounts> lastNonVerifiedEBTCards = CurrentUserSingleton.ebtCards.Where(item => item.Defaultcard.Equals("1") && item.Verify.Equals("0")).ToList();

                List<MobileAllAccounts> anyVerifiedEBTCards = CurrentUserSingleton.ebtCards.Where(item => item.Verify.Equals("1")).ToList();
                
                // With no cards, an ENROLLEE user stays unrestricted and the method returns early,
                // so EBTAccountItemList keeps its previous value. Any other login type is marked
                // restricted and continues.
                if(CurrentUserSingleton.ebtCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;

                    if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                    {
                        this.IsAccountRestricted = false;
                        this.ActiveEBTCard = "" ;
                       
                        return;
                    }
                    else
                    {
                        this.IsAccountRestricted = true;
                    }

                    
                }
                else
                {
                    // Having at least one card switches the user's login type to WCCMOBILE, so a
                    // later empty response no longer takes the ENROLLEE branch.
                    CurrentUserSingleton.Instance.CurrentUser.UserLoginType = UserLoginType.WCCMOBILE;
                }

                // Without a verified default card, the session card is cleared and the account
                // restricted. The two conditions below narrow the same case and apply the same
                // result.
                if (firstEBTCards.Count == 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    this.IsAccountRestricted = true;
                }

                if (firstEBTCards.Count == 0 && lastNonVerifiedEBTCards.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    this.IsAccountRestricted = true;
                }

                if (firstEBTCards.Count == 0 && anyVerifiedEBTCards.Count > 0)
                {
                    CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                    CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                    this.IsAccountRestricted = true;
                }

                // Choosing the active card: an empty session card falls back to the first verified
                // default card. If there is none, the session card stays empty and the earlier
                // restriction stands.
                if (string.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCard))
                {

                    if (firstEBTCards.Count > 0)
                    {

                        CurrentUserSingleton.sessionActiveEBTCard = firstEBTCards[0].EBTCard;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = firstEBTCards[0].NickName;
                        this.ActiveEBTCard = (string.IsNullOrEmpty(firstEBTCards[0].NickName) ? "" : firstEBTCards[0].NickName) + "(************" + firstEBTCards[0].EBTCard.Substring(12) + ")";

                        this.IsAccountRestricted = false;
                    }

                }
                else																							
                {
                    // A session card that is still in the list and verified is kept, and its
                    // nickname is refreshed from the server. Otherwise the first verified default
                    // card takes over, or, failing that, the session is cleared and restricted.
                    // For example, cards A (default, verified) and B (verified) with session B
                    // keep B; after B is removed, A becomes active.
                    List<MobileAllAccounts> verificationStatus = CurrentUserSingleton.ebtCards.Where(item => item.EBTCard.Equals(CurrentUserSingleton.sessionActiveEBTCard) && item.Verify.Equals("1")).ToList();

                    if (verificationStatus.Count > 0)
                    {
                        CurrentUserSingleton.sessionActiveEBTCardNickName = verificationStatus[0].NickName;
                        this.ActiveEBTCard = (string.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCardNickName) ? "" : CurrentUserSingleton.sessionActiveEBTCardNickName) + "(************" + CurrentUserSingleton.sessionActiveEBTCard.Substring(12) + ")";
                        this.IsAccountRestricted = false;
                    }
                    else if (firstEBTCards.Count > 0)
                    {
                        CurrentUserSingleton.sessionActiveEBTCard = firstEBTCards[0].EBTCard;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = firstEBTCards[0].NickName;
                        this.ActiveEBTCard = (string.IsNullOrEmpty(firstEBTCards[0].NickName) ? "" : firstEBTCards[0].NickName) + "(************" + firstEBTCards[0].EBTCard.Substring(12) + ")";
                        this.IsAccountRestricted = false;
                    }
                    else
                    {
                        CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                        CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;
                        this.ActiveEBTCard = "";
                        this.IsAccountRestricted = true;
                    }
                }

                // The shown list is replaced with a new AccountItemList built from the tagged
                // items, which raises the property change for the bound view.
                this.EBTAccountItemList = new AccountItemList(listMobileAllAccounts);
            }
            else
            {
                // A null response is handled as if no cards exist: the cached list and the session
                // card are cleared, the visible items are emptied, and only ENROLLEE users stay
                // unrestricted.
                CurrentUserSingleton.ebtCards = new List<MobileAllAccounts>();
                CurrentUserSingleton.sessionActiveEBTCard = string.Empty;
                CurrentUserSingleton.sessionActiveEBTCardNickName = string.Empty;

                if (this.EBTAccountItemList != null && this.EBTAccountItemList.Items != null)
                {
                    this.EBTAccountItemList.Items.Clear();
                }

                if (CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.ENROLLEE)
                {
                    this.IsAccountRestricted = false;
                } else{
						this.IsAccountRestricted = true;
                 }

                this.CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
                this.ActiveEBTCard = "";
            }
            IsBusy = false;
        }
       
        /// <summary>
        /// Builds the request parameters for each request type. Every type except
        /// GETBASICFAMILYINFO sends the token plus device details; unknown types get an empty
        /// parameter set.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            IConfiguration iConfiguration = DependencyService.Get<IConfiguration>();
            RequestParams parameters = new RequestParams();

            if (requestType == WebServiceRequestType.ALLACCOUNT)
            {
                parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                // Null push tokens are sent as empty strings. DeviceType is the iOS value only
                // when RuntimePlatform is "iOS", and every other platform reports the Android
                // value.
                parameters.Add("PushToken", iConfiguration.PushToken == null ? "" : iConfiguration.PushToken.ToString());
                parameters.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                parameters.Add("OldPushToken", iConfiguration.OldPushToken == null ? "" : iConfiguration.OldPushToken.ToString());
                parameters.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
                parameters.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
                // Version is sent as AppVersion and build number joined by a dot, for example
                // "3.2" and "45" give "3.2.45".
                parameters.Add("Version", string.Format("{0}.{1}", iConfiguration.AppVersion.ToString(), iConfiguration.CurrentAppBuildNumber.ToString()));
            }
            else if(requestType == WebServiceRequestType.MANAGEACCOUNT)
            {
                // MANAGEACCOUNT sends the card with the Remove and AddDefault flags as they stand
                // in IsRemove and IsMakeDefault, so the caller must set all three first.
                parameters.Add("EBTCard", this.EBTCard);
                parameters.Add("Remove", this.IsRemove);
                parameters.Add("AddDefault", this.IsMakeDefault);
                parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                parameters.Add("PushToken", iConfiguration.PushToken == null ? "" : iConfiguration.PushToken.ToString());
                parameters.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                parameters.Add("OldPushToken", iConfiguration.OldPushToken == null ? "" : iConfiguration.OldPushToken.ToString());
                parameters.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
                parameters.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
                parameters.Add("Version", string.Format("{0}.{1}", iConfiguration.AppVersion.ToString(), iConfiguration.CurrentAppBuildNumber.ToString()));
            }
            else if (requestType == WebServiceRequestType.VERIFYACCOUNT)
            {
                parameters.Add("EBTCard", this.EBTCard);
                parameters.Add("ZipCode", this.ZipCode);
                parameters.Add("BirthDate", CurrentUserSingleton.Instance.CurrentUser?.CardholderDate);
                parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                parameters.Add("PushToken", iConfiguration.PushToken == null ? "" : iConfiguration.PushToken.ToString());
                parameters.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                parameters.Add("OldPushToken", iConfiguration.OldPushToken == null ? "" : iConfiguration.OldPushToken.ToString());
                parameters.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
                parameters.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
                parameters.Add("Version", string.Format("{0}.{1}", iConfiguration.AppVersion.ToString(), iConfiguration.CurrentAppBuildNumber.ToString()));
            }
            else if(requestType == WebServiceRequestType.SELECTACCOUNT)
            {
                parameters.Add("EBTCard", this.EBTCard);
                parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                parameters.Add("PushToken", iConfiguration.PushToken == null ? "" : iConfiguration.PushToken.ToString());
                parameters.Add("DeviceType", Device.RuntimePlatform == "iOS" ? ((WCCEnum)DeviceType.IOS).Value.ToString() : ((WCCEnum)DeviceType.ANDROID).Value.ToString());
                parameters.Add("OldPushToken", iConfiguration.OldPushToken == null ? "" : iConfiguration.OldPushToken.ToString());
                parameters.Add("OSVersion", string.Format("{0}", DeviceInfo.VersionString));
                parameters.Add("DeviceModel", string.Format("{0}-{1}", DeviceInfo.Manufacturer, DeviceInfo.Model));
                parameters.Add("Version", string.Format("{0}.{1}", iConfiguration.AppVersion.ToString(), iConfiguration.CurrentAppBuildNumber.ToString()));
            }
            else if(requestType == WebServiceRequestType.GETBASICFAMILYINFO)
            {
                // Unlike the other branches, this reads CurrentUser without a null check and sends
                // only the token.
                parameters.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
            }

            return parameters;
        }

        public ICommand LogoutCommand => new Command(async () =>
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.LOGOUT);
        });

        /// <summary>
        /// Runs on the "ManageEBTAccountPageCleanup" message. It writes the selection field
        /// directly so the setter's selection logic does not fire, empties the visible cards, and
        /// clears the active-card label while keeping the cached session card.
        /// </summary>
        void cleanup()
        {
            _selectedItem = null;

            if (this.EBTAccountItemList != null && this.EBTAccountItemList.Items != null) {
                this.EBTAccountItemList.Items.Clear();
            }

            this.CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            this.ActiveEBTCard = "";
        }
    }
}
