namespace RALRIVEL.ViewModels
{
    #region Using Directives

    using Core;

    #region NameSpaces

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    #endregion

    using Xamarin.Forms;

    #endregion

    /// <summary>
    /// EBTCardSelectItemList class
    /// </summary>
    public class EBTCardSelectItemList : INotifyPropertyChanged
    {
        /// <summary>
        /// _items field
        /// </summary>
        public ObservableCollection<MobileAllAccounts> _items;

        /// <summary>
        /// property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// property is the ObservableCollection List of MobileAllAccounts when selecting EBT card for payment
        /// </summary>
        public ObservableCollection<MobileAllAccounts> Items
        {
            get
            {
                return _items;
            }

            set
            {
                // Bindings learn of a replaced collection only through this notification.
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers there is nothing to notify.
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemList"></param>
        public EBTCardSelectItemList(List<MobileAllAccounts> itemList)
        {
            // No handler can be attached yet inside the constructor, so this assignment raises no
            // PropertyChanged.
            Items = new ObservableCollection<MobileAllAccounts>();
            // A null itemList throws here. An empty list leaves Items empty.
            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }

        /// <summary>
        /// Add items to the List
        /// </summary>
        /// <param name="itemList"></param>
        public void AddItems(List<MobileAllAccounts> itemList)
        {
            // Appends after the existing items in list order, with no duplicate check. Each Add
            // raises its own CollectionChanged, not PropertyChanged.
            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }
}
