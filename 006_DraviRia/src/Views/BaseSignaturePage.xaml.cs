/*
 * Shows a list of signature documents and reacts to the user picking one. The constructor that
 * takes an app context sets the back-button title, binds each list cell to item properties and
 * sets accessibility labels. Selecting an item stores it in shared static state, then runs the
 * view model's command. The hardware back button opens the default menu.
 */
using Xamarin.Forms;
using Interfaces;
using Core;
using ExtendedViews;
using DraviRia.ViewModels;

using DraviRia.Extensions;
using Config;

namespace DraviRia.Views
{
    public partial class BaseSignaturePage : BaseGradientContentPage
    {
        /// <summary>
        /// Uses an "as" cast, so this is null when BindingContext is not a
        /// BaseSignaturePageViewModel.
        /// </summary>
        private BaseSignaturePageViewModel ViewModel => BindingContext as BaseSignaturePageViewModel;

        public BaseSignaturePage()
        {
            InitializeComponent();
        }

        public BaseSignaturePage( IAppContext appContext) : base( appContext )
        {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, BaseConfiguration.TextBack[BaseConfiguration.LangNum]);

            // Binding paths are matched by property name on each item at runtime.
            signatures.ItemTemplate = new DataTemplate(() => new SignatureCell
            {
                [SignatureCell.TextProperty] = new Binding("DocName"),
                [SignatureCell.StatusProperty] = new Binding("CompletedStatusString"),
                [SignatureCell.StatusDateProperty] = new Binding("SignCompDate"),
                [SignatureCell.StatusInfoProperty] = new Binding("SigneeInfo"),
                [SignatureCell.StatusImageProperty] = new Binding("CompletedStatus"),
                [SignatureCell.DocIDProperty] = new Binding("SignDocID"),
                [SignatureCell.CDLIDProperty] = new Binding("CLDDocID"),
                [SignatureCell.TagProperty] = new Binding("Tag")
            });

            // Accessibility setup runs only if a binding context already exists at this point.
            if (BindingContext != null)
            {
                AccessibilityEffect.SetInAccessibleTree(imgNoNotification, false);
                AccessibilityEffect.SetAccessibilityLabel(lblNoNotifications, BaseConfiguration.TextNoNotificationsAreAvailable[BaseConfiguration.LangNum]);

                if (CurrentUserSingleton.selectedSignature != null)
                {
                    AccessibilityEffect.SetAccessibilityLabel(signatures, ViewModel.Items2.Items.ToString());
                }

            }

            signatures.HasUnevenRows = true;

            signatures.ItemSelected += (sender, e) =>
            {
                // Clearing the selection raises this event with null.
                if (e.SelectedItem == null) return;
                // Stored before the command runs so the command can read the selected item.
                CurrentUserSingleton.selectedDetailSignature = (MobileSignature)e.SelectedItem;
                ViewModel.SelectedSignatureCommand.Execute(null);
            };


        }
        /// <summary>
        /// Returning true stops the default back navigation and opens the menu instead.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();

            return true;
        }
    }
}
