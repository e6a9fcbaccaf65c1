/*
 * Code-behind for an onboarding view that only loads its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
	public partial class OnboardingView : ContentView
	{
		public OnboardingView()
		{
			InitializeComponent();
		}
	}
}
