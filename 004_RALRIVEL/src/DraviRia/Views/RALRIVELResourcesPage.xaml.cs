/*
 * Code-behind for the resource links page. Each list item is shown as a RALRIVELResourceCell bound
 * to the item's Message, Tag and Link and to a hyperlink colour. A tap clears the selection and
 * hands the item to the view model's _resourceClickHandler. Back navigation goes to the root stack
 * or the menu, depending on whether a user is signed in.
 */
using DalsaNor;
using DraviRia.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BaseRALRIVELResourcesPage : ExtendedViews.BaseGradientContentPage
	{
		public BaseRALRIVELResourcesPage(Interfaces.IAppContext iAppContext) : base(iAppContext)
		{
			InitializeComponent();
			// The template factory runs once per visible cell, and the bindings resolve against
			// each row's item.
			resourceLinksList.ItemTemplate = new DataTemplate(() =>
			{
				var cell = new ExtendedViews.RALRIVELResourceCell();
				cell.SetBinding(ExtendedViews.RALRIVELResourceCell.TextProperty, "Message");
				cell.SetBinding(ExtendedViews.RALRIVELResourceCell.DetailProperty, "Tag");
				cell.SetBinding(ExtendedViews.RALRIVELResourceCell.DetailProperty2, "Link");
				cell.SetBinding(ExtendedViews.RALRIVELResourceCell.ColorProperty, "ThemeManager.HyperLinkColor");
				return cell;
			});

			resourceLinksList.HasUnevenRows = true;
			resourceLinksList.ItemSelected += (sender, e) => {
				// Setting SelectedItem to null fires ItemSelected again. This null check stops
				// that second call from reaching the handler.
				if (resourceLinksList.SelectedItem != null)
				{
					var selectedItem = (global::Extensions.RALRIVELResourcesLinkModel)resourceLinksList.SelectedItem;
					// Clearing the selection before calling the handler lets the same row be
					// tapped again.
					resourceLinksList.SelectedItem = null;
					ViewModel._resourceClickHandler(selectedItem);
				}
			};
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			acitivityCommand.Command.Execute(null);
		}

		/// <summary>
		/// This is null when BindingContext is not a RALRIVELResourcesPageViewModel. In that case
		/// the item handler call on selection would throw.
		/// </summary>
		public RALRIVEL.ViewModels.RALRIVELResourcesPageViewModel ViewModel => BindingContext as RALRIVEL.ViewModels.RALRIVELResourcesPageViewModel;

        protected override bool OnBackButtonPressed()
        {
            // Returning true stops the platform's default back pop. The navigation calls are
            // started without being awaited.
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else {
                _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
            }
            return true;
        }
	}
}
