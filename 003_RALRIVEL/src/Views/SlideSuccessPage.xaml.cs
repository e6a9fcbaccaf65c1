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

        /// <summary>
        /// The view model builds the congratulations text on the "Refresh" message, and clears it
        /// on "Cleanup" when the page leaves the screen.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Send("Refresh", "SlideSuccessPage", "");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Send("Cleanup", "SlideSuccessPageCleanup", "");
        }

    }
}
