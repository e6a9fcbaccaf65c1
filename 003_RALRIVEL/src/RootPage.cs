/*
 * Acts as the app's master-detail shell. The constructor registers this page with both app
 * contexts, configures the navigation bar for the platform, and wires the menu open/close event
 * and the MessagingCenter handlers for push alerts and push actions. ConfigureDetailPageAsync must
 * be called after construction to create the menu page and show the home page. Menu selections and
 * "PushAction" messages both end in NavigateToMenuPageAsync, which maps a MenuType to a view
 * model, wraps the resolved page in a themed NavigationPage as Detail, and then rebuilds and hides
 * the menu. Logout takes its own path, guarded by a confirmation dialog and the context's
 * IsAlertShown flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using DraviRia.Extensions;
using DraviRia.Views;
using Enums;
using Config;
using Core;
using Autofac;
using Rg.Plugins.Popup.Services;
using Extensions;
using Rg.Plugins.Popup.Pages;

namespace RALRIVEL
{
    public class RootPage : MasterDetailPage, global::Interfaces.IRootPage
    {

        /// <summary>
        /// Resolved when the field initializes, which happens before the constructor body runs.
        /// </summary>
        private global::Interfaces.IConfiguration config = DependencyService.Get<global::Interfaces.IConfiguration>();

		protected Factories.IViewFactory _viewFactory;
		protected global::Interfaces.IDialogProvider _dialogProvider;
		protected global::Interfaces.IAppContext _AppContext;

        public RootPage(Factories.IViewFactory viewFactory, global::Interfaces.IDialogProvider dialogueprovider, global::Interfaces.IAppContext appContext)
        {
			_viewFactory = viewFactory;
            _dialogProvider = dialogueprovider;
			_AppContext = appContext;
            // Associate this appContext with the root port.
            // The app context can not be instantiated without passing in
            // the root port so we do some wiring here.
			global::Interfaces.IAppContext DependencyAppContext = DependencyService.Get<global::Interfaces.IAppContext>();
			// The injected context and the one from DependencyService are both pointed at this
			// page, because code elsewhere may reach either one.
			_AppContext.RootPage = this;
            DependencyAppContext.RootPage = this;

            // On iOS the navigation bar is hidden; on other platforms it is shown without a back
            // button.
            if (Device.RuntimePlatform == "iOS")
            {
                NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                NavigationPage.SetHasNavigationBar(this, true);
                NavigationPage.SetHasBackButton(this, false);
            }

			///Fix for xamarin issue when master page is not being destroyed after selecting page.
			this.IsPresented = false;
			// When the menu closes, it is hidden after a delay. When it opens, it is made visible
			// again, because DelayMenuHide may have set IsVisible to false.
			this.IsPresentedChanged += (sender, e) =>
			{
				//Dismiss Key Board on Running app if keyboard is Open
				DependencyService.Get<global::Interfaces.IHelper>().DismissKeyboard();
				// The cast throws InvalidCastException if Master is not a BaseMenuPage.
				var menuPage = ((BaseMenuPage)this.Master);
				if (!this.IsPresented)
				{
					DelayMenuHide();
				}
				else
				{
					menuPage.IsVisible = this.IsPresented;
				}
			};

			// Push alerts are wired only when the configuration enables them. The Unsubscribe uses
			// the same <string, PushNotificationModel> signature as the Subscribe, so an earlier
			// handler is removed before this one is added.
			if (config.EnablePushNotification)
			{
				MessagingCenter.Unsubscribe<string, PushNotificationModel>("PushNotification", "PushNotification");
				MessagingCenter.Subscribe<string, PushNotificationModel>("PushNotification", "PushNotification", (sender, arg) =>
				{
					var message = arg;
                    // The lower-case title, message, icon and action fields of the pushed model
                    // fill the alert.
                    var alert = new CustomDisplayAlertWithIcon(message.title, message.message, message.icon, true, message.action);
                    // The popup push is not awaited, so the handler returns before the alert
                    // appears.
                    PopupNavigation.Instance.PushAsync(alert);
                });
			}


            // The same matching signature applies here: the Unsubscribe and the Subscribe are both
            // <string, MenuType>, so building a second RootPage replaces the PushAction handler
            // rather than adding another.
            MessagingCenter.Unsubscribe<string, MenuType>("PushAction", "PushAction");
            // Any sender can post a MenuType under "PushAction" to switch the detail page.
            MessagingCenter.Subscribe<string, MenuType>("PushAction", "PushAction", (sender, arg) =>
            {
                var message = arg;
                PushAction(message);
            });
        }

        /// <summary>
        /// Because this is async void, an exception thrown during navigation cannot be caught by
        /// the caller.
        /// </summary>
        public async void PushAction(MenuType menuType)
        {
                await NavigateToMenuPageAsync(menuType);
        }

		public async void ConfigureDetailPageAsync()
		{
			// Every call replaces the menu page with a newly resolved one.
			Master = _viewFactory.Resolve<ViewModels.MenuPageViewModel>();

			DependencyService.Get<global::Interfaces.IThemeManager>();
			BaseMenuPage musePage = (BaseMenuPage)Master;

			// Removing the handler before adding it keeps a single NavigateToMenu subscription if
			// the resolved menu page is an instance that was already wired.
			musePage.Menu.ItemSelected -= NavigateToMenu;
			musePage.Menu.ItemSelected += NavigateToMenu;
			await NavigateToMenuPageAsync(MenuType.HOME);
		}

		private async void NavigateToMenu(object sender,SelectedItemChangedEventArgs e)
		{
            // SelectedItem is set back to null after navigation and on logout. If that raises
            // ItemSelected, this return skips it so no navigation follows.
            if (e.SelectedItem == null)
                return;
            MenuModel item = (MenuModel)e.SelectedItem;

            // Handle clinic & store requiring permissions for Android only
            if (Device.RuntimePlatform == "Android")
            {
                if (item.Type == MenuType.CLINICS || item.Type == MenuType.STORES)
                {
                    // On Android, clinics and stores go through a location-permission check before
                    // navigating.
                    ClinicsStores(item.Type == MenuType.CLINICS ? true : false);
                    return;
                }
            }

            await NavigateToMenuPageAsync(item.Type);
		}

		public void OnToggleMenu()
		{
			// Changing IsPresented raises IsPresentedChanged, which runs the show/hide handler set
			// up in the constructor.
			IsPresented = !IsPresented;
		}

		private async void ClinicsStores(bool isClinic)
		{
			// Prompt Location Permission on Android
			if (Device.RuntimePlatform == "Android")
			{
                var helper = DependencyService.Get<DalsaNor.Interfaces.IAppHelper>();
                // If permission is refused, the menu closes, a new menu page clears the selection,
                // and the method returns without navigating.
                if (await helper.CheckPermission(PermissionType.LOCATION) == false)
				{
                    this.IsPresented = false;
					Master = _viewFactory.Resolve<ViewModels.MenuPageViewModel>();
					var masterPage = (BaseMenuPage)Master;
					masterPage.Menu.SelectedItem = null;
					DelayMenuHide();
					return;
				}
			}
			if (isClinic)
				await NavigateToMenuPageAsync(MenuType.CLINICS);
			else
				await NavigateToMenuPageAsync(MenuType.STORES);
		}

		public async Task NavigateToMenuPageAsync(MenuType menuType)
        {
            // Forces a full garbage collection before a new detail page is built.
            GC.Collect();
            global::Interfaces.IThemeManager themeManager = DependencyService.Get<global::Interfaces.IThemeManager>();
            Color m_navBGColor = themeManager.NavigationBarBackgroundColor;
            Color m_gradientTopColor = themeManager.GradientTopColor;
            Color m_navTextColor = themeManager.NavigationBarTextColor;
            if (menuType == null)
                return;

            // This flag is cleared on every navigation; the MYBENEFITS branch also resets the
            // related fields.
            if (CurrentUserSingleton.Instance.CurrentUser != null)
                CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;
            if (menuType == MenuType.LOGOUT)
            {
				IsPresented = false;
                var page = (BaseMenuPage)Master;
                page.Menu.SelectedItem = null;
                // When no one is logged in, logout only marks the alert as shown and falls through
                // to the home-page reset below.
                if (!_AppContext.IsLoggedIn)
                {
					_AppContext.IsAlertShown = true;
                }
                else
                {
                    // The flag stops a second confirmation dialog from opening while one is
                    // already showing. If it is already set for a logged-in user, the method
                    // returns without doing anything.
                    if (!_AppContext.IsAlertShown)
                    {
                        _AppContext.IsAlertShown = true;
                        bool result = await _dialogProvider.DisplayAlert(BaseConfiguration.TextConfirm[BaseConfiguration.LangNum], BaseConfiguration.TextWouldYouLikeToLogout[BaseConfiguration.LangNum], BaseConfiguration.TextYes[BaseConfiguration.LangNum], BaseConfiguration.TextNo[BaseConfiguration.LangNum]);
                        // Yes clears the user and logs out but leaves the current Detail in place.
                        // No clears the flag so the next logout can ask again. Both answers
                        // return.
                        if (result)
                        {
                            var mobileApp = MobileApp.Instance();
                            CurrentUserSingleton.Instance.CurrentUser = null;

							_AppContext.IsLoggedIn = false;
                            _AppContext.IsAlertShown = true;

                            return;
                        }
                        else
                        {
                            _AppContext.IsAlertShown = false;
                        }
                    }
					return;

                }
                // Reached only when not logged in: shows the home page and then clears the current
                // user.
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.HomePageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
                // Every login-type branch, including the final else, clears the current user and
                // sets IsLoggedIn to false on the MobileApp instance.
                if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == UserLoginType.FACEBOOK)
                {
                    var mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
					mobileApp.IsLoggedIn = false;
                }
                else if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == UserLoginType.GOOGLE)
                {
					var mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
					mobileApp.IsLoggedIn = false;
				}
                else if (CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == UserLoginType.TWITTER)
                {
					var mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
					mobileApp.IsLoggedIn = false;
				}
				else
                {
					var mobileApp = MobileApp.Instance();
                    CurrentUserSingleton.Instance.CurrentUser = null;
					mobileApp.IsLoggedIn = false;
				}
                return;
            }
            else if (menuType == MenuType.MYAPPOINTMENTS)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.MyAppointmentsPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.MYBENEFITS)
            {
                // We only allow any reset of the "isSetCurrentBenefitDate" when we are entering the screen where 
                // it is used.  If it is reset at some other screen that could cause problems
                if(CurrentUserSingleton.Instance.CurrentUser != null)
                {
                    // The retrieval time is set one day in the past, so it has already passed when
                    // compared with the current time.
                    CurrentUserSingleton.Instance.CurrentUser.isSetCurrentBenefitDate = false;
                    CurrentUserSingleton.Instance.CurrentUser.isFutureDateSelect = false;
                    CurrentUserSingleton.Instance.CurrentUser.NextRetrieveDateTime = DateTime.Now.AddDays(-1);
                }
                
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.MyBenefitsPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.CLINICS)
			{
				// Reset map state.
				var clinicsPage = new NavigationPage(_viewFactory.Resolve<ViewModels.ClinicsPageViewModel>())
				{
					BarBackgroundColor = m_navBGColor,
					BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
				};

				Detail = clinicsPage;
            }
            else if (menuType == MenuType.NOTIFICATIONS)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.BroadcastMessagesPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.CHANGEPASSWORD)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.ChangePasswordPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.STORES)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.StoresPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.REPORTISSUES)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.ReportIssuesPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.UPC)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.UPCScanPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.UPCCamera)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.CustomUPCOverlayPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else if (menuType == MenuType.WICRESOURCES)
            {
                // Reads the configuration again to choose between the grouped resources page and
                // the plain resources page.
                if (DependencyService.Get<global::Interfaces.IConfiguration>().EnableGroupResources)
                {
                    Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.RALRIVELGroupResourcesPageViewModel>())
                    {
                        BarBackgroundColor = m_navBGColor,
                        BarTextColor = m_navTextColor,
                        BackgroundColor = m_gradientTopColor
                    };
                }
                else
                {
                    Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.RALRIVELResourcesPageViewModel>())
                    {
                        BarBackgroundColor = m_navBGColor,
                        BarTextColor = m_navTextColor,
                        BackgroundColor = m_gradientTopColor
                    };
                }
            }
            else if (menuType == MenuType.NutritionEducation)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.LessonsPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };

            }
            else if (menuType == MenuType.UploadDocuments)
            {
                // This is the only detail page given a transparent background instead of the
                // gradient's top color.
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.UploadDocumentsPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = Color.Transparent
                };

            }
            else if (menuType == MenuType.IBCLC)
            {
                Detail = new NavigationPage(_viewFactory.Resolve<ViewModels.IBCLCTermsAndConditionsPageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
            }
            else
            {
                // Every MenuType without its own branch, HOME among them, ends up on the home
                // page.
                Page page = new NavigationPage(_viewFactory.Resolve<ViewModels.HomePageViewModel>())
                {
                    BarBackgroundColor = m_navBGColor,
                    BarTextColor = m_navTextColor,
                    BackgroundColor = m_gradientTopColor
                };
                Detail = page;
            }

            // Hide menu
            IsPresented = false;

			///Fix for xamarin issue when master page is not being destroyed after selecting page.
			Master = _viewFactory.Resolve<ViewModels.MenuPageViewModel>();
			BaseMenuPage MenuPage = (BaseMenuPage)Master;
			// Clearing the selection lets the same menu item be chosen again later.
			MenuPage.Menu.SelectedItem = null;

            // The menu page is hidden one second after navigation, once the close has taken
            // effect.
            DelayMenuHide();
        }

		/// <summary>
		/// Fix for xamarin Bug, Solution Change in UI After few seconds delay
		/// </summary>
		protected async void DelayMenuHide()
		{
			// After the one-second wait, the menu is hidden only if it is still closed, so
			// reopening it during the delay keeps it visible.
			await Task.Delay(1000);
			if (!this.IsPresented)
				Master.IsVisible = false;
		}
    }
}
