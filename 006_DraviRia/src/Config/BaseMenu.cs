/*
 * Builds the side menu as an ordered list of entries, each with a title taken from a
 * language-indexed text array in BaseConfiguration, an icon URL and a MenuType. GenerateMenu
 * rebuilds the whole list from scratch. It reads the shared current-user singleton to decide which
 * optional entries appear. Titles are looked up at build time, so calling GenerateMenu again after
 * BaseConfiguration.LangNum changes is what refreshes them.
 */
using Extensions;
using Interfaces;
using System.Collections.Generic;
namespace Config
{
    /// <summary>
    /// The menu is the inherited List itself, so callers enumerate or index the BaseMenu directly
    /// and list order is display order.
    /// </summary>
    public class BaseMenu : List<IMenuModel>, IMenu
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Config.BaseMenu"/> class.
        /// </summary>
		public BaseMenu() : base() { }


		/// <summary>
		/// Produces eight, seven or six entries depending on login type. WCCMOBILE gets all eight,
		/// ENROLLEE gets seven (no benefits entry), and any other type or a null current user gets
		/// six, because the null-conditional comparisons are then false.
		/// </summary>
		public void GenerateMenu()
        {
            // Clearing first stops repeated calls from appending a second copy of every entry.
            Clear();
            Add(new MenuModel
            {
                Title = BaseConfiguration.TextHome[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuHomeImageURL,
                Type = Enums.MenuType.HOME,
            });
            Add(new MenuModel
            {
                Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuAppointmentsImageURL,
                Type = Enums.MenuType.MYAPPOINTMENTS,
            });

            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.WCCMOBILE)
            {
                Add(new MenuModel
                {
                    Title = BaseConfiguration.TextBenefits[BaseConfiguration.LangNum],
                    Icon = BaseConfiguration.SideMenuBenefitsImageURL,
                    Type = Enums.MenuType.MYBENEFITS
                });
            }


            Add(new MenuModel
            {
                Title = BaseConfiguration.TextNotifications[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuPushNotificationImageURL,
                Type = Enums.MenuType.NOTIFICATIONS
            });
            Add(new MenuModel
            {
                Title = BaseConfiguration.TextClinics[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuClinicsImageURL,
                Type = Enums.MenuType.CLINICS
            });
            Add(new MenuModel
            {
                Title = BaseConfiguration.TextStores[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuStoresImageURL,
                Type = Enums.MenuType.STORES
            });

            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.WCCMOBILE
               || DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser?.UserLoginType == Enums.UserLoginType.ENROLLEE)
            {
                Add(new MenuModel
                {
                    Title = BaseConfiguration.TextChangePassword[BaseConfiguration.LangNum],
                    Icon = BaseConfiguration.SideMenuChangePasswordImageURL,
                    Type = Enums.MenuType.CHANGEPASSWORD
                });
            }

            // Logout is added last and unconditionally, so it stays at the bottom whatever
            // optional entries were inserted above it.
            Add(new MenuModel
            {
                Title = BaseConfiguration.TextLogout[BaseConfiguration.LangNum],
                Icon = BaseConfiguration.SideMenuLogoutImageURL,
                Type = Enums.MenuType.LOGOUT
            });
        }
    }
}
