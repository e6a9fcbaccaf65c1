/*
 * Code-behind for a forgot-password page that sets up a two-way birth-date binding, screen-reader
 * labels and back-button handling. InitializeComponent must run first, because the binding and
 * accessibility calls use the controls it creates. Every spoken string is picked from a
 * per-language array by BaseConfiguration.LangNum.
 */
using ExtendedViews;
using Xamarin.Forms;
using Enums;
using Xamarin.Forms.Xaml;
using Config;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using DraviRia.Extensions.Views;
namespace DraviRia.Views
{
    public partial class BaseForgotPasswordPage : BaseGradientContentPage
    {
        public BaseForgotPasswordPage(Interfaces.IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            // Two-way through DateConverter, so a picked date reaches CardholderBirthDate and that
            // property's value flows back to ProxyBD.
            ProxyBD.SetBinding(CustomDatePicker.NullableDateProperty,new Binding("CardholderBirthDate",BindingMode.TwoWay,new DateConverter()));

            // Skipped when the XAML leaves the binding context null, so the controls then get no
            // spoken labels.
            if (BindingContext != null)
            {
                var configGlobal = DependencyService.Get<Interfaces.IConfiguration>(DependencyFetchTarget.GlobalInstance);
                // Captions and logo are hidden from screen readers so each field is announced
                // once, through the label set on its input below.
                AccessibilityEffect.SetInAccessibleTree(lblEmailAddress, false);
                AccessibilityEffect.SetInAccessibleTree(lblEWICCard, false);
                AccessibilityEffect.SetInAccessibleTree(lblDOB, false);
                AccessibilityEffect.SetInAccessibleTree(lblZipCode, false);
                AccessibilityEffect.SetInAccessibleTree(lblNewpassword, false);
                AccessibilityEffect.SetInAccessibleTree(lblConfirmPassword, false);
                AccessibilityEffect.SetInAccessibleTree(imgLoginLogoImageURL, false);

                AccessibilityEffect.SetAccessibilityLabel(entryEmailAddrerss, BaseConfiguration.TextEmailAddress[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(entryEBTCardNo, configGlobal.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(ProxyBD2, BaseConfiguration.TextCardholderBirthDate[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(entryZipCode, configGlobal.GetTextMailingAddressZipCode()[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(btnForgotPassword, BaseConfiguration.TextButton[BaseConfiguration.LangNum]+" . "+BaseConfiguration.TextForgotPassword[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(entryNewPassword, BaseConfiguration.TextButton[BaseConfiguration.LangNum]+" . "+BaseConfiguration.TextNewPassword[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(entryConfirmPassword, BaseConfiguration.TextButton[BaseConfiguration.LangNum]+" . "+BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum]);
                AccessibilityEffect.SetAccessibilityLabel(btnChangePassword, BaseConfiguration.TextButton[BaseConfiguration.LangNum] + " . " + BaseConfiguration.TextConfirmPassword[BaseConfiguration.LangNum]);

            }

        }

        /// <summary>
        /// Returning true tells Xamarin.Forms the press was handled, so its default back navigation
        /// never runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // With no signed-in user the page pops off the root stack without awaiting; otherwise
            // the base class's menu navigation runs.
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

        public BaseForgotPasswordPageViewModel ViewModel
        {
            // The as-cast yields null instead of throwing when the binding context is absent or of
            // another type.
            get { return BindingContext as BaseForgotPasswordPageViewModel; }
        }

    }
}
