/*
 * Code-behind for a compiled XAML page that hides the navigation bar and takes over the back
 * button, routing by whether a current user is set.
 */
using System.CodeDom;
using Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using Interfaces;
using Config;
using ExtendedViews;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseAppVersionTrackingDetailsPage : BaseGradientContentPage
    {
        /// <summary>
        /// The as-cast yields null if the binding context is absent or of another type.
        /// </summary>
        BaseAppVersionTrackingDetailsPageViewModel ViewModel => BindingContext as BaseAppVersionTrackingDetailsPageViewModel;

        public BaseAppVersionTrackingDetailsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }
            // Returning true marks the press as handled, so the platform does not pop the page
            // itself.
            return true;
        }
    }
}
