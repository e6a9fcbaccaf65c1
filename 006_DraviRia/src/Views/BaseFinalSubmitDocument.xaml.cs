/*
 * Code-behind for a compiled XAML page whose only setup, after loading the layout, hides the
 * finalsubmit element from the accessibility tree.
 */
using Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ExtendedViews;
using Config;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseFinalSubmitDocument : BaseGradientContentPage
    {
        public BaseFinalSubmitDocument()
        {
            InitializeComponent();

            AccessibilityEffect.SetInAccessibleTree(finalsubmit, false);
        }
    }
}
