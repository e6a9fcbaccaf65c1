/*
 * Hosts the app's flyout shell with a menu as Master and the current screen as Detail. The
 * constructor registers the instance with the app context, sets navigation bar visibility per
 * platform, keeps the flyout closed for restricted accounts, and subscribes to MessagingCenter
 * messages for push alerts and push-driven navigation. ConfigureDetailPageAsync must run after
 * construction: it installs the menu page as Master and hooks its item selection to
 * NavigateToMenu. NavigateToMenu routes each selection to NavigateToMenuPageAsync, checking
 * location permission first on Android for clinics and stores. NavigateToMenuPageAsync turns a
 * menu type into a fresh themed detail page or runs the logout flow, then rebuilds and hides the
 * menu.
 */
using System;
using Config;
using Core;
using Plugin.FirebasePushNotification;
using DraviRia.Interfaces;
using DraviRia.Views;
using DraviRia.Extensions;
using Xamarin.Forms;
using RALRIVEL.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using RALRIVEL.Factories;
using Enums = DraviRia.Enums;
using RALRIVEL.WCCServiceFactory;
using Rg.Plugins.Popup.Services;
using DalsaNor.Interfaces;
using DalsaNor;
using System.Threading.Tasks;
using RALRIVEL.Interfaces;

namespace RALRIVEL
{
    /// <summary>
    /// The Main page Class
    /// </summary>
    public class RootPage : MasterDetailPage, IRootPage
    {
        /// <summary>
        /// Builds a page from a view model type; every detail page and each replacement menu page
        /// comes from here.
        /// </summary>
        protected IViewFactory _viewFactory;
        /// <summary>
        /// Shows the logout confirmation dialog in NavigateToMenuPageAsync.
        /// </summary>
        protected IDialogProvider _dialogProvider;
        /// <summary>
        /// Shared app state: holds the login flag and IsAlertShown, which stops a second logout
        /// prompt from opening while one is pending. It also receives this page as its RootPage.
        /// </summary>
        protected IAppContext _AppContext;
        /// <summary>
        /// Resolved when the instance is created. Its EnablePushNotification flag decides in the
        /// constructor whether push alerts are subscribed at all.
        /// </summary>
        Interfaces.IConfiguration config = DependencyService.Get<Interfaces.IConfiguration>();
        public RootPage(IViewFactory viewFactory, IDialogProvider dialogueprovider, IAppContext appContext)
        {
            _viewFactory = viewFactory;
            _dialogProvider = dialogueprovider;
            _AppContext = appContext;

            // The page registers itself both on the injected context and on the one from
            // DependencyService. Code holding either one can then reach this root page, even if
            // the two are separate instances.
            IAppContext AppContext1= DependencyService.Get<IAppContext>();
            _AppContext.RootPage = this;
            AppContext1.RootPage = this;

            // On iOS the hosting navigation bar is hidden. On other platforms it is shown but
            // without a back button, so the user cannot pop out of the root shell.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                NavigationPage.SetHasNavigationBar(this, true);
                NavigationPage.SetHasBackButton(this, false);
            }

            // The flyout starts closed. The handler below runs on every open or close, whether
            // from code or from a swipe at the screen edge.
            IsPresented = false;
            IsPresentedChanged += (object sender, EventArgs e) =>
            {
                // Restricted accounts never keep the flyout open: any opening is reverted at once.
                // The revert raises this event again with IsPresented false, which takes this same
                // branch and changes nothing further.
                if (CurrentUserSingleton.isAccountRestricted)
                {
                    IsPresented = false;
                }
                else
                {
                    // Master is expected to be a BaseMenuPage, as set by ConfigureDetailPageAsync
                    // and NavigateToMenuPageAsync.
                    var menuPage = (BaseMenuPage)Master;
                    if (IsPresented)
                    {
                        menuPage.IsVisible = IsPresented; // page is shown by swiping from edge                   
                    }
                    else
                    {
                        // Hiding is deferred to DelayMenuHide, which skips the hide if the flyout
                        // has been reopened within that second.
                        DelayMenuHide();
                    }
                }
            };
          
            if (config.EnablePushNotification)
            {
                // The subscriber object is the string literal itself. Unsubscribing first removes
                // any earlier registration under that key, so each push shows one popup rather
                // than one per created RootPage.
                MessagingCenter.Unsubscribe<string, Extensions.PushNotificationModel>("PushNotification", "PushNotification");

                MessagingCenter.Subscribe<string, Extensions.PushNotificationModel>("PushNotification", "PushNotification", (sender, arg) =>
                {
                    var notification = arg;
                    // Each push message becomes a popup built from its title, message, icon and
                    // action. The popup is pushed without awaiting, so the callback returns at
                    // once.
                    var page = new CustomDisplayAlertWithIcon(notification.title, notification.message, notification.icon, true, notification.action);
                    PopupNavigation.Instance.PushAsync(page);
                });
            }
            // Uses the same unsubscribe-then-subscribe pattern for push actions. A MenuType
            // message switches the detail area to that menu's page.
            MessagingCenter.Unsubscribe<string, Enums.MenuType>("PushAction", "PushAction");
            MessagingCenter.Subscribe<string, Enums.MenuType>("PushAction", "PushAction", (sender, arg) =>
            {
                var menuType = arg;
                PushAction(menuType);
            });
        }


