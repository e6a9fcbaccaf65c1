using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Enums;

namespace ViewModels
{
    /// <summary>
    /// Root of every view model: the page title, the analytics screen name, property change
    /// notification and the navigation hooks that the pages and the navigator call.
    /// </summary>
    public class CoreViewModel : IWCCViewModel
    {
        private string _title = string.Empty;
        private string _faTitle = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Title shown in the navigation bar of the bound page.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                SetProperty(ref _title, value);
            }
        }

        /// <summary>
        /// Screen name reported to analytics. View models set it to the English title (index 0),
        /// so the report does not depend on the chosen language.
        /// </summary>
        public string FaTitle
        {
            get
            {
                return _faTitle;
            }
            set
            {
                SetProperty(ref _faTitle, value);
            }
        }

        /// <summary>
        /// Raises PropertyChanged; without an argument the name of the calling member is used.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and raises PropertyChanged only when it differs from the stored one.
        /// Returns true when the value changed.
        /// </summary>
        protected virtual bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return false;
            }
            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Called when the bound page appears.
        /// </summary>
        public virtual void NavigatedTo()
        {
        }

        /// <summary>
        /// Called when the bound page disappears.
        /// </summary>
        public virtual void NavigatedFrom()
        {
        }

        /// <summary>
        /// The view model itself; view models of the app return their own type.
        /// </summary>
        public virtual object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Moves to the screen that the navigation type names. View models override it with
        /// their own routes; the base has no route of its own.
        /// </summary>
        public virtual void WCCPush(NavigationType type)
        {
        }
    }
}
