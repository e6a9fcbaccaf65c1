using ExtendedViews;
using Interfaces;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class SlideSuccessPage : BaseGradientContentPage
    {

        /// <summary>
        /// This page's only own behaviour is hiding the navigation bar; its content comes from the
        /// XAML and the base gradient page.
        /// </summary>
        public SlideSuccessPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // This handler does nothing, so a change of binding context has no effect here.
            BindingContextChanged += (sender, e) =>
                {
                };
        }


    }
}
