/*
 * Provides the non-authenticated Facebook page view model. It inherits all behaviour from the
 * shared base class and only adds GetViewModel, which returns itself, plus a parameterless
 * constructor and one that forwards every service to the base.
 */
using DraviRia.Extensions;
using Core;
using DalsaNor;
using SoldaRex;
using SoldaRex.Models;
using DalsaNor.Interfaces;
using Xamarin.Essentials;
using ViewModels;
using Services;
using Interfaces;
using Factories;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class FacebookNonAuthPageViewModel : DraviRia.ViewModels.BaseFacebookNonAuthPageViewModel, IFacebookNonAuthPageViewModel
    {
        public object GetViewModel() => this;

        public FacebookNonAuthPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory,
        IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

        }

        public FacebookNonAuthPageViewModel()
        {
        }
    }
}
