/*
 * Shows a slide's text items in a scrollable list, with arrow buttons that scroll it and row taps
 * that can open an external link. Each row is a cell whose properties are bound by name to the
 * item's fields. Picking a row with a link stores the normalised link in a shared user singleton,
 * opens it in the system browser and posts a message reporting the cell action.
 */
using ExtendedViews;
using Interfaces;
using Models.Core;
using RALRIVEL.ViewModels.Nutritioneducation;
using System;
using RALRIVEL.Views.ContentPage;
using DraviRia.Extensions.Services;
using DraviRia.Extensions;



namespace RALRIVEL.Views
{
    public partial class SlideContentView : Xamarin.Forms.ContentView
    {
        public SlideContentView()
        {
            this.InitializeComponent();

            // Binding paths are plain strings, so renaming an item property without updating them
            // breaks the binding with no compile error.
            listview.ItemTemplate = new Xamarin.Forms.DataTemplate(() =>
            {
                NutritionEducationListViewCell cell = new NutritionEducationListViewCell();
                cell.SetBinding(NutritionEducationListViewCell.TextProperty, "ListText");
                cell.SetBinding(NutritionEducationListViewCell.TextTypeIDProperty, "TextTypeID");
                cell.SetBinding(NutritionEducationListViewCell.IsBulletProperty, "IsBullet");
                cell.SetBinding(NutritionEducationListViewCell.IsLineProperty, "IsLine");
                cell.SetBinding(NutritionEducationListViewCell.IsParagraphDefaultProperty, "IsParagraphDefault");
                cell.SetBinding(NutritionEducationListViewCell.IsParagraphLargeProperty, "IsParagraphLarge");
                cell.SetBinding(NutritionEducationListViewCell.IndexProperty, "Index");
                cell.SetBinding(NutritionEducationListViewCell.IsLinkProperty, "IsLink");
                cell.SetBinding(NutritionEducationListViewCell.LinkProperty, "Link");
                cell.SetBinding(NutritionEducationListViewCell.IsTopSpacingRequiredProperty, "IsTopSpacingRequired");
                cell.SetBinding(NutritionEducationListViewCell.IsBottomSpacingRequiredProperty, "IsBottomSpacingRequired");
                cell.SetBinding(NutritionEducationListViewCell.AnimationDurationProperty, "SlideInternalSecs");
                cell.SetBinding(NutritionEducationListViewCell.ListImageSourceProperty, "ListImageSource");
                return cell;
            });

            UpArrowButton.Clicked += (sender, e) =>
            {
                listview.OnScrollUp();
            };

            DownArrowButton.Clicked += (sender, e) =>
            {
                listview.OnScrollDown();
            };

            listview.ItemSelected += (sender, e) =>
            {
                // Clearing SelectedItem below raises ItemSelected again with null, and this return
                // makes that second call do nothing.
                if (e.SelectedItem == null)
                    return;

                // The cast throws if the list holds any item that is not a ListTextModel.
                RALRIVEL.Models.Core.ListTextModel linkitem = (RALRIVEL.Models.Core.ListTextModel)e.SelectedItem;

                // The link is stored before the null check, so a row without a link also sets the
                // shared value to null.
                CurrentUserSingleton.selectedResourceLink = linkitem.Link;

                // Rows without a link are deselected and return before the message at the end is
                // sent.
                if (linkitem.Link == null)
                {
                    listview.SelectedItem = null;
                    return;
                }

                // An empty link skips opening but still reaches the message below.
                if ((!String.IsNullOrEmpty(CurrentUserSingleton.selectedResourceLink)))
                {
                    listview.SelectedItem = null;
                    linkitem.IsLink = true;

                    var webViewSource = new Xamarin.Forms.UrlWebViewSource();
                    webViewSource.Url = CurrentUserSingleton.selectedResourceLink;
                    if (!webViewSource.Url.StartsWith("http://", StringComparison.CurrentCulture) && !webViewSource.Url.StartsWith("https://", StringComparison.CurrentCulture))
                    {
                        webViewSource.Url = "http://" + webViewSource.Url;
                    }
                    CurrentUserSingleton.selectedResourceLink = webViewSource.Url;
                    Console.WriteLine(" Selected resoruce link :-  " + CurrentUserSingleton.selectedResourceLink);
                    // Nothing is opened if the string is not a valid absolute URI.
                    Uri linkUri;
                    if (Uri.TryCreate(CurrentUserSingleton.selectedResourceLink, UriKind.Absolute, out linkUri))
                        Xamarin.Forms.Device.OpenUri(linkUri);

                }
                // Sent for every picked row with a non-null link, whether or not anything was
                // opened.
                Xamarin.Forms.MessagingCenter.Send<string, string>("SlidePageExternal", "SlidePageExternal", "CellAction");
            };
        }
    }
}
