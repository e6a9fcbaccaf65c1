using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using Xamarin.Forms;

namespace RALRIVEL.Views
{
    /// <summary>
    /// Future benefits page: the months with future benefits, and the benefits of the month the
    /// user picks.
    /// </summary>
    public partial class MyBenefitsFuturePage : BaseGradientContentPage
    {
        public MyBenefitsFuturePage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        public ViewModels.MyBenefitsFuturePageViewModel ViewModel => BindingContext as ViewModels.MyBenefitsFuturePageViewModel;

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
