using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;
using Xamarin.Forms;

namespace DraviRia.Views.FB
{
    /// <summary>
    /// Facebook sign-in page: shows the view model's sign-in address in a web view and hands the
    /// token of the success redirect to the view model; back and cancel go through the view
    /// model's commands.
    /// </summary>
    public partial class BaseFacebookNonAuthPage : BaseGradientContentPage
    {
        public BaseFacebookNonAuthPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        public BaseFacebookNonAuthPageViewModel ViewModel => BindingContext as BaseFacebookNonAuthPageViewModel;

        /// <summary>
        /// Each page load shows the busy indicator until it has loaded.
        /// </summary>
        void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            ViewModel?.ActivityCommand.Execute(null);
        }

        /// <summary>
        /// The OAuth dialog redirects to login_success.html with the access token in the address;
        /// the token goes to the view model, which then requests the profile.
        /// </summary>
        void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ViewModel?.StopActivityCommand.Execute(null);
            const string tokenKey = "access_token=";
            if (ViewModel == null || e.Url == null || !e.Url.Contains("login_success.html") || !e.Url.Contains(tokenKey))
            {
                return;
            }
            string token = e.Url.Substring(e.Url.IndexOf(tokenKey) + tokenKey.Length);
            ViewModel.AccessToken = token.Split('&')[0];
            ViewModel.FacebookProfileRequestCommand.Execute(null);
        }

        protected override bool OnBackButtonPressed()
        {
            ViewModel?.HardwareBackButtonCommand.Execute(null);
            return true;
        }
    }
}
