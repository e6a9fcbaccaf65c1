/*
 * Loads broadcast messages from the web service and shows them in a bindable list, or a default
 * text when there are none. Refresh resets the empty flags and calls GetBroadcastMessages. That
 * method keeps the result in CurrentUserSingleton.selectedBroadcastMessages, wraps it in
 * BroadcastMessageItemList and records today's date. AppendPayLoad builds the fields for the
 * GETBROADCASTMESSAGES request type. Both a "BroadcastMessagesPage" message and RefreshCommand
 * reload the list.
 */
using Core;
using System;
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
    /// Holds broadcast messages in an ObservableCollection so that items added later notify a
    /// bound list.
    /// </summary>
    public class BroadcastMessageItemList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<MobileBroadcastMessage> _items;

        public ObservableCollection<MobileBroadcastMessage> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A null itemList throws at the foreach. No handler is attached during construction, so
        /// the Items notification returns early at the null check.
        /// </summary>
        public BroadcastMessageItemList(List<MobileBroadcastMessage> itemList)
        {
            Items = new ObservableCollection<MobileBroadcastMessage>();

            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }

    /// <summary>
    /// View model for the notifications list: it loads the broadcast messages in the current
    /// language, for the signed-in user or, before sign-in, the general ones.
    /// </summary>
    public class BaseBroadcastMessagesPageViewModel : BaseViewModel
    {
        #region private variables and properties
        private bool _showDefaultMessage;
        private BroadcastMessageItemList _items;
        private bool _isNotEmpty;
        private bool _isRefreshing;
        #endregion

        #region Property Get Strings
        public string TextNoNotificationsAreAvailable { get { return global::Config.BaseConfiguration.TextNoNotificationsAreAvailable[global::Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        /// <summary>
        /// After a load, ShowDefaultMessage is the opposite of IsNotEmpty. Refresh sets both to
        /// false until the load finishes.
        /// </summary>
        public bool ShowDefaultMessage
        {
            get
            {
                return _showDefaultMessage;
            }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged("ShowDefaultMessage");
            }
        }

        /// <summary>
        /// On each load this is replaced with a new wrapper rather than filled in place, so
        /// bindings get a PropertyChanged for "Items2".
        /// </summary>
        public BroadcastMessageItemList Items2
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                OnPropertyChanged("Items2");
            }
        }

        public bool IsNotEmpty
        {
            get
            {
                return _isNotEmpty;
            }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }
        }

        /// <summary>
        /// Also drives IsBusy, so pull-to-refresh state and the busy indicator change together.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                _isRefreshing = value;
                OnPropertyChanged("IsRefreshing");
                IsBusy = value;
            }
        }
        #endregion

        #region "Constructors"
        public BaseBroadcastMessagesPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // The no-notifications text stays hidden until a load has finished.
            ShowDefaultMessage = false;
            Title = global::Config.BaseConfiguration.TextNotifications[global::Config.BaseConfiguration.LangNum];

            // The string "Refresh" is the subscriber object and "BroadcastMessagesPage" is the
            // message name, so any Send<string, string> of that message name reloads the list.
            MessagingCenter.Subscribe<string, string>("Refresh", "BroadcastMessagesPage", (sender, arg) =>
            {
                refresh();
            });
        }

        public BaseBroadcastMessagesPageViewModel()
        {
        }
        #endregion

        #region Baseclass overrides
        public override void refresh()
        {
            // FaTitle always takes the index-0 text, whatever LangNum is.
            FaTitle = global::Config.BaseConfiguration.TextNotifications[0];
            base.refresh();
            Title = global::Config.BaseConfiguration.TextNotifications[global::Config.BaseConfiguration.LangNum];

            OnPropertyChanged("TextNoNotificationsAreAvailable");

            // Both flags go false first, so neither the list state nor the empty state is shown
            // while the request runs.
            IsNotEmpty = false;
            ShowDefaultMessage = false;
            GetBroadcastMessages();
        }

        /// <summary>
        /// Before sign-in the token is empty, which asks for the general messages.
        /// </summary>
        public override SoldaRex.Models.RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            SoldaRex.Models.RequestParams payload = new SoldaRex.Models.RequestParams();

            if (requestType == WebServiceRequestType.GETBROADCASTMESSAGES)
            {
                payload.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken ?? string.Empty);
                // Page is always 1, so only the first page of messages is requested.
                payload.Add("Page", string.Format("{0}", 1));
                // The language code comes from LangCodeList at the same index as the display
                // texts; for example, LangNum 1 sends LangCodeList[1].
                payload.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
            }
            return payload;
        }

        /// <summary>
        /// Loads the messages and marks them read for today, so the badge on the home and sign-in
        /// pages is cleared until new messages come on a later day.
        /// </summary>
        public async override void GetBroadcastMessages()
        {
            IsRefreshing = true;

            // The cast throws if the request returns any other type. A null result passes the cast
            // and is handled below.
            var response = (MobileBroadcastMessage[])(await ProcessWebServiceRequest(WebServiceRequestType.GETBROADCASTMESSAGES));

            // The shared list is cleared in place, so any other holder of that same list sees it
            // emptied. When the response is null, this emptied list stays and the page shows no
            // messages.
            if (CurrentUserSingleton.selectedBroadcastMessages != null)
            { CurrentUserSingleton.selectedBroadcastMessages.Clear(); }
            if (response != null)
            { CurrentUserSingleton.selectedBroadcastMessages = response.OfType<MobileBroadcastMessage>().ToList(); }

            // The fallback covers the case where no list was ever stored and the response was
            // null.
            Items2 = new BroadcastMessageItemList(CurrentUserSingleton.selectedBroadcastMessages ?? new List<MobileBroadcastMessage>());

            // For example, three messages give IsNotEmpty true and ShowDefaultMessage false, and
            // zero messages give the reverse.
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

            // Signed-in and signed-out loads write to separate keys, so their dates stay apart.
            // Only the date part is stored, so later loads on the same day write the same value.
            Application.Current.Properties[_iAppContext.IsLoggedIn ? "notifications.lastdate" : "notifications.genericlastdate"] = DateTime.Now.Date;
            // SavePropertiesAsync persists the properties dictionary right away instead of waiting
            // for the app to be suspended.
            await Application.Current.SavePropertiesAsync();

            IsRefreshing = false;
        }
        #endregion

        #region Commands
        public ICommand RefreshCommand
        {
            get
            {
                // Each read builds a new Command. GetBroadcastMessages is async void, so the
                // command returns before the load ends.
                return new Command(() =>
                {
                    GetBroadcastMessages();
                });
            }
        }
        #endregion
    }
}
