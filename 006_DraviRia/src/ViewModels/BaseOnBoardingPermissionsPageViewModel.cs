/*
 * Drives the permission step of onboarding. The bound command gets a platform helper from the
 * dependency service and asks it for each permission one after another. It counts the grants,
 * saves the count to the application property store and then pushes the login navigation. refresh
 * re-raises only the two texts that come from the per-language tables.
 */
using System.Windows.Input;
using Enums;
using Factories;
using Interfaces;
using Services;
using SoldaRex.Services;
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model of the permissions onboarding: the app asks for location, camera and
    /// notifications once, stores how many were granted in "permission_count", then goes on to
    /// sign-in.
    /// </summary>
    public class BaseOnBoardingPermissionsPageViewModel : BaseViewModel
    {
        #region Property Get Strings
        /// <summary>
        /// Permission names come from the PermissionType values rather than from the per-language
        /// text tables, so refresh does not re-raise these two.
        /// </summary>
        public string TextLocation { get { return PermissionType.LOCATION.Name; } }
        public string TextCamera { get { return PermissionType.CAMERA.Name; } }
        public string TextNotifications { get { return Config.BaseConfiguration.TextNotifications[Config.BaseConfiguration.LangNum]; } }
        public string TextContinue { get { return Config.BaseConfiguration.TextContinue[Config.BaseConfiguration.LangNum]; } }
        #endregion

        #region Constructors
        public BaseOnBoardingPermissionsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public BaseOnBoardingPermissionsPageViewModel() : base()
        {
        }
        #endregion

        #region Methods
        public override void refresh()
        {
            base.refresh();

            OnPropertyChanged(nameof(TextNotifications));
            OnPropertyChanged(nameof(TextContinue));
        }

        /// <summary>
        /// Asks for each permission in turn; a refusal does not stop the others.
        /// </summary>
        private async void OnAllowPermissionsPress()
        {
            IsBusy = true;
            int granted = 0;
            // With no helper registered the loop is skipped, "0" is saved and navigation still
            // happens.
            var appHelper = DependencyService.Get<IAppHelper>();
            if (appHelper != null)
            {
                foreach (var permission in new[] { PermissionType.LOCATION, PermissionType.CAMERA, PermissionType.NOTIFICATIONS })
                {
                    // Each request is awaited before the next one starts; with all three granted
                    // the stored value is "3".
                    if (await appHelper.CheckPermission(permission))
                    {
                        granted++;
                    }
                }
            }

            Application.Current.Properties["permission_count"] = granted.ToString();
            // Awaited before IsBusy is cleared and the login page is pushed, so the count is
            // written out first.
            await Application.Current.SavePropertiesAsync();
            IsBusy = false;

            WCCPush(NavigationType.LOGINNAVIGATION);
        }
        #endregion

        #region ICommands
        public ICommand AllowPermissionsCommand
        {
            // A new Command wrapping the handler is built on every read of this property.
            get { return new Command(() => { OnAllowPermissionsPress(); }); }
        }
        #endregion
    }
}