        /// <summary>
        /// This is async void so the MessagingCenter callback can call it. The caller cannot await
        /// the navigation or catch its exceptions.
        /// </summary>
        public async void PushAction(Enums.MenuType menuType)
        {
            await NavigateToMenuPageAsync(menuType);
        }

        /// <summary>
        /// Installs a freshly resolved menu page as Master and shows the first detail page.
        /// Restricted accounts land on ManageEBTAccount and everyone else on HOME. Removing the
        /// handler before adding it keeps a repeated call from attaching NavigateToMenu twice to
        /// the same menu.
        /// </summary>
        public async void ConfigureDetailPageAsync()
        {
           
            Master = _viewFactory.Resolve<MenuPageViewModel>();
            IThemeManager themeManager = DependencyService.Get<IThemeManager>();
            var menuPage = (BaseMenuPage)Master;

            // Remove any previous menu item selected event
            menuPage.Menu.ItemSelected -= NavigateToMenu;

            // Add a menu item selected event
            menuPage.Menu.ItemSelected += NavigateToMenu;

            // Set the HomePage as the default Details page
            if(CurrentUserSingleton.isAccountRestricted)
            {
                await NavigateToMenuPageAsync(Enums.MenuType.ManageEBTAccount);// Setting it as Manage account page for restricted accounts
            }
            else
                await NavigateToMenuPageAsync(Enums.MenuType.HOME);
        }



        /// <summary>
        /// Handles a tap on a menu row. Clearing SelectedItem to null, as the navigation code does
        /// after each switch, also raises ItemSelected, so a null item is ignored.
        /// </summary>
        async void NavigateToMenu(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem == null)
                return;

            var selectedMenu = (Extensions.MenuModel)e.SelectedItem;
            // On Android, clinics and stores go through ClinicsStores for a location-permission
            // check. On other platforms they navigate directly.
            if (Device.RuntimePlatform == "Android")
            {
                if (selectedMenu.Type == Enums.MenuType.CLINICS || selectedMenu.Type == Enums.MenuType.STORES)
                {
                    ClinicsStores(selectedMenu.Type == Enums.MenuType.CLINICS);
                    return;
                }
            }

