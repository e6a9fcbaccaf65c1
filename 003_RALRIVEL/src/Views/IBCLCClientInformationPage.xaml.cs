/*
 * Code-behind that only loads its XAML-defined layout and adds no logic of its own.
 */
using ExtendedViews;
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    public partial class IBCLCClientInformationPage : BaseGradientContentPage
    {
        public IBCLCClientInformationPage()
        {
            InitializeComponent();
        }
    }
}
