/*
 * Page for editing a nickname. It shows a navigation bar with a back title in the current language
 * and gives the card number field a spoken accessibility label. Back presses are routed by whether
 * a user is current.
 */
using Config;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using RALRIVEL.ViewModels;
using Interfaces;
using DraviRia.Extensions.Views;
using ExtendedViews;

namespace RALRIVEL.Views
{
    public partial class EditNicknamePage : BaseGradientContentPage
    {
        public EditNicknamePage(IAppContext appContext)
        : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, BaseConfiguration.TextBack[BaseConfiguration.LangNum]);
            NavigationPage.SetHasNavigationBar(this, true);

            var config = DependencyService.Get<BaseConfiguration>();
            // The label text comes from the configuration's per-language array, indexed by the
            // current language number.
            AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
        }

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }
            return true;
        }

        /// <summary>
        /// Null when the binding context is not an EditNicknamePageViewModel.
        /// </summary>
        public EditNicknamePageViewModel ViewModel => BindingContext as EditNicknamePageViewModel;
    }
}
