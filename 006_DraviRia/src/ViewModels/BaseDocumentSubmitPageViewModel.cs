/*
 * Holds the bindable state behind a Xamarin.Forms document submission page. DocumentsItemList
 * wraps a list of MobileDocument in an ObservableCollection so a bound list sees both a replaced
 * collection and later additions. BaseDocumentSubmitPageViewModel exposes localized labels read
 * from BaseConfiguration by LangNum, a description capped at 100 characters with a live counter,
 * image sources, and a submit command that validates the description. Most setters raise
 * PropertyChanged with the property's name so bindings refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Config;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    using Core;

    public class DocumentsItemList : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Assigning this public field directly bypasses the Items setter, so bindings get no
        /// "Items" notification.
        /// </summary>
        public ObservableCollection<MobileDocument> _items;

        public ObservableCollection<MobileDocument> Items
        {
            get => _items;
            set
            {
                _items = value;
                // Only replacing the whole collection is announced here; Add calls are reported by
                // the ObservableCollection's own CollectionChanged event.
                OnPropertyChanged("Items");
            }
        }
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged stays null until something subscribes, such as a binding.
            if (PropertyChanged == null)
            {
                return;
            }

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Copies elements one by one into a fresh collection; a null itemList makes the foreach
        /// throw.
        /// </summary>
        public DocumentsItemList(List<MobileDocument> itemList)
        {
            Items = new ObservableCollection<MobileDocument>();

            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
        /// <summary>
        /// Appends to the existing collection, keeping duplicates, and each Add raises its own
        /// collection change.
        /// </summary>
        public void AddItems(List<MobileDocument> itemList)
        {
            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }

    public class BaseDocumentSubmitPageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        string _charactersRemaining = "";

        bool _extIsVisible = true;
        /// <summary>
        /// These field initializers read BaseConfiguration once per instance, so a later LangNum
        /// change does not alter the description label or placeholder.
        /// </summary>
        string _lblExt = BaseConfiguration.UploadDocumentsFileName;

        string _textdescription = "";

        string _LabelDescription = BaseConfiguration.LabelDescription[BaseConfiguration.LangNum];
        string _PlaceHolderText = BaseConfiguration.PlaceHolderText[BaseConfiguration.LangNum];

        public BaseDocumentSubmitPageViewModel()
        {
            string extension = BaseConfiguration.UploadDocumentsFileType;
        }

        ImageSource _uploadeimage = "";
        /// <summary>
        /// These label getters index the per-language arrays by LangNum on every read, but raise no
        /// notification, so a language change appears only when a binding re-reads.
        /// </summary>
        public string TextReselect
        {
            get { return BaseConfiguration.TextReselect[BaseConfiguration.LangNum]; }
        }
        public string TextConfirm
        {
            get { return BaseConfiguration.TextConfirm[BaseConfiguration.LangNum]; }
        }
        public string TextRetake
        {
            get { return BaseConfiguration.TextRetake[BaseConfiguration.LangNum]; }
        }
        public string TextSubmit
        {
            get { return BaseConfiguration.TextSubmit[BaseConfiguration.LangNum]; }
        }
        public string CharactersRemaining
        {
            get { return _charactersRemaining; }
            set
            {
                _charactersRemaining = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CharactersRemaining"));
            }
        }
        public bool ExtIsVisible
        {
            get { return _extIsVisible; }
            set
            {
                _extIsVisible = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ExtIsVisible"));
            }
        }
        public string LblExt
        {
            get { return _lblExt; }
            set
            {

                // The stored value depends on ExtIsVisible at the time of the call, so set
                // ExtIsVisible before LblExt; while hidden, the label becomes null.
                if (ExtIsVisible)
                    _lblExt = value;
                else
                    _lblExt = null;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LblExt"));
            }
        }

        public string TextDescription
        {
            get
            {
                return _textdescription;
            }
            set
            {
                // Null is stored as an empty string, and the counter shows the full 100 remaining.
                if (value == null)
                {
                    _textdescription = "";
                    CharactersRemaining = string.Format("{0} : {1}", BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum], 100);
                }
                else
                {
                    // For example, 30 typed characters are kept whole and the counter shows 70.
                    if (value.Length <= 100)
                    {
                        _textdescription = value;
                        CharactersRemaining = string.Format("{0} : {1}", BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum], 100 - value.Length);
                    }
                    else
                    {
                        // Input of 120 characters keeps the first 100 and the counter shows 0; the
                        // early return means only CharactersRemaining is announced, not
                        // TextDescription.
                        _textdescription = value.Substring(0, 100);
                        CharactersRemaining = string.Format("{0} : {1}", BaseConfiguration.TextCharactersRemaining[BaseConfiguration.LangNum], 100 - _textdescription.Length);
                        return;
                    }
                }

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("TextDescription"));
            }
        }
        public string LabelDescription
        {
            get
            {
                
                return _LabelDescription;
            }
            set
            {
                _LabelDescription= value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("LabelDescription"));
            }
        }
        public string PlaceHolderText
        {
            get
            {

                return _PlaceHolderText;
            }
            set
            {
                _PlaceHolderText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("PlaceHolderText"));
            }
        }
        public ImageSource UploadImage
        {
            get
            {
                return _uploadeimage;
            }

            set
            {
                _uploadeimage = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("UploadImage"));
            }
        }

        /// <summary>
        /// The icon starts from the configured default and can be replaced through the setter.
        /// </summary>
        ImageSource _docicon = BaseConfiguration.DocIcon;
        public ImageSource DocIcon
        {
            get
            {
                return _docicon;
            }

            set
            {
                _docicon = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("DocIcon"));
            }
        }

        public ICommand SubmitDoc
        {
            get
            {
                // A new Command is built on each read of SubmitDoc.
                return new Command(() =>
                {
                    // A description that is null, empty, or only one or two characters long
                    // triggers the alert; three or more characters pass this check.
                    if (string.IsNullOrEmpty(TextDescription) || TextDescription.Length <= 2)
                    {
                        // The Task returned by DisplayAlert is not awaited, so the command returns
                        // while the alert is still showing.
                        Application.Current.MainPage.DisplayAlert("", "Please enter a description of the document you are submitting.", "OK");
                        return;
                    }
                });
            }
        }
    }
}
