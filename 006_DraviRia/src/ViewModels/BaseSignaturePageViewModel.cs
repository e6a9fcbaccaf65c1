/*
 * Loads the signed-in user's documents to sign from the web service and shows them in a bound
 * list, or an empty-state message when there are none. refresh runs when the view model is
 * refreshed and whenever a "SignaturePage" message arrives. It resets both visibility flags and
 * calls GetSignatures, which sends a GETSIGNATURES request whose parameters come from
 * AppendPayLoad. The result replaces the shared CurrentUserSingleton.selectedSignature list and is
 * wrapped in a new SignatureItemList assigned to Items2. IsNotEmpty and ShowDefaultMessage then
 * choose between the list and the message.
 */
using Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Enums;
using DraviRia.Extensions;
using Factories;
using Services;
using Interfaces;
using Xamarin.Forms;
using SoldaRex.Services;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Holds signature documents in an ObservableCollection so that items added later notify a
    /// bound list.
    /// </summary>
    public class SignatureItemList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<MobileSignature> _items;

        public ObservableCollection<MobileSignature> Items
        {
            get => _items;
            set
            {
                _items = value;
                // This notifies only when the whole collection is replaced; items added to the
                // collection afterwards notify through the ObservableCollection itself.
                OnPropertyChanged("Items");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, so the notification is skipped rather than
            // throwing.
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The items are copied into a new collection, so later changes to itemList do not reach
        /// the bound list. itemList must not be null, because the foreach would throw;
        /// GetSignatures passes an empty list instead of null.
        /// </summary>
        public SignatureItemList(List<MobileSignature> itemList)
        {
            Items = new ObservableCollection<MobileSignature>();

            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }

    /// <summary>
    /// View model for the list of documents to sign; selecting one opens its detail page.
    /// </summary>
    public class BaseSignaturePageViewModel : BaseViewModel
    {
        #region private variables
        private bool _showDefaultMessage;
        private SignatureItemList _items;
        private bool _isNotEmpty;
        #endregion

        #region Property Get Strings
        /// <summary>
        /// The text is looked up for the current LangNum on every read, so raising the change in
        /// refresh is enough to show a new language.
        /// </summary>
        public string TextNoNotificationsAreAvailable { get { return global::Config.BaseConfiguration.TextNoDocumentsAreAvailable[global::Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged("ShowDefaultMessage");
            }
        }

        public SignatureItemList Items2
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
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }
        }
        #endregion

        #region "Constructors"
        public BaseSignaturePageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = global::Config.BaseConfiguration.TextDocuments[global::Config.BaseConfiguration.LangNum];

            // With MessagingCenter's Subscribe<TSender, TArgs>, "Refresh" is the subscriber key
            // and "SignaturePage" is the message name. The sender and argument are ignored, and
            // any such message reloads the list.
            MessagingCenter.Subscribe<string, string>("Refresh", "SignaturePage", (sender, arg) =>
            {
                refresh();
            });
        }

        /// <summary>
        /// This constructor sets no Title and registers no message subscription.
        /// </summary>
        public BaseSignaturePageViewModel()
        {
        }
        #endregion

        #region Baseclass overrides
        public override void refresh()
        {
            // FaTitle always takes entry 0 of TextDocuments, whatever LangNum is, and is set
            // before base.refresh runs.
            FaTitle = global::Config.BaseConfiguration.TextDocuments[0];
            base.refresh();
            Title = global::Config.BaseConfiguration.TextDocuments[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged("TextNoNotificationsAreAvailable");
            // Both flags are cleared before loading, so neither the list nor the empty message
            // shows while GetSignatures is busy.
            IsNotEmpty = false;
            ShowDefaultMessage = false;
            // GetSignatures is async void, so refresh returns before the documents arrive.
            GetSignatures();
        }

        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            if (requestType == WebServiceRequestType.GETSIGNATURES)
            {
                // When no user is signed in, the null-conditional sends a null token.
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            return payload;
        }

        /// <summary>
        /// Loads the documents to sign into CurrentUserSingleton.selectedSignature and Items2.
        /// </summary>
        public async override void GetSignatures()
        {
            IsBusy = true;
            var response = (MobileSignature[])(await ProcessWebServiceRequest(WebServiceRequestType.GETSIGNATURES));

            // The existing list object is emptied in place. If response is null it stays
            // selectedSignature, so the page shows no items.
            if (CurrentUserSingleton.selectedSignature != null)
            { CurrentUserSingleton.selectedSignature.Clear(); }
            if (response != null)
            { CurrentUserSingleton.selectedSignature = response.OfType<MobileSignature>().ToList(); }

            Items2 = new SignatureItemList(CurrentUserSingleton.selectedSignature ?? new List<MobileSignature>());
            // For example, 3 documents give IsNotEmpty true and ShowDefaultMessage false, while 0
            // documents show the empty message.
            IsNotEmpty = Items2.Items.Count > 0;
            ShowDefaultMessage = !IsNotEmpty;
            IsBusy = false;
        }
        #endregion

        #region Commands
        /// <summary>
        /// The page stores the tapped item in CurrentUserSingleton.selectedDetailSignature first.
        /// </summary>
        public ICommand SelectedSignatureCommand
        {
            get
            {
                // A new Command is built on every read and ignores its parameter. The navigation
                // depends on the selected item having been stored beforehand.
                return new Command(() =>
                {
                    WCCPush(NavigationType.SELECTAPLTYPENAVIGATION);
                });
            }
        }
        #endregion
    }
}
