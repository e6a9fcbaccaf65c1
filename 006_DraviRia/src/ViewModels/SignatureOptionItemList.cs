namespace DraviRia.ViewModels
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
    /// SignatureOptionItemList class
    /// </summary>
    public class SignatureOptionItemList : INotifyPropertyChanged
    {
        /// <summary>
        /// _items field
        /// </summary>
        public ObservableCollection<MobileSigneeOption> _items;

        /// <summary>
        /// property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// property is the ObservableCollection List of the signee options of a document to sign
        /// </summary>
        public ObservableCollection<MobileSigneeOption> Items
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
        public SignatureOptionItemList(List<MobileSigneeOption> itemList)
        {
            // No handler can be attached yet inside the constructor, so this assignment raises no
            // PropertyChanged.
            Items = new ObservableCollection<MobileSigneeOption>();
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
        public void AddItems(List<MobileSigneeOption> itemList)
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
