/*
 * Code-behind for the change-password page. It loads the XAML layout and handles the hardware back
 * button, choosing the destination by whether a current user is set.
 */
using Interfaces;
using Xamarin.Forms;
using RALRIVEL.ViewModels;
using DraviRia.Extensions;
using ExtendedViews;

namespace RALRIVEL.Views
{
    public partial class ChangePasswordPage : ExtendedViews.BaseGradientContentPage
    {
        public ChangePasswordPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
        }

        protected override bool OnBackButtonPressed()
        {
            // With no current user, the page pops off the root navigation stack; otherwise the
            // base class's default menu navigation runs.
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }

            // Returning true marks the press as handled, so the platform's own back behavior does
            // not also run.
            return true;
        }

        public ViewModels.ChangePasswordPageViewModel ViewModel => BindingContext as ViewModels.ChangePasswordPageViewModel;
    }
}
