/*
 * Code-behind that only loads its XAML-defined layout and adds no logic.
 */
using ExtendedViews;
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    public partial class IBCLCProviderListPage : BaseGradientContentPage
    {
        public IBCLCProviderListPage()
        {
            InitializeComponent();
        }
    }
}
