/*
 * Wraps a list of MobileAllAccounts so a list view can bind to it. The constructor copies the
 * items one by one into a new ObservableCollection, and replacing Items raises PropertyChanged for
 * "Items".
 */
namespace RALRIVEL.ViewModels
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using Core;

    /// <summary>
    /// Holds the user's EBT card accounts in an ObservableCollection, for the card lists of
    /// sign-in and card management.
    /// </summary>
    public class AccountItemList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<MobileAllAccounts> _items;

        public ObservableCollection<MobileAllAccounts> Items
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
        /// A null itemList throws at the foreach, and an empty one leaves Items as an empty
        /// collection. No handler is attached yet during construction, so the notification from the
        /// Items setter returns early at the null check.
        /// </summary>
        public AccountItemList(List<MobileAllAccounts> itemList)
        {
            Items = new ObservableCollection<MobileAllAccounts>();

            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }
}
