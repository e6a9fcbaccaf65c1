/*
 * Presents one group of resource links as a collapsible list. The constructor turns the group's
 * links into ResourceLinkViewModel items once and keeps them aside. The collection itself holds
 * those items only while Expanded is true. Toggling Expanded adds or clears them and refreshes the
 * header color; the colors are read from the theme service.
 */
using System.Collections.Specialized;
using MvvmHelpers;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using DraviRia;
using Core;
using DraviRia.Extensions;
using Config = RALRIVEL.Config;

namespace RALRIVEL.Models.Core
{
    public class ResourceGroupViewModel : ObservableRangeCollection<ResourceLinkViewModel>
    {
        private bool _expanded;
        private Color _BorderColorFrame;
        /// <summary>
        /// Holds every converted link whatever the expanded state, and is the source that each
        /// expand adds back into the visible collection.
        /// </summary>
        ObservableRangeCollection<ResourceLinkViewModel> resourceGroups = new ObservableRangeCollection<ResourceLinkViewModel>();
        /// <summary>
        /// 1 on iOS and 2 on every other platform, fixed when the instance is created.
        /// </summary>
        double _BorderWidthBene = Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS ? 1 : 2;

        public ResourceGroupViewModel(global::Core.MobileGroupResourceLinkModel groupResourceLinkModel, bool expanded = false)
        {
            GroupResourceLinkModel = groupResourceLinkModel;

            _expanded = expanded;

            // Iterates groupResourceLinkModel.ResourceLinks, so neither the model nor that list
            // may be null.
            foreach (MobileResourceLinkModel r in groupResourceLinkModel.ResourceLinks)
            {
                resourceGroups.Add(new ResourceLinkViewModel(r));
            }

            if (expanded)
            {
                AddRange(resourceGroups, NotifyCollectionChangedAction.Add);
            }
        }

        public ResourceGroupViewModel()
        {
        }

        public bool Expanded
        {
            get => _expanded;
            set
            {
                // Without this guard, setting true twice would run AddRange again and show each
                // link twice.
                if (_expanded != value)
                {
                    _expanded = value;

                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Expanded)));
                    // HeaderColor is derived from Expanded, so bound views must be told to re-read
                    // it too.
                    OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(HeaderColor)));

                    if (_expanded)
                    {
                        AddRange(resourceGroups, NotifyCollectionChangedAction.Add);
                    }
                    else
                    {
                        // Clear empties only the visible items; resourceGroups keeps them for the
                        // next expand.
                        Clear();
                    }
                }
            }
        }

        public Color HeaderColor
        {
            get
            {
                // The theme manager is looked up again on each read, not cached.
                global::Interfaces.IThemeManager ThemeManager = DependencyService.Get<global::Interfaces.IThemeManager>();

                if (Expanded)
                {
                    return ThemeManager.DarkButtonTextColor;
                }

                return ThemeManager.PlaceholderTextColor;
            }
        }

        public Color BorderColorFrame
        {
            get
            {
                global::Interfaces.IThemeManager ThemeManager = DependencyService.Get<global::Interfaces.IThemeManager>();

                return ThemeManager.NavigationBarBackgroundColor;
            }
        }

        public double BorderWidthBene
        {
            get {
                return _BorderWidthBene;
            }
        }

        /// <summary>
        /// GroupResourceLinkModel must be set before Name is read, because the parameterless
        /// constructor leaves it null.
        /// </summary>
        public string Name => GroupResourceLinkModel.Description;
        public global::Core.MobileGroupResourceLinkModel GroupResourceLinkModel { get; set; }
    }
}
