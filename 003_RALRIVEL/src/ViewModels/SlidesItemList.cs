using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using RALRIVEL.Models.Core;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Bindable wrapper around the slides of a lesson. Raises PropertyChanged only when Items is replaced;
    /// adding or clearing items is reported through the collection's own CollectionChanged event.
    /// </summary>
    public class SlidesItemList : INotifyPropertyChanged
    {
        public ObservableCollection<SlideModel> _items;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<SlideModel> Items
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
        public SlidesItemList(List<SlideModel> itemList)
        {
            Items = new ObservableCollection<SlideModel>();
            foreach (SlideModel t in itemList)
            {
                Items.Add(t);
            }
        }
    }
}
