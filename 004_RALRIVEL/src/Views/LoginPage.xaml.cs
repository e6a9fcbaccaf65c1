/*
 * Builds the login screen: once the markup loads, the constructor keeps the app context, hides the
 * navigation bar, routes both Google buttons and the Apple button to shared sign-in handlers, and
 * sets up screen reader behaviour. Decorative titles, backgrounds and images leave the
 * accessibility tree, and their containing controls get spoken labels from language-indexed text
 * tables.
 */
using System;
using DraviRia.Extensions.Views;
using Xamarin.Forms;
using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;
using RALRIVEL.ViewModels;
using Config;

namespace RALRIVEL.Views
{
    public partial class LoginPage : BaseLoginGradientContentPage
    {
        IAppContext _iAppContext;

        public LoginPage(IAppContext appContext) : base(appContext)
        {
            // The named controls used below exist only after this call, so it must run before any
            // of them are touched.
            this.InitializeComponent();
            _iAppContext = appContext;
            NavigationPage.SetHasNavigationBar(this, false);

            // Both Google buttons share one handler, and each lambda passes sender and arguments
            // through unchanged.
            googleSignInButton.Clicked += (sender, e) => { OnGoogleSignIn(sender, e); };
            googleSignInButton2.Clicked += (sender, e) => { OnGoogleSignIn(sender, e); };
            appleSignInButton2.Clicked += (sender, e) => { OnAppleSignIn(sender, e); };
            //sets accessibiity for various fields
            AccessibilityEffect.SetInAccessibleTree(ResourcesButtonTitle, false);
            // The title, background and image inside the resource, clinic and store buttons are
            // hidden, so a screen reader does not announce them as separate parts.
            AccessibilityEffect.SetInAccessibleTree(ResourcesButtonBG, false);
            AccessibilityEffect.SetInAccessibleTree(ResourcesButtonImage, false);
            AccessibilityEffect.SetInAccessibleTree(ClinicsButtonTitle, false);
            AccessibilityEffect.SetInAccessibleTree(StoresButtonTitle, false);
            AccessibilityEffect.SetInAccessibleTree(ClinicsButtonBG, false);
            AccessibilityEffect.SetInAccessibleTree(StoresButtonBG, false);
            AccessibilityEffect.SetInAccessibleTree(ClinicsButtonImage, false);
            AccessibilityEffect.SetInAccessibleTree(StoresButtonImage, false);
            AccessibilityEffect.SetInAccessibleTree(googleImage, false);
            AccessibilityEffect.SetInAccessibleTree(googleImage2, false);

            // Every table is indexed by LangNum, which must be a valid index when this page is
            // built.
            AccessibilityEffect.SetAccessibilityLabel(Resources, BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Clinics, BaseConfiguration.TextClinics[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Stores, BaseConfiguration.TextStores[BaseConfiguration.LangNum]);
            // Both Google buttons, and both "or sign in with" labels, get identical text.
            AccessibilityEffect.SetAccessibilityLabel(googleSignInButton, BaseConfiguration.TextSignInWithGoogle[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(googleSignInButton2, BaseConfiguration.TextSignInWithGoogle[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Register, BaseConfiguration.TextExistingRALRIVELParticipantsRegister[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(ForgotPassword, BaseConfiguration.TextForgotPassword[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(Loginbutton, BaseConfiguration.TextLogin[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(orsignin2, BaseConfiguration.TextOrSignInWith[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(orsignin21, BaseConfiguration.TextOrSignInWith[BaseConfiguration.LangNum]);

            // Logo and title text come from the configuration service instead of the static
            // tables, but use the same language index.
            var iconfiguration = DependencyService.Get<IConfiguration>();
            AccessibilityEffect.SetAccessibilityLabel(LogoImage, iconfiguration.GetStateRALRIVELLogo()[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(logintitle, iconfiguration.GetStateRALRIVEL()[BaseConfiguration.LangNum]);
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
        }
    }
}
