/*
 * Backs a page of grouped resource links plus help-desk contact texts. The constructor sets the
 * localized title, sizes the list, creates the commands and subscribes to MessagingCenter. A
 * Refresh message re-announces the localized texts and reloads the links, and a Cleanup message
 * empties Items. GetResourceLinks calls the RESOURCELINKS web service, sorts the returned groups
 * by SortOrder and wraps each in a ResourceGroupViewModel, with IsBusy blocking overlapping loads;
 * AppendPayLoad builds that request's parameters. CurrentUserSingleton.selectedResourceLink is
 * shared state: the load writes it, and both the group tap handler and the external link command
 * read it.
 */
using Autofac;
using Config;
using Enums;
using Extensions;
using Factories;
using FFImageLoading;
using FFImageLoading.Forms;
using Interfaces;
using Lottie.Forms;
using MediaManager;
using RALRIVEL.Models.Core;
using Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ViewModels;
using Enums;
using DraviRia.Extensions;
using Core;
using DraviRia.ViewModels;
using DalsaNor;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    public class BaseRALRIVELGroupResourcesPageViewModel : BaseViewModel
    {
        #region Members
        public bool isExpanded;
        private bool _isNotEmpty;
        private GroupResourceLinkItemList _items;
        private ObservableCollection<ResourceGroupViewModel> items;
        private string _userToken;
        private GridLength _listViewWidth;
        /// <summary>
        /// Last group recorded by ExecuteRefreshItemsCommand, used to decide between toggling that
        /// group and switching to another; null until the first recorded tap.
        /// </summary>
        private ResourceGroupViewModel _oldResourceGroup;
        private Color listViewColor = Color.FromHex("#00FFFFFF");
        #endregion
        #region IViewModel Members
        public object GetViewModel()
        {
            return this;
        }
        #endregion

        #region IMainViewModel Members

        public Action<ResourceLinksModel> _resourceClickHandler { get; set; }

        public ObservableCollection<ResourceGroupViewModel> Items
        {
            get { return items; }
            set
            {
                SetProperty(ref items, value, "Items");
            }
        }

        public bool IsReserved
        {
            get; set;
        }

        public string TextClickHereToExpand
        {
            get { return BaseConfiguration.TextClickHereToExpand[BaseConfiguration.LangNum]; }
        }

        /// <summary>
        /// Each localized text property looks up IConfiguration through DependencyService on every
        /// read and indexes its per-language array with BaseConfiguration.LangNum. The value
        /// therefore follows the current language, but the UI only sees a change when refresh
        /// raises PropertyChanged for it.
        /// </summary>
        public string TexteRALRIVELCustomerService
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return configuration.GetTexteRALRIVELCustomerService()[BaseConfiguration.LangNum];
            }
        }

        public string TextSolutraneRALRIVELServicesHelpdesk
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return configuration.GetTextSolutraneRALRIVELServicesHelpdesk()[BaseConfiguration.LangNum];
            }
        }

        public string TextPhone
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                // The result is the localized label, a colon and a space, then the help-desk
                // number for the same language; Textcall below joins its label and the number with
                // a single space only.
                return BaseConfiguration.TextPhone[BaseConfiguration.LangNum] + ": " + configuration.GetHelpDeskPhone()[BaseConfiguration.LangNum];
            }
        }

        public string TextEmail
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return BaseConfiguration.TextEmail[BaseConfiguration.LangNum] + ": " + configuration.GetHelpDeskEmail()[BaseConfiguration.LangNum];
            }
        }

        public string TextForeRALRIVELTransactionDisputes
        {
            get { return BaseConfiguration.TextForeRALRIVELTransactionDisputes[BaseConfiguration.LangNum]; }
        }

        public string Textcall
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return BaseConfiguration.TextCall[BaseConfiguration.LangNum] + " " + configuration.GetHelpDeskPhone()[BaseConfiguration.LangNum];
            }
        }

        public string TextThisinstitutionisanequalopportunityprovider
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                return configuration.GetThisinstitutionisanequalopportunityprovider()[BaseConfiguration.LangNum];
            }
        }

        public bool ShowThisinstitutionisanequalopportunityprovider
        {
            get
            {
                IConfiguration configuration = DependencyService.Get<IConfiguration>();
                // True whenever the current language's notice text is anything other than an empty
                // string, so the notice line can be hidden per language.
                return !configuration.GetThisinstitutionisanequalopportunityprovider()[BaseConfiguration.LangNum].Equals("");
            }
        }

        /// <summary>
        /// GetResourceLinks sets this to true after any non-null response, even one with no groups,
        /// and nothing in this class sets it back to false.
        /// </summary>
        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }
        }

        public GroupResourceLinkItemList Items2
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items2");
            }
        }

        public string UserToken
        {
            get { return _userToken; }
            set
            {
                _userToken = value;
                OnPropertyChanged("UserToken");
            }
        }

        public GridLength ListViewWidth
        {
            get { return _listViewWidth; }
            set
            {
                _listViewWidth = value;
                OnPropertyChanged("ListViewWidth");
            }
        }

        public Color ListViewColor
        {
            get { return listViewColor; }
            set
            {
                listViewColor = value;
                OnPropertyChanged("ListViewColor");
            }
        }
        #endregion

        #region Constructor
        public BaseRALRIVELGroupResourcesPageViewModel(INavigator navigator,      // Navigation provider
                             IService service,        // MobileClient service
                             IDialogProvider dialogProvider,      // Alert dialog provider
                             IViewFactory viewFactory,         // View factory
                             IThemeManager themeManager,       // Theme provider
                             IAnalyticsReport analyticsreport, // Analytic provider
                             IAppContext appContext)
            :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Uses the current language at construction time; refresh assigns it again so a later
            // language change is picked up.
            Title = BaseConfiguration.TextRALRIVELResourceLinks[BaseConfiguration.LangNum];

            // The string "Refresh" is the subscriber key. Messages named "RALRIVELGroupResourcesPage"
            // must be sent with string sender and argument types to reach this handler. The
            // argument is ignored.
            MessagingCenter.Subscribe<string, string>("Refresh", "RALRIVELGroupResourcesPage",
                                     (sender, arg) =>
                                     {

                                         refresh();
                                     });
            // Registered under the subscriber key "Cleanup"; a matching message empties Items
            // without starting a new load.
            MessagingCenter.Subscribe<string, string>("Cleanup", "RALRIVELGroupResourcesPageCleanup",
                                     (sender, arg) =>
                                     {
                                         cleanup();
                                     });
            // Integer division truncates the width. For example, a DeviceWidth of 401 gives (401 -
            // 10) / 2 = 195, so ListViewWidth becomes 345.
            int g = (BaseConfiguration.DeviceWidth - 10) / 2;
            ListViewWidth = g + 150;
            items = new ObservableCollection<ResourceGroupViewModel>();
            Items = new ObservableCollection<ResourceGroupViewModel>();
            // The command parameter is the tapped group, passed straight to
            // ExecuteRefreshItemsCommand.
            RefreshItemsCommand = new Command<ResourceGroupViewModel>(item => ExecuteRefreshItemsCommand(item));
            LoadResourcesCommand = new Command(async () => ExecuteLoadResourcesItemsCommand());          
        }
        #endregion
        #region Commands
        public Command<ResourceGroupViewModel> RefreshItemsCommand { get; set; }
        public Command LoadResourcesCommand { get; set; }
        /// <summary>
        /// Accordion behaviour with at most one group expanded by this method. Example: tap A and A
        /// expands. Tap B and A collapses while B expands. Tap B again and B collapses.
        /// </summary>
        private void ExecuteRefreshItemsCommand(ResourceGroupViewModel item)
        {
            if (_oldResourceGroup == item)
            {
                item.Expanded = !item.Expanded;

                Console.WriteLine(" This is selected item :-  " + item);
            }
            else
            {
                if (_oldResourceGroup != null)
                {
                    _oldResourceGroup.Expanded = false;
                }

                item.Expanded = true;
            }

            // The tapped group is only recorded as the previous one when selectedResourceLink is
            // non-empty, which GetResourceLinks sets after a successful load.
            if (!string.IsNullOrEmpty(CurrentUserSingleton.selectedResourceLink))
            {
                _oldResourceGroup = item;
            }
        }
        /// <summary>
        /// Each read of this property builds a new Command instance.
        /// </summary>
        public ICommand StateVendorMailCommand
        {
            get
            {
                return new Command(() =>
                {
                    SendMailToVendor();
                });
            }
        }

        protected void SendMailToVendor()
        {
            //getting help mail

            string txtEmail = "helpdesk@agency.example";
            // Opens a mailto URI through the platform's default mail handler, with a fixed
            // recipient and no subject or body.
            Device.OpenUri(new System.Uri("mailto:" + txtEmail));
        }

        /// <summary>
        /// Clears the existing collection in place, so views bound to Items keep the same object.
        /// </summary>
        protected void cleanup()
        {
            Items.Clear();
        }
        #endregion
        #region Base Overrides
        public BaseRALRIVELGroupResourcesPageViewModel()
        {
        }
        /// <summary>
        /// Order matters here. The base refresh runs first, then the title and the text properties
        /// are re-announced in the current language, and the link list is reloaded last.
        /// </summary>
        public override void refresh()
        {
            // Always takes the first language entry, whatever LangNum is.
            FaTitle = BaseConfiguration.TextRALRIVELResourceLinks[0];
            base.refresh();

            Title = BaseConfiguration.TextRALRIVELResourceLinks[BaseConfiguration.LangNum];

            // These properties are computed on every read and never raise change events
            // themselves, so they are announced here to make bound labels re-read them.
            OnPropertyChanged("TexteRALRIVELCustomerService");
            OnPropertyChanged("TextSolutraneRALRIVELServicesHelpdesk");
            OnPropertyChanged("TextPhone");
            OnPropertyChanged("TextEmail");
            OnPropertyChanged("TextForeRALRIVELTransactionDisputes");
            OnPropertyChanged("Textcall");
            OnPropertyChanged("TextThisinstitutionisanequalopportunityprovider");
            OnPropertyChanged("ShowThisinstitutionisanequalopportunityprovider");
            GetResourceLinks();
        }

        #endregion
        #region Command Handlers
        private void ExecuteLoadResourcesItemsCommand()
        {
            GetResourceLinks();
        }

        /// <summary>
        /// async void, so callers cannot await it; the list fills in after the web request
        /// completes.
        /// </summary>
        public override async void GetResourceLinks()
        {
            // A load already in progress makes later calls return at once, so repeated taps or
            // refresh messages do not start overlapping requests.
            if (IsBusy)
                return;
            IsBusy = true;
            // Items is emptied before the request, so the list stays empty while waiting and stays
            // empty if the response is null.
            Items.Clear();
            // A null response passes the cast, while a response of any other type makes the cast
            // throw InvalidCastException.
            var result = (MobileGroupResourceLinkModel[])await ProcessWebServiceRequest(WebServiceRequestType.RESOURCELINKS);
            if (result != null)
            {
                // OfType drops null entries, and OrderBy is stable. Example: SortOrder values 3,
                // 1, 2 become 1, 2, 3, and groups with equal SortOrder keep the order the server
                // sent them in.
                var sortResult = result.OfType<MobileGroupResourceLinkModel>().ToList().OrderBy(x => x.SortOrder).ToList();
                CurrentUserSingleton.selectedResourceLink = sortResult.Select(s => s.Description).ToList().ToString();
                if (sortResult != null && sortResult.Count > 0)
                {
                    foreach (MobileGroupResourceLinkModel thisLink in sortResult)
                    {
                        Items.Add(new ResourceGroupViewModel(thisLink, false));
                    }
                }
                IsNotEmpty = true;
            }
            // Reached only when the request and cast do not throw.
            IsBusy = false;
        }
        #endregion
        #region Command
        /// <summary>
        /// Does nothing while selectedResourceLink is null or empty.
        /// </summary>
        public ICommand ExternalLinkCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!string.IsNullOrEmpty(CurrentUserSingleton.selectedResourceLink))
                    {
                        if (string.Equals(CurrentUserSingleton.selectedResourceLink, "http:// "))
                        {
                            // On Android the link opens through Device.OpenUri; on every other
                            // platform it goes through the IHelper service.
                            if (Device.OS == TargetPlatform.Android)
                            {
                                Xamarin.Forms.Device.OpenUri(new System.Uri(CurrentUserSingleton.selectedResourceLink));
                            }
                            else
                            {
                                OnOpenLink(CurrentUserSingleton.selectedResourceLink);
                            }
                        }
                        else
                        {
                            if (Device.OS == TargetPlatform.Android)
                            {
                                Xamarin.Forms.Device.OpenUri(new System.Uri(CurrentUserSingleton.selectedResourceLink));
                            }
                            else
                            {
                                OnOpenLink(CurrentUserSingleton.selectedResourceLink);
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// If no IHelper implementation is registered, the link is silently not opened.
        /// </summary>
        protected async void OnOpenLink(string link)
        {
            var openLink = DependencyService.Get<IHelper>();
            if (openLink != null)
            {
                await openLink.OpenNewUrl(link);
            }
        }
        /// <summary>
        /// The number is read from configuration when the button is pressed, so it matches the
        /// language active at that moment.
        /// </summary>
        public ICommand CallCommand
        {
            get
            {
                return new Command(() =>
                {
                    IConfiguration configuration = DependencyService.Get<IConfiguration>();
                    OnCallCommandPress(configuration.GetHelpDeskPhone()[BaseConfiguration.LangNum]);
                });
            }
        }
        /// <summary>
        /// The analytics event is logged before dialling and uses the first-language title.
        /// Dialling is skipped when no IHelper is registered.
        /// </summary>
        protected void OnCallCommandPress(string phone)
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextRALRIVELResourceLinks[0], "OnCallCommandPress");
            var dialservice = DependencyService.Get<IHelper>();
            if (dialservice != null)
            {
                dialservice.Dial(phone);
            }
        }
        #endregion
        #region BaseViewModel Request Append Pay Load Overrides
        /// <summary>
        /// Only RESOURCELINKS gets parameters; any other request type receives an empty
        /// RequestParams.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams payload = new RequestParams();

            if (requestType == WebServiceRequestType.RESOURCELINKS)
            {
                payload.Add("Token", string.Empty);
                payload.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
                // iOS sends the IOS device type value, and every other runtime platform sends the
                // ANDROID value, so the server can return platform-specific URLs.
                payload.Add("ResourceType", (Xamarin.Forms.Device.RuntimePlatform == "iOS") ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());// added device type for filtering urls as per devices
            }

            return payload;
        }
        #endregion
    }

    #region ExpandTSingleton
    /// <summary>
    /// Notifying wrapper around a collection of groups; assigning Items raises PropertyChanged so
    /// bindings pick up the replacement collection.
    /// </summary>
    public class GroupResourceLinkItemList : INotifyPropertyChanged
    {
        public ObservableCollection<ResourceGroupViewModel> _items;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ResourceGroupViewModel> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Returns without raising the event when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies the groups into a new ObservableCollection, so later changes to itemList are not
        /// reflected. itemList must not be null, or the foreach throws.
        /// </summary>
        public GroupResourceLinkItemList(List<ResourceGroupViewModel> itemList)
        {
            Items = new ObservableCollection<ResourceGroupViewModel>();
            foreach (ResourceGroupViewModel s in itemList)
            {
                Items.Add(s);
            }
        }
    }
    #endregion
}
