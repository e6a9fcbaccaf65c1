/*
 * Exposes the inherited Facebook page view model through the interface without adding state: the
 * constructors pass straight to the base, and the interface members forward to base members.
 */
using System.Windows.Input;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.ViewModels
{
    public class  FacebookNonAuthPageViewModel : BaseFacebookNonAuthPageViewModel,IFacebookNonAuthPageViewModel
    {
        #region ViewModelMethods
        /// <summary>
        /// Returns the instance itself, so code holding only the interface can reach the concrete
        /// object.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }

        #endregion
        #region Constructor
        public FacebookNonAuthPageViewModel(Services.INavigator navigator, SoldaRex.Services.IService service
                                   , global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext)
                                   : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        { 
        }
        public FacebookNonAuthPageViewModel() : base()
        { 
        }
        /// <summary>
        /// This is an explicit implementation, reachable only through the interface, and both
        /// accessors use the base property so the token lives in one place.
        /// </summary>
        string IFacebookNonAuthPageViewModel.AccessToken
        {
            get
            {
                return base.AccessToken;
            }
            set
            {
                base.AccessToken= value;
            }

        }
        /// <summary>
        /// Only a getter is exposed, so interface callers can run the base command but cannot
        /// replace it.
        /// </summary>
        ICommand IFacebookNonAuthPageViewModel.FacebookProfileRequestCommand
        {
            get
            {
                return base.FacebookProfileRequestCommand;
            }
           
        }       
        #endregion
    }
}
