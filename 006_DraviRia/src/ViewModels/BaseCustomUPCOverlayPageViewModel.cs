/*
 * View model for a scanner overlay screen that exposes localized instruction and cancel texts and
 * two commands that leave the screen through the root page's menu navigation. Cancel returns to
 * the menu type stored as MenuTypePriorToCamera on the current user. Scan completion goes to the
 * UPC menu. A MessagingCenter message named CustomUPCOverlayPage triggers refresh, which raises
 * change notifications again so bound labels pick up the current LangNum.
 */
using Core;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Enums;
using DraviRia.Extensions;
using Factories;
using Services;
using Interfaces;
using Xamarin.Forms;
using SoldaRex.Services;
using DalsaNor.Interfaces;

namespace DraviRia.ViewModels
{
    public class BaseCustomUPCOverlayPageViewModel : BaseViewModel
    {
        #region Property Get Strings
        /// <summary>
        /// Each text is read from the configuration array at LangNum on every get, so after a
        /// language switch the new text shows only once refresh raises the change notifications.
        /// </summary>
        public string TextScannerTopScreenInstruction { get { return global::Config.BaseConfiguration.TextScannerTop[global::Config.BaseConfiguration.LangNum]; } }
        public string TextScannerBottomScreenInstruction { get { return global::Config.BaseConfiguration.TextScannerBottom[global::Config.BaseConfiguration.LangNum]; } }
        public string TextCancel { get { return global::Config.BaseConfiguration.TextCancel[global::Config.BaseConfiguration.LangNum]; } }
        #endregion
        #region Constructors
        public BaseCustomUPCOverlayPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext ) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            _navigation = navigator;
            _viewFactory = viewFactory;
            _webservice = service;
            _dialogProvider = dialogProvider;

            // The second argument is the message name and the first is only the subscriber object,
            // so a send of CustomUPCOverlayPage with a string sender and a string argument runs
            // refresh.
            MessagingCenter.Subscribe<string, string>("Refresh", "CustomUPCOverlayPage", (sender, arg) =>
            {
                refresh();
            });
        }

        public BaseCustomUPCOverlayPageViewModel()
        {
        }

        #endregion
        #region Baseclass overrides

        public override void refresh()
        {
            // Index 0 is used here rather than LangNum, so FaTitle does not change with the
            // language; it is set before base.refresh() runs.
            FaTitle = global::Config.BaseConfiguration.TextSettings[0];
            base.refresh();
            OnPropertyChanged("TextScannerTopScreenInstruction");
            OnPropertyChanged("TextScannerBottomScreenInstruction");
            OnPropertyChanged("TextCancel");
            IConfiguration icfg = DependencyService.Get<IConfiguration>();
        }
        #endregion
        #region private methods

        protected virtual async Task OnCancelCommandPressAsync()
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.MenuTypePriorToCamera);
        }

        protected virtual async Task OnScanCompletedCommandPressAsync()
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(MenuType.UPC);
        }
        #endregion
        #region properties

        public new ICommand CancelCommand
        {
            get
            {
                // A new Command is built on each get, and new hides any base member of the same
                // name; the overridable handler does the navigation, so subclasses can change the
                // target.
                return new Command(async () =>
                {
                    await OnCancelCommandPressAsync();
                });
            }
        }

        public new ICommand ScanCompletedCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await OnScanCompletedCommandPressAsync();
                });
            }
        }
        #endregion
    }
}
