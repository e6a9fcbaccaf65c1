/*
 * Code-behind for the UPC scan page. It gives its images and buttons accessibility labels from
 * language-indexed text. It also swaps the page content between an info view and the scrolling
 * scan layout whenever the static OnToggleValueChange event of BaseUPCScanPageViewModel fires.
 * Because that event is static, the page subscribes when a binding context arrives or the page
 * appears, removing its handler first so it is attached once. It unsubscribes when the page
 * disappears, so a hidden page stops reacting.
 */
using DalsaNor.Interfaces;
using Lottie.Forms;
using Xamarin.Forms;
using ExtendedViews;
using DraviRia.Views;
using RALRIVEL.ViewModels;
using DraviRia;
using DraviRia.ViewModels;

namespace RALRIVEL.Views
{
    public partial class UPCScanPage : BaseGradientContentPage
    {
        /// <summary>
        /// Holds the info view created by the latest toggle to 1; a new one replaces it on each
        /// such toggle.
        /// </summary>
        ContentView contentView;

        /// <summary>
        /// Builds the XAML and sets navigation bar options only; no accessibility labels or toggle
        /// handler are registered by this constructor.
        /// </summary>
        public UPCScanPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, "s");
            NavigationPage.SetHasNavigationBar(this, true);
        }

        UPCScanPageViewModel ViewModel { get => BindingContext as UPCScanPageViewModel; }

        /// <summary>
        /// Main constructor: sets accessibility data once and arranges toggle subscription for when
        /// a binding context is assigned.
        /// </summary>
        public UPCScanPage(global::Interfaces.IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
            var config = DependencyService.Get<global::Interfaces.IConfiguration>();

            // These three controls are kept out of the accessibility tree, while the controls
            // below get labels chosen by the current language number.
            AccessibilityEffect.SetInAccessibleTree(imgBarCode, false);
            AccessibilityEffect.SetInAccessibleTree(EligibleButton, false);
            AccessibilityEffect.SetInAccessibleTree(NotEligibleButton, false);
            AccessibilityEffect.SetAccessibilityLabel(NotEligibleImage, global::Config.BaseConfiguration.TextNotEligibleImage[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(EligibleImage, global::Config.BaseConfiguration.TextEligibleImage[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(BenefitItemImage, global::Config.BaseConfiguration.TextBenefitImage[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(btnSubmit, global::Config.BaseConfiguration.TextSubmitUPC[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(btnFullScan, global::Config.BaseConfiguration.TextUPCScan[global::Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(btnScan, global::Config.BaseConfiguration.TextUPCScan[global::Config.BaseConfiguration.LangNum]);
            // The not-approved and disclaimer labels take their text from the IConfiguration
            // implementation rather than from BaseConfiguration.
            AccessibilityEffect.SetAccessibilityLabel(lblUPCNotAprvd1, config.GetTextUPCNotRALRIVELApproved1()[global::Config.BaseConfiguration.LangNum]);
           
            AccessibilityEffect.SetAccessibilityLabel(lblUPCDisclaimer, config.GetTextUPCNotApprovedDisclaimer()[global::Config.BaseConfiguration.LangNum]);

            // The handler is attached only for a non-null context; removing before adding leaves a
            // single subscription even if the context changes several times.
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {
                    DraviRia.ViewModels.BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
                    DraviRia.ViewModels.BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
                }
            };
        }

        /// <summary>
        /// Value 1 replaces the whole page content with a new BaseSubmitUPCInfoContentView, 0
        /// restores the srollview layout, and any other value leaves the content unchanged.
        /// </summary>
        void OnToggleInfoScreen(int value)
        {
            if (value == 1)
            {
                contentView = new BaseSubmitUPCInfoContentView();
                Content = contentView;
            }
            else if (value == 0)
            {
                Content = srollview;
            }
        }
 
        /// <summary>
        /// Back runs DefaultMenuNavigation instead of popping this page; returning true cancels the
        /// default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            DefaultMenuNavigation();
            return true;
        }

        /// <summary>
        /// Reattaches the handler that OnDisappearing removed, so toggling works again when the
        /// page comes back into view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext != null)
            {
                DraviRia.ViewModels.BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
                DraviRia.ViewModels.BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
            }
        }

        /// <summary>
        /// Detached before base.OnDisappearing, so once the page is hidden the static event no
        /// longer calls this page's handler.
        /// </summary>
        protected override void OnDisappearing()
        {
            DraviRia.ViewModels.BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
            base.OnDisappearing();
        }
    }
}
