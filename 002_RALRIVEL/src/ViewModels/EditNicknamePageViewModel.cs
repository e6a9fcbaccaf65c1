/*
 * Backs the page where the user renames a card. It shows the card number and nickname held in
 * CurrentUserSingleton. On Save it issues an UPDATENICKNAME request, whose fields come from
 * AppendPayLoad, and reports the outcome in a dialog before closing the page. Messaging-center
 * messages drive refresh, which reloads the values and relabels the page in the current language,
 * and cleanup, which blanks the fields. ShowError turns known validation messages into localized
 * alerts and can retry the save.
 */
using Config;
using Enums;
using Factories;
using Interfaces;
using Services;
using System;
using System.Windows.Input;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using RALRIVEL.Config;
using Configuration = RALRIVEL.Config.Configuration;
using SoldaRex.Services;
using Xamarin.Forms;
using DraviRia.Extensions;

namespace RALRIVEL.ViewModels
{
    public class EditNicknamePageViewModel : BaseViewModel, IEditNicknamePageViewModel
    {
        /// <summary>
        /// Card number shown on the page and sent in the payload. It is seeded from
        /// CurrentUserSingleton.ebtCard in the constructor and again in refresh.
        /// </summary>
        private string _ebtCardNumber;
        private string _nickName;
        private readonly IService _registerService;

