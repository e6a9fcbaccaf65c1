using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using SoldaRex.Services;
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// Holds the side-menu entries in an ObservableCollection, in the order IMenu generated them.
    /// </summary>
    public class MenuItemList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<IMenuModel> _items;

        public ObservableCollection<IMenuModel> Items
        {
            get => _items;
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies the entries of a generated menu; call GenerateMenu on it first.
        /// </summary>
        public MenuItemList(IMenu menu)
        {
            Items = new ObservableCollection<IMenuModel>();

            foreach (IMenuModel item in menu)
            {
                Items.Add(item);
            }
        }
    }

    /// <summary>
    /// View model of the side menu: the greeting, the signed-in user's name and the menu entries
    /// for the user's account type. Selecting an entry is handled by RootPage through the menu
    /// list's ItemSelected.
    /// </summary>
    public class BaseMenuPageViewModel : BaseViewModel
    {
        #region private variables
        private MobileUser _currentUser;
        private string _userName = "";
        private string _welcomeName = "";
        private MenuItemList _items2;
        #endregion

        #region Property Get Strings
        public string TextMenu { get { return global::Config.BaseConfiguration.TextMenu[global::Config.BaseConfiguration.LangNum]; } }
        public string TextWelcome { get { return global::Config.BaseConfiguration.TextWelcome[global::Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Xaml bound Properties
        public MobileUser CurrentUser
        {
            get { return _currentUser; }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public string WelcomeName
        {
            get { return _welcomeName; }
            set
            {
                _welcomeName = value;
                OnPropertyChanged("WelcomeName");
            }
        }

        /// <summary>
        /// The menu entries shown in the side menu list; each item is an IMenuModel whose Type
        /// RootPage navigates to.
        /// </summary>
        public MenuItemList Items2
        {
            get { return _items2; }
            set
            {
                _items2 = value;
                OnPropertyChanged("Items2");
            }
        }
        #endregion

        #region "Constructors"
        public BaseMenuPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = global::Config.BaseConfiguration.TextMenu[global::Config.BaseConfiguration.LangNum];

            // The entries are there before the first refresh, so the menu never opens empty.
            var menu = DependencyService.Get<IMenu>();
            if (menu != null)
            {
                menu.GenerateMenu();
                Items2 = new MenuItemList(menu);
            }

            MessagingCenter.Subscribe<string, string>("Refresh", "MenuPage", (sender, arg) =>
            {
                refresh();
            });
        }

        public BaseMenuPageViewModel()
        {
        }
        #endregion

        #region Baseclass overrides
        /// <summary>
        /// Rebuilds the greeting and the entries from the current user, so a sign-in, sign-out or
        /// language change shows in the menu.
        /// </summary>
        public override void refresh()
        {
            FaTitle = global::Config.BaseConfiguration.TextMenu[0];
            base.refresh();
            Title = global::Config.BaseConfiguration.TextMenu[global::Config.BaseConfiguration.LangNum];

            GetWelcomeName();

            var menu = DependencyService.Get<IMenu>();
            menu.GenerateMenu();
            Items2 = new MenuItemList(menu);

            OnPropertyChanged("TextMenu");
            OnPropertyChanged("TextWelcome");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the greeting from the signed-in user; with no user, the texts stay as they are.
        /// </summary>
        protected virtual void GetWelcomeName()
        {
            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            if (CurrentUser == null)
            {
                return;
            }

            UserName = CurrentUser.UserName == null ? "" : CurrentUser.UserName;
            WelcomeName = TextWelcome + " " + UCase(CurrentUser.FirstName) + " " + UCase(CurrentUser.LastName);
        }

        /// <summary>
        /// Capitalises the first letter of each word and lowercases the rest; null or empty gives
        /// an empty string.
        /// </summary>
        protected string UCase(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }

            char[] charArray = name.ToLower().ToCharArray();
            charArray[0] = Char.ToUpper(charArray[0]);

            for (int i = 1; i < charArray.Length; i++)
            {
                if (charArray[i - 1].Equals(' '))
                {
                    charArray[i] = Char.ToUpper(charArray[i]);
                }
            }

            return new string(charArray);
        }
        #endregion
    }
}
