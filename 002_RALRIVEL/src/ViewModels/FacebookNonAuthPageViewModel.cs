/*
 * Exposes the Facebook non-authenticated view model from its base class through
 * IFacebookNonAuthPageViewModel, adding no behavior of its own. Both constructors defer wholly to
 * the base class.
 */
using System.Windows.Input;
using Factories;
using Interfaces;
using Services;
using DraviRia.ViewModels;
using DalsaNor.Extensions;
using DalsaNor.Interfaces;
using SoldaRex.Services;

namespace RALRIVEL.ViewModels
{
    public class FacebookNonAuthPageViewModel : BaseFacebookNonAuthPageViewModel, IFacebookNonAuthPageViewModel
    {
        public object GetViewModel()
        {
            return this;
        }

        public FacebookNonAuthPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public FacebookNonAuthPageViewModel()
        {
        }

        /// <summary>
        /// These explicit interface members forward straight to the base AccessToken and
        /// FacebookProfileRequestCommand, so interface callers share the base state and command.
        /// </summary>
        string IFacebookNonAuthPageViewModel.AccessToken
        {
            get { return base.AccessToken; }
            set
            {
                base.AccessToken = value;
            }
        }

        ICommand IFacebookNonAuthPageViewModel.FacebookProfileRequestCommand
        {
            get { return base.FacebookProfileRequestCommand; }
        }
    }
}
