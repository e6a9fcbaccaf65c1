/*
 * Builds the home screen of tiles (appointments, benefits, family info, clinics, stores, UPC
 * scan), each of which a screen reader announces as one element with a language-specific label.
 * The constructor hides the navigation bar, turns off the iOS safe area and subscribes to a static
 * notification event on BaseHomePageViewModel. Each time that event fires, the toolbar is rebuilt
 * with a single notifications item whose icon reflects the count. Layout passes trigger a one-time
 * refresh when the current user is flagged for it, and the back button is consumed so this page is
 * never popped.
 */
using Xamarin.Forms;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using Enums;
using Config;
using Autofac;
using Interfaces;
using System.Resources;
using Config;
using ExtendedViews;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application;

namespace RALRIVEL.Views
{
	public partial class HomePage 
		: BaseGradientContentPage
	{
        /// <summary>
        /// The most recently built notifications toolbar item, replaced each time the notification
        /// count changes.
        /// </summary>
        private ToolbarItem item;

        public HomePage( IAppContext iAppContext )
            : base( iAppContext )
		{
			// Must run first, because the named XAML elements used below only exist after it runs.
			InitializeComponent ();

			NavigationPage.SetHasNavigationBar(this, false);

            // The event is static, so the handler runs whenever a count is raised, not only
            // through this page's own binding context.
            BaseHomePageViewModel.OnNotificationChange += OnNotificationChange;

			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), false);

            #region Accessibility

            // For each tile, the title, image and background are hidden from the accessibility
            // tree so the tile is read once, using a label taken from a text array indexed by
            // BaseConfiguration.LangNum.
            AccessibilityEffect.SetInAccessibleTree(AppointmentsTitle, false);
            AccessibilityEffect.SetInAccessibleTree(AppointmentsImage, false);
            AccessibilityEffect.SetInAccessibleTree(AppointmentsBG, false);
            AccessibilityEffect.SetAccessibilityLabel(Appointments, BaseConfiguration.TextAppointments[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(BenefitsTitle, false);
            AccessibilityEffect.SetInAccessibleTree(BenefitsImage, false);
            AccessibilityEffect.SetInAccessibleTree(BenefitsBG, false);
            AccessibilityEffect.SetAccessibilityLabel(Benefits, BaseConfiguration.TextBenefits[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(FamilyInfoBG, false);
            AccessibilityEffect.SetInAccessibleTree(FamilyInfoImage, false);
            AccessibilityEffect.SetInAccessibleTree(FamilyInfoTitle, false);
            AccessibilityEffect.SetAccessibilityLabel(FamilyInfo, BaseConfiguration.TextLogout[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(ClinicsBG, false);
            AccessibilityEffect.SetInAccessibleTree(ClinicsImage, false);
            AccessibilityEffect.SetInAccessibleTree(ClinicsTitle, false);
            AccessibilityEffect.SetAccessibilityLabel(Clinics, BaseConfiguration.TextClinics[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(StoresBG, false);
            AccessibilityEffect.SetInAccessibleTree(StoresTitle, false);
            AccessibilityEffect.SetInAccessibleTree(StoresImage, false);
            AccessibilityEffect.SetAccessibilityLabel(Stores, BaseConfiguration.TextStores[BaseConfiguration.LangNum]);

            AccessibilityEffect.SetInAccessibleTree(UPCScanBG, false);
            AccessibilityEffect.SetInAccessibleTree(UPCScanTitle, false);
            AccessibilityEffect.SetInAccessibleTree(UPCScanImage, false);
            AccessibilityEffect.SetAccessibilityLabel(UPCScan, BaseConfiguration.TextUPCScan[BaseConfiguration.LangNum]);

            // The logo label comes from the platform configuration service and is indexed by the
            // same language number.
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            AccessibilityEffect.SetAccessibilityLabel(LogoImage, configuration.GetStateRALRIVELLogo()[BaseConfiguration.LangNum]);

            // The greeting stays readable, while the arrow image is hidden and its button carries
            // the label.
            AccessibilityEffect.SetInAccessibleTree(GreetingLabel, true);
            AccessibilityEffect.SetInAccessibleTree(Arrow, false);
            AccessibilityEffect.SetAccessibilityLabel(ArrowButton, BaseConfiguration.TextEducationalMessagesView[BaseConfiguration.LangNum]);
            #endregion
        }

        private void OnNotificationChange(string NotificationCount)
        {
            // Clearing first keeps a single notifications item no matter how often the count
            // changes.
            ToolbarItems.Clear();

            string noti_icon;
            // Counts from "0" to "9" pick a numbered icon, so "4" gives
            // "menu_pushnotification_4.png"; any other string, such as "10", an empty string or
            // null, falls to the X icon.
            switch (NotificationCount)
            {
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    noti_icon = "menu_pushnotification_" + NotificationCount + ".png";
                    break;
                default:
                    noti_icon = "menu_pushnotification_X.png";
                    break;
            }

            item = new ToolbarItem 
                { 
                Name = "Notifications", 
                Icon = (FileImageSource)noti_icon,
				Order = ToolbarItemOrder.Primary				
            };
            // Tapping the item runs the same SelectedItemCommand as OnNotificationsCommand.
            item.Command = new Command(() =>
            {
                SelectedItemCommand.Command.Execute(null);
            });

            ToolbarItems.Add(item);

            #region accessibility
            AccessibilityEffect.SetAccessibilityLabel(item, BaseConfiguration.TextNotifications[BaseConfiguration.LangNum]);
            #endregion accessibility
        }

        protected override void OnAppearing()
		{
			base.OnAppearing ();
        }

        /// <summary>
        /// Null when the binding context is not a BaseHomePageViewModel.
        /// </summary>
        public BaseHomePageViewModel ViewModel => BindingContext as BaseHomePageViewModel;

        protected override void OnSizeAllocated(double width, double height)
        {
            // OnSizeAllocated fires on every layout pass, so the flag is cleared before the
            // refresh runs to make it happen only once; with no current user, nothing is
            // refreshed.
            if (CurrentUserSingleton.Instance.CurrentUser != null && CurrentUserSingleton.Instance.CurrentUser.isRefresh)
            {
                CurrentUserSingleton.Instance.CurrentUser.isRefresh = false;
                RefreshSelectedItemCommand.Command.Execute(null);
            }
            
            base.OnSizeAllocated(width, height);
        }

        public void OnNotificationsCommand()
        {
            SelectedItemCommand.Command.Execute( null );
        }

        protected override bool OnBackButtonPressed()
        {
            //On Android devices, should probably not allow clients to exit out of app at this screen so as to avoid accidentally closing app.
            DefaultMenuNavigation();
            // Returning true marks the press as handled, so Xamarin.Forms does not pop the page or
            // leave the app.
            return true;
        }
    }
}
