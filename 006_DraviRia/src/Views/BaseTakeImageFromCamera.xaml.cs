/*
 * Code-behind for a compiled XAML page that hides Confirm and Retake from the accessibility tree
 * and overrides the back button.
 */
using Config;
using ExtendedViews;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseTakeImageFromCamera : BaseGradientContentPage
    {
        public BaseTakeImageFromCamera()
        {
            InitializeComponent();

            AccessibilityEffect.SetInAccessibleTree(Confirm, false);
            AccessibilityEffect.SetInAccessibleTree(Retake, false);
        }

        /// <summary>
        /// Pops the root stack without a current user, else the page's own stack; returning true
        /// stops the default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Extensions.CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                Navigation.PopAsync();
            }
            return true;
        }
    }
}
