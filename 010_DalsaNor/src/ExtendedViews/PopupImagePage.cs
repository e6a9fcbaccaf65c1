/*
 * Shows an image in a popup page over a darkened background, and closes it on a tap on the image
 * or on the background.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Popup showing an image large; a tap on the image or on the background closes it.
    /// </summary>
    public class PopupImagePage : PopupPage
    {
        public PopupImagePage(ImageSource source)
        {
            CloseWhenBackgroundIsClicked = true;
            // Black at 60% opacity dims the page underneath.
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);

            var image = new Image
            {
                Source = source,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var tap = new TapGestureRecognizer();
            // PopAsync removes the topmost popup, which is this page while it is on top.
            tap.Tapped += async (sender, e) => await PopupNavigation.Instance.PopAsync();
            image.GestureRecognizers.Add(tap);

            Content = new StackLayout
            {
                Padding = new Thickness(20),
                Children = { image }
            };
        }
    }
}
