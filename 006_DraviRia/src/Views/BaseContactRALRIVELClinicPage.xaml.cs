/*
 * Code-behind for a clinic contact page that shows its navigation bar and sends the hardware back
 * button to the default menu instead of popping the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ExtendedViews;
using Interfaces;

namespace DraviRia.Views
{
    public partial class BaseContactRALRIVELClinicPage : BaseGradientContentPage
    {
        public BaseContactRALRIVELClinicPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            // Clearing the selection stops rows from staying highlighted and lets the same row be
            // chosen again.
            FutureAppointmentsListView.ItemSelected += (sender, e) =>
            {
                ((ListView)sender).SelectedItem = null;
            };
        }

        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();

            // Returning true suppresses the default back navigation.
            return true;
        }
    }
}
