/*
 * Page that passes the app context to BaseGradientContentPage and then builds the layout declared
 * in its XAML.
 */
using ExtendedViews;
using Interfaces;
using DraviRia;
using DraviRia.Extensions;
using Xamarin.Forms;

namespace RALRIVEL.Views {
    public partial class MyBenefitsAPLBrandPage : BaseGradientContentPage {
        public MyBenefitsAPLBrandPage(IAppContext iAppContext) : base(iAppContext) {
            // Without this call, none of the elements declared in the XAML are created.
            InitializeComponent();
        }
    }
}
