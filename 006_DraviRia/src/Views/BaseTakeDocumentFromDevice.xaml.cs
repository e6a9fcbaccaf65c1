/*
 * Code-behind for a compiled XAML page that hides Confirm and ReUpload from the accessibility tree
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
    public partial class BaseTakeDocumentFromDevice : BaseGradientContentPage
    {
        public BaseTakeDocumentFromDevice()
        {
            InitializeComponent();

            AccessibilityEffect.SetInAccessibleTree(Confirm, false);
            AccessibilityEffect.SetInAccessibleTree(ReUpload, false);
        }


        /// <summary>
        /// Pops the root navigation stack when no current user is set, else this page's own stack;
        /// true marks the press handled.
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
