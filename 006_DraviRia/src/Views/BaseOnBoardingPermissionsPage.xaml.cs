/*
 * Code-behind for a compiled XAML page that shows the navigation bar and overrides the back
 * button: with no current user it pops the root navigation stack, otherwise it uses the base
 * page's default menu navigation.
 */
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
    public partial class BaseOnBoardingPermissionsPage : BaseGradientContentPage
    {
        BaseOnBoardingPermissionsPageViewModel ViewModel => BindingContext as BaseOnBoardingPermissionsPageViewModel;

        public BaseOnBoardingPermissionsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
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
            // True tells the platform the press is handled, which blocks its own pop.
            return true;
        }
    }
}
