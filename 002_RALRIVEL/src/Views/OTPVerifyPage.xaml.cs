/*
 * Code-behind for a page that takes a confirmation code: its entry gets a localized accessibility
 * label, and the page always consumes the back button.
 */
using DraviRia;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using Xamarin.Forms;
using ExtendedViews;
using Interfaces;

namespace RALRIVEL.Views
{
    using Config = global::Config;

    public partial class OTPVerifyPage : BaseGradientContentPage
    {
        public OTPVerifyPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            AccessibilityEffect.SetAccessibilityLabel(OTPCODE, Config.BaseConfiguration.TextEnterConfirmationCode[Config.BaseConfiguration.LangNum]);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        /// <summary>
        /// With no current user the page pops off the root navigation stack; otherwise it goes to
        /// the default menu.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if(CurrentUserSingleton.Instance.CurrentUser == null)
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
