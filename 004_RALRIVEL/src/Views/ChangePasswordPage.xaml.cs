/*
 * Code-behind for the change-password page. It builds the XAML, hides the spacer button from
 * accessibility, and overrides the hardware back button: a signed-in user goes to the default
 * menu, and anyone else is popped off the root navigation stack.
 */
using System.Linq;
using DraviRia.Interfaces;
using DraviRia.Views;
using Interfaces;
using ExtendedViews;
using DraviRia.Utilities;
using DraviRia.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    public partial class ChangePasswordPage : BaseGradientContentPage
    {
        public ChangePasswordPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            // Hide spacer button from accessibility.
            AccessibilityEffect.SetInAccessibleTree(SpacerButton, false);
        }

        protected override bool OnBackButtonPressed()
        {
            // A current user means a session exists, so back leads to the menu instead of the
            // previous page.
            if (CurrentUserSingleton.Instance.CurrentUser != null)
            {
                DefaultMenuNavigation();
            }
            else
            {
                // The pop is started but not awaited, so the method returns before navigation
                // ends.
                _iAppContext.RootNavigation.PopAsync();
            }
            // Returning true marks the back press as handled, so the default pop does not also
            // run.
            return true;
        }
    }
}
