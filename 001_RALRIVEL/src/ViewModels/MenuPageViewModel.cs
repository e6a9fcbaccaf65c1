/*
 * Drives the menu page. Each refresh takes the signed-in user from CurrentUserSingleton, splits
 * the family ID into groups of three and picks the user-name and family-ID labels by login type.
 * It then builds the welcome line and rebuilds the menu items from the IMenu service resolved
 * through DependencyService. The constructor only seeds CurrentUser and an empty FamilyID, so the
 * labels carry user data only after refresh has run.
 */
using Config;
using Enums;
using System;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using RALRIVEL.Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class MenuPageViewModel : BaseMenuPageViewModel, IMenuPageViewModel,global::Interfaces.INavigationAware
    {
        public object GetViewModel()
        {
            return this;
        }


        string _familyID;

        /// <summary>
        /// Bound label text: the "Family ID: " prefix plus the grouped ID, or an empty string for a
        /// login type the switch does not list.
        /// </summary>
        public string FamilyID
        {
            get { return _familyID; }
            set
            { _familyID = value;
                OnPropertyChanged("FamilyID");
            }

        }

        public MenuPageViewModel(Services.INavigator navigator, IService service, global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            


            var menu = DependencyService.Get<global::Interfaces.IMenu>();
            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            FamilyID = "";
        }

        public MenuPageViewModel() : base()
        {
        }


        public override void refresh()
        {


            // The menu title always reads entry 0 of TextMenu, whatever LangNum is set to.
            FaTitle = BaseConfiguration.TextMenu[0];
            OnPropertyChanged("TextMenu");

            var menu = DependencyService.Get<global::Interfaces.IMenu>();

            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            // With no signed-in user the user labels keep their previous values and only the menu
            // is rebuilt.
            if (CurrentUser != null)
            {
                string FormatedFamilyID = string.Empty;
                if (!String.IsNullOrEmpty(CurrentUser.RALRIVELFamilyID))
                {
                    // Nine characters become three groups, e.g. "123456789" gives "123 456 789".
                    // Seven or eight put the rest in the last group, e.g. "12345678" gives "123
                    // 456 78". Six or fewer are shown unchanged.
                    if (CurrentUser.RALRIVELFamilyID.Length == 9)
                        FormatedFamilyID = CurrentUser.RALRIVELFamilyID.Substring(0, 3) + " " + CurrentUser.RALRIVELFamilyID.Substring(3, 3) + " " + CurrentUser.RALRIVELFamilyID.Substring(6, 3);
                    else if (CurrentUser.RALRIVELFamilyID.Length > 6)
                        FormatedFamilyID = CurrentUser.RALRIVELFamilyID.Substring(0, 3) + " " + CurrentUser.RALRIVELFamilyID.Substring(3, 3) + " " + CurrentUser.RALRIVELFamilyID.Substring(6);
                    else
                        FormatedFamilyID = CurrentUser.RALRIVELFamilyID;
                }

                // Only type 1 copies the account name, turning null into "". Type 5 replaces it
                // with the localized logged-in-with text and the upper-cased enum name. Types 2 to
                // 4 leave UserName as it was.
                switch (((WCCEnum)CurrentUser.UserLoginType).Value)
                {
                    case 1:
                        this.UserName = CurrentUser.UserName == null ? "" : CurrentUser.UserName;
                        FamilyID = "Family ID: " + FormatedFamilyID;

                        break;
                    case 2:
                        FamilyID = "Family ID: " + FormatedFamilyID;

                        break;
                    case 3:
                        FamilyID = "Family ID: " + FormatedFamilyID;

                        break;
                    case 4:
                        FamilyID = "Family ID: " + FormatedFamilyID;
                        break;
                    case 5:
                        this.UserName = BaseConfiguration.TextLoggedInWith[BaseConfiguration.LangNum] + " " + UCase(((WCCEnum)CurrentUser.UserLoginType).Name);
                        FamilyID = "Family ID: " + FormatedFamilyID;
                        break;
                    default:
                        FamilyID = "";
                       
                        break;

                }
                WelcomeName = BaseConfiguration.TextWelcome[BaseConfiguration.LangNum] + " " + UCase(CurrentUser.FirstName) + " " + UCase(CurrentUser.LastName);
                OnPropertyChanged("WelcomeName");
            }

            // The menu is generated before MenuItemList is built from it, and the notifications
            // come last so bindings read the finished values.
            menu.GenerateMenu();
            Items2 = new MenuItemList(menu);
            OnPropertyChanged("TextMenu");
            OnPropertyChanged("TextWelcome");
            OnPropertyChanged("WelcomeName");
            OnPropertyChanged("FamilyID");
        }
    }
}
