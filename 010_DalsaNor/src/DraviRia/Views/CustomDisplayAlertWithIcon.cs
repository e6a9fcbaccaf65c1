/*
 * Builds the alert popup in code. A view model made from the constructor's arguments becomes the
 * binding context, and every control binds to its properties through nameof, so renaming a view
 * model member breaks the build instead of silently emptying a binding. The layout is a rounded
 * frame that stacks the icon, title, message and a centred row of the two buttons, padded inside a
 * dimmed full-screen popup.
 */
using DraviRia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace DraviRia.Views
{
    /// <summary>
    /// Popup alert of a push notification: an optional icon, the title and the message, Cancel,
    /// and an optional action button that opens the screen the notification is about. The
    /// behaviour is in CustomDisplayAlertWithIconViewModel.
    /// </summary>
    public class CustomDisplayAlertWithIcon : PopupPage
    {
        public CustomDisplayAlertWithIcon(string title, string message, string icon, bool showAction, string action)
        {
            var viewModel = new CustomDisplayAlertWithIconViewModel(title, message, icon, showAction, action);
            BindingContext = viewModel;
            // Tapping the backdrop does not dismiss the popup. The backdrop is black at 0.6 alpha,
            // which darkens the page beneath while leaving it visible.
            CloseWhenBackgroundIsClicked = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.6);

            var image = new Image { HeightRequest = 50, HorizontalOptions = LayoutOptions.Center };
            // The image's source and its visibility both come from the view model; with IsIcon
            // false the image is hidden, and the stack gives it no space, so the title moves to
            // the top.
            image.SetBinding(Image.SourceProperty, nameof(CustomDisplayAlertWithIconViewModel.icon));
            image.SetBinding(IsVisibleProperty, nameof(CustomDisplayAlertWithIconViewModel.IsIcon));

            var titleLabel = new Label { FontAttributes = FontAttributes.Bold, HorizontalTextAlignment = TextAlignment.Center };
            titleLabel.SetBinding(Label.TextProperty, nameof(CustomDisplayAlertWithIconViewModel.title));
            titleLabel.SetBinding(Label.FontFamilyProperty, nameof(CustomDisplayAlertWithIconViewModel.FontFamilyBold));

            var messageLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
            messageLabel.SetBinding(Label.TextProperty, nameof(CustomDisplayAlertWithIconViewModel.message));
            messageLabel.SetBinding(Label.FontFamilyProperty, nameof(CustomDisplayAlertWithIconViewModel.FontFamily));

            // Button captions are read once, here, from the language tables at index LangNum. They
            // are not bound, so they keep the language that was current when the popup was
            // created.
            var cancelButton = new Button { Text = Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum] };
            cancelButton.SetBinding(Button.CommandProperty, nameof(CustomDisplayAlertWithIconViewModel.CancelCommand));
            cancelButton.SetBinding(Button.BackgroundColorProperty, nameof(CustomDisplayAlertWithIconViewModel.LightButtonBackgroundColorEnabled));
            cancelButton.SetBinding(Button.TextColorProperty, nameof(CustomDisplayAlertWithIconViewModel.LightButtonTextColor));

            // The action argument reaches only the view model. This button's caption is always the
            // OK text, and when IsAction hides the button, Cancel stays centred alone in the row.
            var actionButton = new Button { Text = Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum] };
            actionButton.SetBinding(Button.CommandProperty, nameof(CustomDisplayAlertWithIconViewModel.ActionCommand));
            actionButton.SetBinding(IsVisibleProperty, nameof(CustomDisplayAlertWithIconViewModel.IsAction));
            actionButton.SetBinding(Button.BackgroundColorProperty, nameof(CustomDisplayAlertWithIconViewModel.DarkButtonBackgroundColorEnabled));
            actionButton.SetBinding(Button.TextColorProperty, nameof(CustomDisplayAlertWithIconViewModel.DarkButtonTextColor));

            var frame = new Frame
            {
                CornerRadius = 10,
                Padding = new Thickness(20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = new StackLayout
                {
                    Spacing = 15,
                    Children =
                    {
                        image,
                        titleLabel,
                        messageLabel,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            HorizontalOptions = LayoutOptions.Center,
                            Children = { cancelButton, actionButton }
                        }
                    }
                }
            };
            // The frame colour is bound, so the view model's value replaces the Frame's default
            // background.
            frame.SetBinding(Frame.BackgroundColorProperty, nameof(CustomDisplayAlertWithIconViewModel.FrameBackgroundColor));

            // The 30-unit padding keeps the frame off the screen edges. With FillAndExpand
            // horizontally and CenterAndExpand vertically, the frame spans the remaining width and
            // sits in the vertical middle.
            Content = new StackLayout
            {
                Padding = new Thickness(30),
                Children = { frame }
            };
        }
    }
}
