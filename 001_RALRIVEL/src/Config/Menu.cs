/*
 * Rebuilds the app's side menu as an ordered list of MenuModel entries, each pairing a localized
 * title, an icon and a MenuType. Titles are looked up in per-language text arrays by
 * BaseConfiguration.LangNum, so regenerating after LangNum changes yields titles in the new
 * language. Six entries are fixed, a change-password entry depends on the signed-in user's login
 * type, and logout is kept last.
 */
using System;
using Autofac;
using Enums;
using Extensions;
using Interfaces;
using Config;
using Config.Constants;
using DraviRia.Extensions;

namespace RALRIVEL.Config
{
        public class Menu : BaseMenu, IMenu
        {
            public Menu()
            {
            }

            public void GenerateMenu()
            {
                // Clearing first lets GenerateMenu be called repeatedly without appending
                // duplicate entries.
                this.Clear();

                this.Add(new MenuModel() { Title = BaseConfiguration.TextHome[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuHomeImageURL, Type = MenuType.HOME });
                this.Add(new MenuModel() { Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuAppointmentsImageURL, Type = MenuType.MYAPPOINTMENTS });
                this.Add(new MenuModel() { Title = Configuration.TextFoodBalance[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuBenefitsImageURL, Type = MenuType.MYBENEFITS });
                this.Add(new MenuModel() { Title = BaseConfiguration.TextNotifications[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuPushNotificationImageURL, Type = MenuType.NOTIFICATIONS });
                this.Add(new MenuModel() { Title = Configuration.TextRALRIVELLocations[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuClinicsImageURL, Type = MenuType.CLINICS });
                this.Add(new MenuModel() { Title = Configuration.TextRALRIVELGrocers[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuStoresImageURL, Type = MenuType.STORES });



                // The null check comes before reading UserLoginType, so with no signed-in user the
                // entry is skipped rather than throwing.
                if (CurrentUserSingleton.Instance.CurrentUser != null && CurrentUserSingleton.Instance.CurrentUser.UserLoginType == UserLoginType.WCCMOBILE)
                {
                    this.Add(new MenuModel() { Title = BaseConfiguration.TextChangePassword[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuChangePasswordImageURL, Type = MenuType.CHANGEPASSWORD });
                }

                this.Add(new MenuModel() { Title = BaseConfiguration.TextLogout[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuLogoutImageURL, Type = MenuType.LOGOUT });
                // Each insert at Count - 1 lands just before logout. Example: with no
                // change-password entry, the count is 7 after logout, so resource links goes to
                // index 6; the next insert, with count 8, places wichealth.org at index 7. The
                // order ends resource links, wichealth.org, logout.
                this.Insert(this.Count - 1, new MenuModel() { Title = BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum], Icon = BaseConfiguration.SideMenuLinksImageURL, Type = MenuType.WICRESOURCES });
                this.Insert(this.Count - 1, new MenuModel() { Title = "wichealth.org", Icon = Configuration.SideMenuRALRIVELHealthImageURL, Type = MenuType.WICHEALTH });
            }
        }
}
