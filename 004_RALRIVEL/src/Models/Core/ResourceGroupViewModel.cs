/*
 * Shows a group of resource links that can be expanded and collapsed in a list. The constructor
 * wraps each link of the group model in a ResourceLinkViewModel and keeps them in a private
 * backing collection. The group itself is an observable collection that holds those items only
 * while it is expanded. Setting Expanded raises change notices and then either adds the whole
 * backing set or clears the visible items, so collapsing never loses the links. Colors are read
 * from the theme manager, which is looked up through DependencyService on each read.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using Core;
using Interfaces;
using MvvmHelpers;
using DraviRia.Interfaces;
using DraviRia.Models.Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
namespace RALRIVEL.Models.Core
{
    public class ResourceGroupViewModel : ObservableRangeCollection<ResourceLinkViewModel>, INotifyPropertyChanged
    {
        private bool _expanded;
        private Color _BorderColorFrame;
        /// <summary>
        /// Holds every wrapped link whether the group is expanded or not. It is filled once in the
        /// constructor and never changed afterwards, so each expand adds the same instances again.
        /// </summary>
        ObservableRangeCollection<ResourceLinkViewModel> resourceGroups = new ObservableRangeCollection<ResourceLinkViewModel>();
        /// <summary>
        /// iOS gets a width of 1 and every other platform gets 2, because the Android branch also
        /// yields 2.
        /// </summary>
        private double _BorderWidthBene = Device.RuntimePlatform == Device.iOS ? 1 : ((Device.RuntimePlatform == Device.Android) ? 2 : 2);
        public ResourceGroupViewModel(MobileGroupResourceLinkModel groupResourceLinkModel, bool expanded = false)
        {
            GroupResourceLinkModel = groupResourceLinkModel;
            _expanded = expanded;
            foreach (var link in groupResourceLinkModel.ResourceLinks)
            {
                resourceGroups.Add(new ResourceLinkViewModel(link));
            }
            // A group built as expanded shows its links at once; otherwise the visible collection
            // starts empty.
            if (expanded == true)
            {
                AddRange(resourceGroups, NotifyCollectionChangedAction.Add);
            }
        }

        /// <summary>
        /// This leaves GroupResourceLinkModel null and the backing set empty, so it must be
        /// assigned before Name is read.
        /// </summary>
        public ResourceGroupViewModel()
        {            

        }
        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                // Only a real change goes on, so setting true twice never adds the links a second
                // time.
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(Expanded)));
                    // HeaderColor is computed from Expanded, so bindings to it must be told to
                    // refresh at the same time.
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(HeaderColor)));
                    if (_expanded == true)
                    {
                        AddRange(resourceGroups, NotifyCollectionChangedAction.Add);
                    }
                    else
                    {
                        Clear();
                    }
                }
            }
        }


        public Color HeaderColor
        {
            get
            {
                var themeManager = DependencyService.Get<IThemeManager>();
                // An expanded group gets DarkButtonTextColor and a collapsed one gets
                // PlaceholderTextColor.
                if (Expanded == true)
                {
                    return themeManager.DarkButtonTextColor;
                }
                else
                {
                    return themeManager.PlaceholderTextColor;
                }
            }

        }
        public Color BorderColorFrame
        {
            get
            {
                var themeManager = DependencyService.Get<IThemeManager>();
                return themeManager.NavigationBarBackgroundColor;
            }
        }
        public double BorderWidthBene { get { return _BorderWidthBene; } }
        public string Name
        {
            get
            {
                // This dereferences GroupResourceLinkModel, so it needs a non-null group model.
                return GroupResourceLinkModel.Description;
            }
        }
        public MobileGroupResourceLinkModel GroupResourceLinkModel { get; set; }

    }
}
