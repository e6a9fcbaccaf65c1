/*
 * Page that takes over the back button: with no current user it pops the root navigation stack,
 * otherwise it goes to the base page's default menu navigation.
 */
using Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using RALRIVEL.ViewModels;
using Interfaces;
using DraviRia.Extensions.Views;
using ExtendedViews;

namespace RALRIVEL.Views
{
    public partial class ChangePasswordPage : BaseGradientContentPage
    {
        public ChangePasswordPage(IAppContext appContext)
        : base(appContext)
        {
            InitializeComponent();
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
            // True marks the press as handled, so the platform skips its own back navigation.
            return true;
        }
    }
}
