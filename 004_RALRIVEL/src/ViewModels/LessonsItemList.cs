/*
 * Wraps a list of lessons in an ObservableCollection so that bound lists update as items are added
 * or cleared. The constructor copies the given list into a new collection, and AddItems appends to
 * that same collection. Replacing Items raises PropertyChanged, while adding or clearing items
 * raises only the collection's own change events.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using RALRIVEL.Extensions;
using RALRIVEL.Models.Core;
using Config;
using RALRIVEL.Service.RALRIVELMobileServiceAgent;
using Interfaces;
using Services;
using ViewModels;
using DalsaNor.Interfaces;
using Factories;

namespace RALRIVEL.ViewModels
{
    public class LessonsItemList : INotifyPropertyChanged
    {
    
        /// <summary>
        /// Public backing field. Assigning it directly skips the "Items" notification that the
        /// property setter raises.
        /// </summary>
        public ObservableCollection<LessonModel> _items;

        #region import PropertyChanged from system.ComponentModel INotifyPropertyChanged 
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Properties
        public ObservableCollection<LessonModel> Items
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

        /// <summary>
        /// Copies the handler to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null reference.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;

            if (handler == null)
            {
                return;
            }
            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        /// <summary>
        /// A null list throws in foreach, while an empty list gives an empty, non-null collection.
        /// Items keep the order of the list.
        /// </summary>
        public LessonsItemList(List<LessonModel> itemList)
        {
            Items = new ObservableCollection<LessonModel>();
            foreach (LessonModel t in itemList)
            {
                Items.Add(t);
            }
        }

        public void AddItems(List<LessonModel> itemList)
        {

            foreach (LessonModel t in itemList)
            {
                Items.Add(t);
            }
        }


    }
}
