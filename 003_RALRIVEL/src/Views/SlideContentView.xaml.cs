using System;
using ExtendedViews;
using DraviRia.Extensions;
using RALRIVEL.Models.Core;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    public partial class SlideContentView : ContentView
    {
        public SlideContentView()
        {
            InitializeComponent();
            // Each cell binds by property name, so the item models need properties with exactly
            // these names. AnimationDuration is fed from SlideInternalSecs.
            listview.ItemTemplate = new DataTemplate(() =>
            {
                NutritionEducationListViewCell nutritionEducationList = new NutritionEducationListViewCell();
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.TextProperty, "ListText");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.TextTypeIDProperty, "TextTypeID");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsBulletProperty, "IsBullet");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsLineProperty, "IsLine");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsParagraphDefaultProperty, "IsParagraphDefault");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsParagraphLargeProperty, "IsParagraphLarge");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IndexProperty, "Index");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsLinkProperty, "IsLink");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.LinkProperty, "Link");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsTopSpacingRequiredProperty, "IsTopSpacingRequired");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.IsBottomSpacingRequiredProperty, "IsBottomSpacingRequired");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.AnimationDurationProperty, "SlideInternalSecs");
                nutritionEducationList.SetBinding(NutritionEducationListViewCell.ListImageSourceProperty, "ListImageSource");
                return nutritionEducationList;
            });
            UpArrowButton.Clicked += (sender, e) => {
                listview.OnScrollUp();
            };
            DownArrowButton.Clicked += (sender, e) =>
            {
                listview.OnScrollDown();
            };
            listview.ItemSelected += (sender, e) => {
                // Clearing SelectedItem further down raises ItemSelected again with a null item;
                // this return ends that second call.
                if (e.SelectedItem == null) return;
                ListTextModel NutritionEducation = (ListTextModel)e.SelectedItem;
                // The stored link is overwritten on every real selection, including with null when
                // the row has no link.
                CurrentUserSingleton.selectedResourceLink = NutritionEducation.Link;
                if (NutritionEducation.Link == null) {
                    // Clearing the selection removes the highlight so the same row can be tapped
                    // again.
                    listview.SelectedItem = null;
                    return;
                }
                // An empty link gets past the null check but skips opening, yet still reaches the
                // message send below.
                if (!string.IsNullOrEmpty(CurrentUserSingleton.selectedResourceLink))
                {
                    listview.SelectedItem = null;
                    NutritionEducation.IsLink = true;
                    var myWebViewSource = new UrlWebViewSource();
                    myWebViewSource.Url = CurrentUserSingleton.selectedResourceLink;
                    if (!myWebViewSource.Url.StartsWith("http://", System.StringComparison.CurrentCulture) && !myWebViewSource.Url.StartsWith("https://", System.StringComparison.CurrentCulture))
                    {
                        myWebViewSource.Url = "http://" + myWebViewSource.Url;
                    }
                    CurrentUserSingleton.selectedResourceLink = myWebViewSource.Url;
                    Console.WriteLine(" Selected resoruce link :-  " + CurrentUserSingleton.selectedResourceLink);
                    Uri linkUri;
                    // If the text is not a valid absolute URI, nothing opens, but the normalized
                    // link stays stored and the message is still sent.
                    if (Uri.TryCreate(CurrentUserSingleton.selectedResourceLink, UriKind.Absolute, out linkUri))
                        Device.OpenUri(linkUri);
                }
                MessagingCenter.Send("SlidePageExternal", "SlidePageExternal", "CellAction");
            };
        }
    }
}
