/*
 * Gradient page that overrides the hardware back button, popping the root navigation stack when no
 * current user is set and going to the default menu otherwise.
 */
using DraviRia.Extensions;
using Interfaces;
using DraviRia.ViewModels;

namespace DraviRia.Views
{
    public partial class BaseOTPVerifyPage : ExtendedViews.BaseGradientContentPage
    {
        public BaseOTPVerifyPage(IAppContext appContext) : base(appContext)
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
                DefaultMenuNavigation();
            }

            // Returning true marks the back press as handled, so the platform's own back
            // navigation does not also run.
            return true;
        }

        /// <summary>
        /// Null whenever BindingContext is not a BaseOTPVerifyPageViewModel.
        /// </summary>
        public BaseOTPVerifyPageViewModel ViewModel =>
            BindingContext as BaseOTPVerifyPageViewModel;
    }
}
