using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    /// <summary>
    /// Appointments page: the next appointment with its clinic, the documents to bring, and the
    /// future and past appointments.
    /// </summary>
    public partial class MyAppointmentsPage : BaseGradientContentPage
    {
        public MyAppointmentsPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        public ViewModels.MyAppointmentsPageViewModel ViewModel => BindingContext as ViewModels.MyAppointmentsPageViewModel;

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                DefaultMenuNavigation();
            }
            return true;
        }
    }
}
