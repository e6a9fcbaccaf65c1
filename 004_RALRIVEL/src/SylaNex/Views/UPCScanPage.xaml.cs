/*
 * Scan page whose content switches between an info content view and the XAML scroll view. The
 * switch is driven by the static OnToggleValueChange event of BaseUPCScanPageViewModel. The
 * handler is attached when a binding context is set or the page appears, and detached on
 * disappearing. Each attach first detaches, so the page never holds more than one subscription.
 */
using Extensions;
using Interfaces;
using RALRIVEL.ViewModels;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ExtendedViews;
using Config;
using DraviRia.Views;

namespace SylaNex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UPCScanPage : ExtendedViews.BaseGradientContentPage
	{
		/// <summary>
		/// This holds the most recent info view. A new one is built every time the toggle value is
		/// 1.
		/// </summary>
		private ContentView contentView;

		/// <summary>
		/// This constructor sets no accessibility labels and no toggle subscription; only the
		/// IAppContext constructor does.
		/// </summary>
		public UPCScanPage()
		{
			InitializeComponent();

			NavigationPage.SetBackButtonTitle(this, "s");
			NavigationPage.SetHasNavigationBar(this, true);
		}

		public UPCScanPage(IAppContext iAppContext) : base(iAppContext)
		{
			InitializeComponent();

			// The buttons are hidden from the accessibility tree, while the images get labels
			// picked by BaseConfiguration.LangNum from per-language text arrays.
			AccessibilityEffect.SetInAccessibleTree(EligibleButton, false);
			AccessibilityEffect.SetInAccessibleTree(NotEligibleButton, false);

			AccessibilityEffect.SetAccessibilityLabel(NotEligibleImage, Config.BaseConfiguration.TextNotEligibleImage[Config.BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(EligibleImage, Config.BaseConfiguration.TextEligibleImage[Config.BaseConfiguration.LangNum]);
			AccessibilityEffect.SetAccessibilityLabel(BenefitItemImage, Config.BaseConfiguration.TextBenefitImage[Config.BaseConfiguration.LangNum]);

			BindingContextChanged += (sender, e) =>
			{
				if (BindingContext != null)
				{
					// Because the event is static, the subscription keeps this page reachable
					// until OnDisappearing removes it.
					BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
					BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
				}
			};
		}

		/// <summary>
		/// Value 1 shows a fresh info view, value 0 restores srollview, and any other value leaves
		/// Content unchanged.
		/// </summary>
		private void OnToggleInfoScreen(int value)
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

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (BindingContext != null)
			{
				// This re-attaches the handler that OnDisappearing removed, so toggling works
				// again after returning to the page.
				BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
				BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
			}
		}

		protected override void OnDisappearing()
		{
			BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;

			base.OnDisappearing();
		}

		protected override bool OnBackButtonPressed()
		{
            // Returning true suppresses the default back pop in favour of the menu navigation.
            DefaultMenuNavigation();
			return true;
		}
	}
}
