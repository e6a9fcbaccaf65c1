using Xamarin.Forms;
using ExtendedViews;
using Interfaces;
using RALRIVEL.ViewModels;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using DraviRia.Extensions;

namespace RALRIVEL.Views
{
	public partial class LessonInitialPage : BaseGradientContentPage
	{

		#region Constructor
		public LessonInitialPage( IAppContext iAppContext)
			:base(iAppContext)
		{

			InitializeComponent ();

			// Setup runs only once a binding context is assigned; a null context skips it.
			BindingContextChanged += ((sender, e) => {
				if(BindingContext!=null){
					// Moves BottomGrid to the front of the stack's drawing order.
					StackViewLayout.RaiseChild(BottomGrid);
					// The blur style applies only on iOS, and the image stays hidden until
					// something shows it.
					blurImage.On<iOS>().UseBlurEffect(BlurEffectStyle.ExtraLight);
					blurImage.IsVisible = false;
				}
			});
		}
		#endregion

		#region ViewModel
		public LessonInitialPageViewModel ViewModel => BindingContext as LessonInitialPageViewModel;
		#endregion

		#region Override Methods
		/// <summary>
		/// The view model reloads the lesson on the "Refresh" message it subscribes to, and clears
		/// its texts on "Cleanup" when the page leaves the screen.
		/// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
			MessagingCenter.Send("Refresh", "LessonInitialPage", "");
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			MessagingCenter.Send("Cleanup", "LessonInitialPageCleanup", "");
		}

		protected override bool OnBackButtonPressed()
		{
			// With no signed-in user, pop back to the login screen; otherwise defer to the view
			// model's back command.
			if (CurrentUserSingleton.Instance.CurrentUser == null)
			{
				//At the unauthorized user screens, clicking back should go back to the login screen
				_iAppContext.RootNavigation.PopAsync();
			}
			else
			{
				ViewModel.BackCommand.Execute(null);
			}


			// Always reports the back press as handled, so the system never applies its own back
			// action.
			return true;
		}
		#endregion
	}
}
