/*
 * Builds the menu's greeting text from the user held in CurrentUserSingleton, on top of the shared
 * menu behaviour inherited from BaseMenuPageViewModel. The GetWelcomeName override copies that
 * user into CurrentUser, then sets UserName by login type and WelcomeName from the user's names.
 */
using Enums;
using DraviRia.Models;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using Xamarin.Forms;
using ViewModels;
using DraviRia.Extensions;
using SoldaRex.Services;
using Config;


namespace RALRIVEL.ViewModels
{
  public class MenuPageViewModel : BaseMenuPageViewModel, IMenuPageViewModel
   {
        /// <summary>
        /// Returns the instance itself as an object, so the interface can hand out this view model
        /// without naming its type.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        #region Construction

        public MenuPageViewModel(Services.INavigator navigator, IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, Interfaces.IAppContext appContext)
         : base (navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { }

        public MenuPageViewModel()
        { }

        #endregion


        protected override void GetWelcomeName()
        {
            // If the singleton holds no user, UserName and WelcomeName keep whatever values they
            // already had.
            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            if (CurrentUser is not null)
            {
                // Login types not listed here leave UserName unchanged; social logins show the
                // localized "logged in with" text for BaseConfiguration.LangNum followed by the
                // provider name.
                switch (CurrentUser.UserLoginType.Value)
                {
                    case UserLoginTypeEnum.USERNAME:
                        // A null user name becomes an empty string rather than staying null.
                        UserName = CurrentUser.UserName is not null ? CurrentUser.UserName : "";
                        break;
                    case UserLoginTypeEnum.FACEBOOK:
                    case UserLoginTypeEnum.TWITTER:
                    case UserLoginTypeEnum.GOOGLE:
                    case UserLoginTypeEnum.APPLE:
                        UserName =  Config.BaseConfiguration.TextLoggedInWith[BaseConfiguration.LangNum] + " " + UCase(CurrentUser.UserLoginType.Name);
                        break;
                }
                // Built for any non-null user, joining TextWelcome, first name and last name with
                // single spaces.
                WelcomeName = TextWelcome + " " + UCase(CurrentUser.FirstName) + " " + UCase(CurrentUser.LastName);

            }
        }
    }
}
