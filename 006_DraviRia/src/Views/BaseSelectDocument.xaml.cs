/*
 * Code-behind for a compiled XAML page that, when built with an app context, hides TakeImages,
 * FromDevice and Instruction from the accessibility tree; its parameterless constructor does no
 * setup.
 */
using Config;
using ExtendedViews;
using Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseSelectDocument : BaseGradientContentPage
    {
        public BaseSelectDocument(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();

            AccessibilityEffect.SetInAccessibleTree(TakeImages, false);
            AccessibilityEffect.SetInAccessibleTree(FromDevice, false);
            AccessibilityEffect.SetInAccessibleTree(Instruction, false);
        }

        public BaseSelectDocument()
        {
        }

        /// <summary>
        /// With no current user, pops the root navigation stack; otherwise pops this page's own
        /// navigation stack rather than using menu navigation.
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