        /// <summary>
        /// Returns this instance, so callers holding only the interface can reach the view model
        /// object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Built on every read from the localized Enter prefix, a space, and the card-number label.
        /// The label comes from the IConfiguration service found through DependencyService, and
        /// both parts are indexed by the current LangNum. With no setter, refresh must raise
        /// PropertyChanged by name for bindings to pick up a language change.
        /// </summary>
        public string TextEntereRALRIVELCardNumber
        {
            get
            {
                var service = DependencyService.Get<IConfiguration>();
                return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + service.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum];
            }
        }
        public string TexteRALRIVELCardNumber
        {
            get
            {
                var service = DependencyService.Get<IConfiguration>();
                return service.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Composed per read like the card prompt, so it depends on refresh raising its change
        /// notice after a language switch.
        /// </summary>
        public string TextEnterNickname
        {
            get { return BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextNickName[BaseConfiguration.LangNum]; }
        }

        public string TextNickName
        {
            get { return BaseConfiguration.TextNickName[BaseConfiguration.LangNum]; }
        }
        public string TextSave
        {
            get { return BaseConfiguration.TextSave[BaseConfiguration.LangNum]; }
        }
        /// <summary>
        /// The setter raises PropertyChanged with a literal name, so renaming the property also
        /// means changing that string.
        /// </summary>
        public string EBTCardNumber
        {
            get { return _ebtCardNumber; }
            set
            {
                _ebtCardNumber = value;
                OnPropertyChanged("EBTCardNumber");
            }
        }
        public string NickName
        {
            get { return _nickName; }
            set
            {
                _nickName = value;
                OnPropertyChanged("NickName");
            }
        }

        /// <summary>
        /// Copies the injected navigator, view factory and dialog provider into the base-class
        /// fields that SaveAccount, WCCPush and ShowError use. It takes the starting card number
        /// from CurrentUserSingleton and sets a localized title. NickName stays unset until refresh
        /// runs.
        /// </summary>
        public EditNicknamePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _registerService = service;
            _dialogProvider = dialogProvider;
            EBTCardNumber = CurrentUserSingleton.ebtCard;
            Title = BaseConfiguration.TextEditCard[BaseConfiguration.LangNum];

            // The subscriber key is the string "Refresh" and the message name is
            // "EditNicknamePage". A string sender with a string argument runs refresh, and
            // unsubscribing needs the same key and name.
            MessagingCenter.Subscribe<string, string>("Refresh", "EditNicknamePage", (sender, arg) =>
            {
                refresh();
            });

            // Same pattern for the message "EditNicknamePageCleanup", which blanks both fields
            // through cleanup.
            MessagingCenter.Subscribe<string, string>("Cleanup", "EditNicknamePageCleanup", (sender, arg) =>
            {
                cleanup();
            });

        }

        /// <summary>
        /// Title follows the current language, while FaTitle always takes entry 0 of the same
        /// table. Card and nickname are reread from CurrentUserSingleton. The four computed label
        /// properties get explicit change notices, since nothing else raises them.
        /// </summary>
        public override void refresh()
        {
            Title = BaseConfiguration.TextEditCard[BaseConfiguration.LangNum];
            FaTitle = BaseConfiguration.TextEditCard[0];
            base.refresh();
            var configService = DependencyService.Get<IConfiguration>();
            EBTCardNumber = CurrentUserSingleton.ebtCard;
            NickName = CurrentUserSingleton.nickName;
            OnPropertyChanged("TextEntereRALRIVELCardNumber");
            OnPropertyChanged("TextNickName");
            OnPropertyChanged("TexteRALRIVELCardNumber");
            OnPropertyChanged("TextEnterNickname");
        }

        /// <summary>
        /// Runs no setup of its own: no title, card number or message subscriptions.
        /// </summary>
        public EditNicknamePageViewModel()
        {
        }

        /// <summary>
        /// Each read builds a new Command whose action starts SaveAccount. Because SaveAccount is
        /// async void, IsBusy, not the command, tracks the running save.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    SaveAccount();
                });
            }
        }


        /// <summary>
        /// The analytics event uses entry 0 of the add-card text, so its name stays the same
        /// whatever the display language.
        /// </summary>
        public override async void SaveAccount()
        {
            IsBusy = true;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAddCard[0], "OnSaveCommand");

            // A null result, or any result that is not a string array, is null after the as cast
            // and takes the failure branch. The UPDATENICKNAME branch of AppendPayLoad matches
            // this request type.
            var serviceResponse = await ProcessWebServiceRequest(WebServiceRequestType.UPDATENICKNAME) as string[];
            if (serviceResponse == null)
            {

                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextUnableSaveDetails[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                IsBusy = false;
                return;
            }
            else
            {
                if (serviceResponse != null)
                {

                    // The success alert is awaited before PopAsync, so the page closes only after
                    // the user dismisses it. IsBusy clears after the navigation.
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], BaseConfiguration.TextSavedSuccessfully[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    await _navigation.PopAsync();
                }
                IsBusy = false;

            }
        }

        /// <summary>
        /// Only the manage-account navigation type leads anywhere; any other type just sets IsBusy
        /// on and off.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            if (type.Value == NavigationType.MANAGEEBTACCOUNTNAVIGATION.Value)
            {
                await _navigation.PushAsync<ManageEBTAccountPageViewModel>();
            }
            IsBusy = false;
        }

        /// <summary>
        /// Fills a payload only for UPDATENICKNAME; any other request type gets an empty
        /// RequestParams. Token is null when no current user is set, because of the ?. operator.
        /// Language is the code at the current LangNum, so LangNum 1 sends LangCodeList[1].
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var service = DependencyService.Get<IConfiguration>();
            var dictionary = new RequestParams();
            if (requestType == WebServiceRequestType.UPDATENICKNAME)
            {
                dictionary.Add("EBTCard", EBTCardNumber);
                dictionary.Add("NickName", NickName);
                dictionary.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                dictionary.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }
            return dictionary;
        }


        /// <summary>
        /// Assigns empty strings rather than null, and the setters raise change notices.
        /// </summary>
        private void cleanup()
        {
            EBTCardNumber = "";
            NickName = "";
        }

        /// <summary>
        /// Returns at once when _error is null. Otherwise each known case is matched against entry
        /// 0 of its message and code tables, which is the first-language text. The alert then shows
        /// the entry for the current LangNum.
        /// </summary>
        protected override async void ShowError(string message)
        {
            if (_error == null)
            {
                return;
            }

            // Stays false for the single-button alerts, so only the two-button cases can lead to a
            // retry.
            var result = false;

            if (message.Equals(Configuration.EBTValidation[0])
                || message.Equals(Configuration.EBTValidationCode[0]))
            {

                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Configuration.EBTValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Configuration.ZIPValidation[0])
                 || message.Equals(Configuration.ZIPValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Configuration.ZIPValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Configuration.DOBValidation[0])
                || message.Equals(Configuration.DOBValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Configuration.DOBValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Configuration.EmailValidation[0]) ||
                 message.Equals(Configuration.EmailValidationCode[0]))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Configuration.EmailValidation[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else if (message.Equals(Configuration.EmailAccountAlreadyExists[0]) ||
                 message.Equals(Configuration.EmailAccountAlreadyExistsCode[0]))
            {
                // Two-button alert: choosing Try Again returns true, which triggers a new
                // SaveAccount below.
                result = await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], Configuration.EmailAccountAlreadyExists[BaseConfiguration.LangNum],
                    BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
            else
            {
                // An unknown message becomes the alert title, with an empty body.
                result = await _dialogProvider.DisplayAlert(message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum],
                    BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
            }
            // Cleared before any retry, so the next ShowError call returns early unless _error is
            // set again.
            _error = null;
            if (result)
                SaveAccount();
        }
    }
}
