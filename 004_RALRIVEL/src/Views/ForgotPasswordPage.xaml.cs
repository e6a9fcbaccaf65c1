/*
 * Code-behind for the forgot-password page. It builds the XAML, hides the spacer button from
 * accessibility, binds the birth-date picker, and handles the hardware back button the same way as
 * the change-password page: menu for a signed-in user, pop otherwise.
 */
using System.Linq;
using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using DraviRia.Interfaces;
using DraviRia.Utilities;
using DraviRia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    public partial class ForgotPasswordPage : BaseGradientContentPage
    {
        public ForgotPasswordPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            // Hide spacer button from accessibility.
            AccessibilityEffect.SetInAccessibleTree(SpacerButton, false);
            // Binds the picker's NullableDate one-way to CardholderBirthDate on the page's binding
            // context, passing the value through DateConverter. Because the binding is OneWay, a
            // date the user picks is not written back to that property.
            ProxyBD.SetBinding(CustomDatePicker.NullableDateProperty,
                    new Binding("CardholderBirthDate", BindingMode.OneWay,
                    converter: new DateConverter()));
        }

        protected override bool OnBackButtonPressed()
        {
            // With a signed-in user, back goes to the default menu navigation.
            if (CurrentUserSingleton.Instance.CurrentUser != null)
            {
                DefaultMenuNavigation();
            }
            else
            {
                // The pop is fire-and-forget, because its task is not awaited.
                _iAppContext.RootNavigation.PopAsync();
            }
            // Returning true stops the platform from running its own back handling after this.
            return true;
        }
    }
}