            await NavigateToMenuPageAsync(selectedMenu.Type);
        }
        /// <summary>
        /// If location permission is refused, the flyout closes and a new menu page with no
        /// selection replaces Master, so the tapped row does not stay highlighted. No navigation
        /// happens in that case.
        /// </summary>
        async void ClinicsStores(bool isClinic)
        {
            if (Device.RuntimePlatform == "Android")
            {
                if (!await DependencyService.Get<IAppHelper>().CheckPermission(Enums.PermissionType.LOCATION))
                {
                    IsPresented = false;
                    Master = _viewFactory.Resolve<MenuPageViewModel>();
                    var menuPage = (BaseMenuPage)Master;
                    menuPage.Menu.SelectedItem = null;
                    DelayMenuHide();
                    return;

                }
            }
            if (isClinic)
            {
                await NavigateToMenuPageAsync(Enums.MenuType.CLINICS);
            }
            else
            {
                await NavigateToMenuPageAsync(Enums.MenuType.STORES);
            }
        }

        /// <summary>
        /// Flips the flyout open or closed. The IsPresentedChanged handler still applies, so for
        /// restricted accounts the flyout closes again at once.
        /// </summary>
        public void OnToggleMenu()
        {
            IsPresented = !IsPresented;
        }

        /// <summary>
        /// Every path except LOGOUT replaces Detail with a new page, and unmatched types fall
        /// through to the home page. For example, STORES resolves StoresPageViewModel and wraps it
        /// in a NavigationPage with the theme's bar colors. The flyout then closes, Master is
        /// replaced by a new menu page, and that menu is hidden after a second.
        /// </summary>
        public async Task NavigateToMenuPageAsync(Enums.MenuType menuType)
        {
            // Forces a garbage collection before the current detail page is replaced by a newly
            // built one.
            GC.Collect();
            IThemeManager themeManager = DependencyService.Get<IThemeManager>();
            Color toolbarColor = themeManager.NavigationBarBackgroundColor;
            // iOS uses the navigation bar color as the page background; other platforms use the
            // theme's gradient top color.
            Color gradientTopColor = Device.RuntimePlatform == Device.iOS ? themeManager.NavigationBarBackgroundColor : themeManager.GradientTopColor;
            Color textColor = themeManager.NavigationBarTextColor;
            if (menuType == null)
                return;
            // When a user is signed in, each navigation clears the flag marking a current benefit
            // date as set.
            if (CurrentUserSingleton.Instance.CurrentUser != null)
                CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;

            if (menuType == Enums.MenuType.LOGOUT)
            {
                IsPresented = false;
                var menuPage = (BaseMenuPage)Master;
                menuPage.Menu.SelectedItem = null;
                // When not logged in, the flag is set and execution falls through: Detail resets
                // to the home page and the current user is cleared below.
                if (!_AppContext.IsLoggedIn)
                {                    
                    _AppContext.IsAlertShown = true;
                }
                else
                {
                    // When logged in, only one confirmation may be open at a time. Yes clears the
                    // user, marks the context logged out and persists isLoggedIn as "0" in
                    // application properties. No resets the flag so logout can be asked again.
                    // Either way the method returns here without touching Detail or the menu.
                    if (!_AppContext.IsAlertShown)
                    {
                        _AppContext.IsAlertShown = true;
                        if (await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextConfirm[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextWouldYouLikeToLogout[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextYes[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextNo[Config.BaseConfiguration.LangNum]))
                        {
                            MobileApp mobileApp = MobileApp.Instance();
                            CurrentUserSingleton.Instance.CurrentUser = null;
                            _AppContext.IsLoggedIn = false;
                            _AppContext.IsAlertShown = true;
                            Application.Current.Properties["isLoggedIn"] = "0";
                            await Application.Current.SavePropertiesAsync();
                        }
                        else
                        {
                            _AppContext.IsAlertShown = false;
                        }
                    }
                    return;
                }
                // The home page becomes the detail page for the signed-out state.
                NavigationPage menuNavigationPage = new NavigationPage(_viewFactory.Resolve<HomePageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                menuNavigationPage.BackgroundColor = gradientTopColor;
                Detail = menuNavigationPage;

              
                // FACEBOOK, GOOGLE and TWITTER sessions also clear MobileApp's IsLoggedIn; any
                // other login type only drops the current user. The null-conditional checks mean
                // that with no current user, the final branch runs.
                if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.FACEBOOK)
                {
                    MobileApp mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
                    mobileApp.IsLoggedIn = false;
                }
                else if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.GOOGLE)
                {
                    MobileApp mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
                    mobileApp.IsLoggedIn = false;
                }
                else if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.TWITTER)
                {
                    MobileApp mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
                    mobileApp.IsLoggedIn = false;
                }
                else
                {
                    MobileApp mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
                }
                return;
            }
            else if (menuType == Enums.MenuType.MYAPPOINTMENTS)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<MyAppointmentsPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.MYBENEFITS)
            {
                // Resets the benefits date selection and moves the next retrieve time one day into
                // the past. A call made at 10:00 stores 10:00 of the previous day.
                CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;
                CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = false;
                CurrentUserSingleton.Instance.CurrentUser.NextRetrieveDateTime = DateTime.Now.AddDays(-1);

                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<MyBenefitsPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.CLINICS)
            {
                var page = _viewFactory.Resolve<ClinicsPageViewModel>();
                NavigationPage navPage = new NavigationPage(page) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.NOTIFICATIONS)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<BroadcastMessagesPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.SIGNATURES)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<SignaturePageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
                // On iOS the flyout swipe gesture is turned off for the signature page. Nothing in
                // this method turns it back on for other pages.
                if (Device.RuntimePlatform == "iOS")
                {
                    IsGestureEnabled = false;
                }
            }
            else if (menuType == Enums.MenuType.Documents)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<DocumentsPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.CHANGEPASSWORD)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<ChangePasswordPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.UploadDocuments)
            {
                // The upload flow always opens at its first step, with step 1 shown and step 2
                // hidden.
                BaseConfiguration.IsStep1Show = true;
                BaseConfiguration.IsStep2Show = false;
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<UploadDocumentsPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.STORES)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<StoresPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.UPC)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<UPCScanPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;

            }
            else if (menuType == Enums.MenuType.UPCCamera)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<CustomUPCOverlayPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;

            }
            else if (menuType == Enums.MenuType.WICRESOURCES)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<RALRIVELResourcesPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.FEEDBACK)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<FeedbackPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.ManageEBTAccount)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<ManageEBTAccountPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.ADDACCOUNT)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<AddEBTAccountPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.VALIDATEOTP)
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<OTPVerifyPageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else if (menuType == Enums.MenuType.WILLOW)
            {
                var page = _viewFactory.Resolve<WillowPageViewModel>();
                NavigationPage navPage = new NavigationPage(page) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            else
            {
                NavigationPage navPage = new NavigationPage(_viewFactory.Resolve<HomePageViewModel>()) { BarBackgroundColor = toolbarColor, BarTextColor = textColor };
                navPage.BackgroundColor = gradientTopColor;
                Detail = navPage;
            }
            // Runs after any non-logout navigation. It closes the flyout, replaces Master with a
            // new menu page and clears its selection, then hides the menu after the delay.
            IsPresented = false;
            Master = _viewFactory.Resolve<MenuPageViewModel>();
            ((BaseMenuPage)Master).Menu.SelectedItem = null;
            DelayMenuHide();
        }

        /// <summary>
        /// Waits one second, then hides the menu page unless the flyout has been opened again in
        /// the meantime. As async void, its callers continue at once without waiting for the hide.
        /// </summary>
        protected async void DelayMenuHide()
        {
            await Task.Delay(1000);
            if(!IsPresented)
            {
                ((BaseMenuPage)Master).IsVisible = false;
            }
        }
    }
}
