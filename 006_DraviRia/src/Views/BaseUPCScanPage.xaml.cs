/*
 * Handles the UPC scan page, swapping its Content between the XAML scroll view and a
 * BaseSubmitUPCInfoContentView when BaseUPCScanPageViewModel raises its static OnToggleValueChange
 * event. The handler is attached when a binding context is set and on appearing. It is always
 * removed first, so it stays attached at most once, and it is detached on disappearing so the
 * static event does not keep the hidden page alive. Tapping the benefit image opens it in a popup.
 */
using ExtendedViews;
using Extensions;
using Interfaces;
using System;
using Config;
using Enums;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseUPCScanPage : BaseGradientContentPage
    {
        ContentView contentView;
        public BaseUPCScanPage() : base()
		{
			InitializeComponent();
			// This constructor only sets the navigation bar; it skips the accessibility setup that
			// the context constructor does.
			NavigationPage.SetBackButtonTitle(this, "s");
            NavigationPage.SetHasNavigationBar(this, true);
		}

		public BaseUPCScanPage(IAppContext iAppContext) : base(iAppContext)
		{
			InitializeComponent();


			// The buttons are hidden from the accessibility tree, and the images get labels chosen
			// by BaseConfiguration.LangNum.
			AccessibilityEffect.SetInAccessibleTree(EligibleButton, false);
			AccessibilityEffect.SetInAccessibleTree(NotEligibleButton, false);
            AccessibilityEffect.SetAccessibilityLabel(NotEligibleImage, BaseConfiguration.TextNotEligibleImage[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(EligibleImage, BaseConfiguration.TextEligibleImage[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(BenefitItemImage, BaseConfiguration.TextBenefitImage[BaseConfiguration.LangNum]);

            BindingContextChanged += (sender, e) =>
			{
				if (BindingContext != null)
				{
					BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
					BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
				}
			};
		}

		void OnToggleInfoScreen(int value)
		{
			// Value 1 builds a new info view each time and sends the "Refresh" message before
			// showing it; values other than 0 and 1 are ignored.
			if (value == 1)
			{
				contentView = new BaseSubmitUPCInfoContentView();
				MessagingCenter.Send("SubmitUPCPage", "SubmitUPCPage", "Refresh");
				Content = contentView;
			}
			else if (value == 0)
			{
				// The XAML scroll view is held by its field, so it can be put back after the info
				// view has replaced it.
				Content = srollview;
			}
		}


		protected override bool OnBackButtonPressed()
		{
			DefaultMenuNavigation();
			return true;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			if (BindingContext != null)
			{
				BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
				BaseUPCScanPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
			}
		}

		protected override void OnDisappearing()
		{
			BaseUPCScanPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
			base.OnDisappearing();
		}

        private async void BenefitItemImage_Tapped(object sender, EventArgs e)
        {
            // The popup is given the image's current Source.
            PopupImagePage popupImagePage = new PopupImagePage(BenefitItemImage.Source);
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(popupImagePage);
        }
    }
}
