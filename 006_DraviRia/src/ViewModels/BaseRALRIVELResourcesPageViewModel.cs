using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Config;
using Core;
using Enums;
using Extensions;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Page view model for the resource links as one flat list. It loads the groups from the web
    /// service, lists every link of every group in SortOrder, and opens a tapped link.
    /// </summary>
    public class BaseRALRIVELResourcesPageViewModel : BaseViewModel
    {
        #region Members
        private bool _isNotEmpty;
        private ObservableCollection<RALRIVELResourcesLinkModel> _resourceLinks = new ObservableCollection<RALRIVELResourcesLinkModel>();
        #endregion

        #region Properties
        /// <summary>
        /// Called by the page with the tapped row; opens the row's link.
        /// </summary>
        public Action<RALRIVELResourcesLinkModel> _resourceClickHandler { get; set; }

        /// <summary>
        /// Every link of every group: Message is the link text, Tag the group name, Link the
        /// address.
        /// </summary>
        public ObservableCollection<RALRIVELResourcesLinkModel> ResourceLinks
        {
            get { return _resourceLinks; }
            set
            {
                _resourceLinks = value;
                OnPropertyChanged("ResourceLinks");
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

        #region Constructor
        public BaseRALRIVELResourcesPageViewModel(INavigator navigator,      // Navigation provider
                             IService service,        // MobileClient service
                             IDialogProvider dialogProvider,      // Alert dialog provider
                             IViewFactory viewFactory,         // View factory
                             IThemeManager themeManager,       // Theme provider
                             IAnalyticsReport analyticsreport, // Analytic provider
                             IAppContext appContext)
            :
            base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextRALRIVELResourceLinks[BaseConfiguration.LangNum];
            _resourceClickHandler = (link) => OnOpenLink(link.Link);

            MessagingCenter.Subscribe<string, string>("Refresh", "RALRIVELResourcesPage", (sender, arg) => { refresh(); });
            MessagingCenter.Subscribe<string, string>("Cleanup", "RALRIVELResourcesPageCleanup", (sender, arg) => { ResourceLinks.Clear(); });
        }

        /// <summary>
        /// This constructor skips the base dependencies, the message subscriptions and the click
        /// handler.
        /// </summary>
        public BaseRALRIVELResourcesPageViewModel()
        {
        }
        #endregion

        #region Base Overrides
        public override void refresh()
        {
            // Always takes the first-language text, independent of LangNum.
            FaTitle = BaseConfiguration.TextRALRIVELResourceLinks[0];
            base.refresh();
            Title = BaseConfiguration.TextRALRIVELResourceLinks[BaseConfiguration.LangNum];
            GetResourceLinks();
        }

        /// <summary>
        /// IsBusy blocks a second load while one is in flight. A null result leaves the list empty.
        /// </summary>
        public override async void GetResourceLinks()
        {
            if (IsBusy)
                return;
            ResourceLinks.Clear();
            var result = (MobileGroupResourceLinkModel[])await ProcessWebServiceRequest(WebServiceRequestType.RESOURCELINKS);
            if (result != null)
            {
                foreach (var group in result.OfType<MobileGroupResourceLinkModel>().OrderBy(x => x.SortOrder))
                {
                    if (group.ResourceLinks == null)
                        continue;
                    foreach (var link in group.ResourceLinks.OrderBy(x => x.SortOrder))
                    {
                        ResourceLinks.Add(new RALRIVELResourcesLinkModel(link.Description, group.Description, link.ResourceLink));
                    }
                }
            }
            IsNotEmpty = ResourceLinks.Count > 0;
        }

        /// <summary>
        /// Only RESOURCELINKS gets parameters. Any other request type sends an empty payload.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams payload = new RequestParams();

            if (requestType == WebServiceRequestType.RESOURCELINKS)
            {
                payload.Add("Token", string.Empty);
                payload.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
                // Any runtime platform other than iOS is reported as Android.
                payload.Add("ResourceType", (Xamarin.Forms.Device.RuntimePlatform == "iOS") ? DeviceType.IOS.Value.ToString() : DeviceType.ANDROID.Value.ToString());
            }

            return payload;
        }
        #endregion

        #region Command Handlers
        /// <summary>
        /// Android opens the link through Device.OpenUri, other platforms through IHelper. An empty
        /// link does nothing.
        /// </summary>
        protected async void OnOpenLink(string link)
        {
            if (string.IsNullOrEmpty(link))
                return;
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextRALRIVELResourceLinks[0], "OnOpenLink");
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.OpenUri(new Uri(link));
            }
            else
            {
                var openLink = DependencyService.Get<IHelper>();
                if (openLink != null)
                {
                    await openLink.OpenNewUrl(link);
                }
            }
        }

        public ICommand NotBusyCommand => new Command(() => { IsBusy = false; });
        #endregion
    }
}
