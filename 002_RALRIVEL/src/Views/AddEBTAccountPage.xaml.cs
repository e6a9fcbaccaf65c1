using Config;
using Xamarin.Forms;
using RALRIVEL.ViewModels;
using Interfaces;
using ExtendedViews;

namespace RALRIVEL.Views
{
    /// <summary>
    /// Adds an EBT card to the account, or verifies one (the view model picks the mode), with the
    /// card holder's birth date and ZIP code.
    /// </summary>
    public partial class AddEBTAccountPage : BaseGradientContentPage
    {
        public AddEBTAccountPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            var config = DependencyService.Get<BaseConfiguration>();
            AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
        }

        /// <summary>
        /// Null when the binding context is not an AddEBTAccountPageViewModel.
        /// </summary>
        public AddEBTAccountPageViewModel ViewModel => BindingContext as AddEBTAccountPageViewModel;
    }
}
