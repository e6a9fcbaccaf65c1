using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using RALRIVEL.Models.Core;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Bindable wrapper around the text lines of a list slide. Raises PropertyChanged only when Items is replaced;
    /// adding or clearing items is reported through the collection's own CollectionChanged event.
    /// </summary>
    public class ListTextItemLists : INotifyPropertyChanged
    {
        public ObservableCollection<ListTextModel> _items;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<ListTextModel> Items
        {
            get
            {
                return _items;
            }
            set
            {
                this._items = value;
                this.OnPropertyChanged("Items");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies the list into a new collection, so later changes to itemList are not reflected.
        /// </summary>
        public ListTextItemLists(List<ListTextModel> itemList)
        {
            Items = new ObservableCollection<ListTextModel>();
            foreach (ListTextModel t in itemList)
            {
                Items.Add(t);
            }
        }
    }
}
