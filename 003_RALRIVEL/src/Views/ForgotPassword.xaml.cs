/*
 * Code-behind for the forgot-password page. It loads the XAML, hides a spacer button from
 * accessibility, and routes the back button by whether a current user is set.
 */
using DraviRia;
using Enums;
using Interfaces;
using Xamarin.Forms;
using DraviRia.Controls;
using RALRIVEL.ViewModels;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;
using DraviRia.Extensions;
using ExtendedViews;

namespace RALRIVEL.Views
{
    public partial class ForgotPasswordPage : ExtendedViews.BaseGradientContentPage
	{
        public ForgotPasswordPage (IAppContext appContext) : base (appContext)
		{
            InitializeComponent ();
            // Must follow InitializeComponent, which creates SpacerButton from the XAML; hiding it
            // keeps screen readers from focusing a control that only takes up space.
            AccessibilityEffect.SetInAccessibleTree(SpacerButton, false);
		}

        protected override bool OnBackButtonPressed()
        {
            // With no current user, the page is popped from the root navigation; otherwise the
            // default menu navigation of the base page is used.
            if(CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }

            // True tells the platform the back press is handled, so it does not also close the
            // page.
            return true;
        }

        public ViewModels.ForgotPasswordPageViewModel ViewModel => BindingContext as ViewModels.ForgotPasswordPageViewModel;
	}
}
