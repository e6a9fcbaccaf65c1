/*
 * Exposes the shared change password view model under this app's namespace and through
 * IChangePasswordPageViewModel, with no behaviour of its own. Both constructors forward to the
 * base class, and GetViewModel returns the instance itself.
 */
using Enums;
using Services;
using ViewModels;
using Interfaces;
using DalsaNor.Interfaces;
using Xamarin.Forms;
using Factories;
using SoldaRex.Services;
using DraviRia.ViewModels;
using Xamarin.Essentials;
using Config;

namespace RALRIVEL.ViewModels
{
    public class ChangePasswordPageViewModel : BaseChangePasswordPageViewModel, IChangePasswordPageViewModel
    {
        #region IWCCViewModel NonImplementation
        public object GetViewModel()
        {
            return this;
        }

        #endregion

        public ChangePasswordPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public ChangePasswordPageViewModel() : base()
        {
        }
    }
}
