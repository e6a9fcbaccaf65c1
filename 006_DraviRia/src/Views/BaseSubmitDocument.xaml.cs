/*
 * Document-submission page with a visible navigation bar. It keeps five of its XAML controls out
 * of the accessibility tree, and it takes over the hardware back button so the pop goes to one of
 * two navigation stacks, depending on whether a current user exists.
 */
using ExtendedViews;
using Lottie.Forms;
using Interfaces;
using Xamarin.Forms;

using DraviRia.Extensions;
using Config;

namespace DraviRia.Views
{
    public partial class BaseSubmitDocument : BaseGradientContentPage
    {
        public BaseSubmitDocument(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            // Setting this to false hides the buttons from screen readers. Each name must match an
            // x:Name in the page's XAML.
            AccessibilityEffect.SetInAccessibleTree(Confirm, false);
            AccessibilityEffect.SetInAccessibleTree(ReUpload, false);
            AccessibilityEffect.SetInAccessibleTree(Retake, false);
            AccessibilityEffect.SetInAccessibleTree(Submit, false);
            AccessibilityEffect.SetInAccessibleTree(finalsubmit, false);
        }

        /// <summary>
        /// This constructor does not call InitializeComponent, so the XAML controls are never
        /// created and the accessibility setup does not run.
        /// </summary>
        public BaseSubmitDocument()
        {
        }

        /// <summary>
        /// Returning true consumes the back press, so the default pop does not also run on top of
        /// the manual one.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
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
