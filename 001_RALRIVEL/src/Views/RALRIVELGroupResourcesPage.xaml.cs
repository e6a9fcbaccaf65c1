using System;
using Xamarin.Forms;
using DalsaNor.Interfaces;
using RALRIVEL.ViewModels;
using Core;
using DraviRia.Extensions;
using DalsaNor;
using ExtendedViews;

namespace RALRIVEL.Views
{
    public partial class RALRIVELGroupResourcesPage : BaseGradientContentPage
    {
        public RALRIVELGroupResourcesPage(global::Interfaces.IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            resourcelist.ItemSelected += (sender, e) =>
            {
                if (resourcelist.SelectedItem != null)
                {
                    // The raw link of the chosen row is stored first and then overwritten below
                    // with its normalised form.
                    CurrentUserSingleton.selectedResourceLink = (resourcelist.SelectedItem as RALRIVEL.Models.Core.ResourceLinkViewModel).Link;

                    UrlWebViewSource src = new UrlWebViewSource();
                    src.Url = CurrentUserSingleton.selectedResourceLink;
                    if (!src.Url.StartsWith("http://", StringComparison.CurrentCulture) &&
                        !src.Url.StartsWith("https://", StringComparison.CurrentCulture))
                    {
                        src.Url = "http://" + src.Url;
                    }
                    CurrentUserSingleton.selectedResourceLink = src.Url;

                    // Clearing the selection lets the same row be tapped again; the resulting
                    // ItemSelected with a null item is skipped by the check above.
                    resourcelist.SelectedItem = null;

                    // The command gets no parameter; the normalised link has already been left in
                    // CurrentUserSingleton.selectedResourceLink before it runs.
                    ViewModel.ExternalLinkCommand.Execute(null);
                }
            };
        }

        public RALRIVELGroupResourcesPageViewModel ViewModel { get => BindingContext as RALRIVELGroupResourcesPageViewModel; }

        protected override bool OnBackButtonPressed()
        {
            // On Android the back button closes the app through the IAppHelper service; returning
            // true on every platform cancels the default back navigation.
            if (Device.RuntimePlatform == "Android")
            {
                DependencyService.Get<DalsaNor.Interfaces.IAppHelper>().CloseApp();
            }

            return true;
        }
    }

    public class ResourceLinkColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var ThemeManager = DependencyService.Get<global::Interfaces.IThemeManager>();

            // Gray is returned for null, for values that are not a MobileResourceLinkModel, and
            // for models whose ResourceLink is blank; only a non-blank link gets the theme's
            // hyperlink colour.
            if (value != null && value is MobileResourceLinkModel && value != (object)"")
            {
                if (string.IsNullOrWhiteSpace((value as MobileResourceLinkModel).ResourceLink))
                {
                    return Color.Gray;
                }
                else
                {
                    return ThemeManager.HyperLinkColor;
                }
            }
            else
            {
                return Color.Gray;
            }
        }

        /// <summary>
        /// Nothing is converted back; null is returned for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
