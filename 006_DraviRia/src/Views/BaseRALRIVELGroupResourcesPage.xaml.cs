/*
 * Shows a grouped list of resource links and opens the chosen one. Selecting an entry stores its
 * link, with a scheme added where needed, in CurrentUserSingleton.selectedResourceLink. It then
 * runs the view model's ExternalLinkCommand with no parameter, so the command has to read the link
 * from that shared field. The back button pops the root navigation when no current user is set and
 * goes to the default menu otherwise. On platforms other than Android, each group header cell is
 * resized to fit its measured name.
 */
using Extensions;
using Interfaces;
using System;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Xamarin.Forms;
using ExtendedViews;
using Xamarin.Forms.Xaml;
using RALRIVEL.Models.Core;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseRALRIVELGroupResourcesPage : BaseGradientContentPage
    {
		public BaseRALRIVELGroupResourcesPage(IAppContext iAppContext) : base(iAppContext)
		{
			InitializeComponent();


            // A selection stores the link, adds a scheme if needed (a tel: link keeps its own),
            // clears the selection and then runs the external link command.
            resourcelist.ItemSelected += (sender, e) =>
            {
                if (resourcelist.SelectedItem != null)
                {
                    // The cast assumes every list item is a ResourceLinkViewModel; an item of any
                    // other type would throw InvalidCastException here.
                    CurrentUserSingleton.selectedResourceLink = ((ResourceLinkViewModel)resourcelist.SelectedItem).Link;

                    UrlWebViewSource urlWebViewSource = new UrlWebViewSource();
                    urlWebViewSource.Url = CurrentUserSingleton.selectedResourceLink;
                    if (!urlWebViewSource.Url.StartsWith("http://", StringComparison.CurrentCulture) && !urlWebViewSource.Url.StartsWith("https://", StringComparison.CurrentCulture) && !urlWebViewSource.Url.StartsWith("tel:", StringComparison.CurrentCulture))
                    {
                        urlWebViewSource.Url = "http://" + urlWebViewSource.Url;
                    }
                    // The normalized URL is written back, so the shared field holds the link with
                    // its scheme before the command runs.
                    CurrentUserSingleton.selectedResourceLink = urlWebViewSource.Url;

                    // Clearing the selection lets the same row fire again on its next tap; this
                    // assignment raises ItemSelected with a null item, which the check above
                    // ignores.
                    resourcelist.SelectedItem = null;

                    ((BaseRALRIVELGroupResourcesPageViewModel)this.ViewModel).ExternalLinkCommand.Execute(null);
                }
            };

		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
		}



        public BaseRALRIVELGroupResourcesPageViewModel ViewModel =>BindingContext as BaseRALRIVELGroupResourcesPageViewModel;


        protected override bool OnBackButtonPressed()
        {
            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                DefaultMenuNavigation();
            }
            // Returning true marks the back press as handled, so Xamarin.Forms does not also pop
            // the page itself.
            return true;
        }
		private void OnGroupHeaderCellBindingContextChanged(object sender, EventArgs a)
		{
            // On Android the handler returns at once, and the header cell keeps its default
            // height.
            if( Device.RuntimePlatform == "Android" ) {
                return;
            }

			if (sender == null) return;

			ViewCell cell = (ViewCell)sender;

			if (cell == null) return;

			ResourceGroupViewModel group = (ResourceGroupViewModel)cell.BindingContext;
            if (group == null) return;


            Label lblGroupHeader = (Label)cell.View.FindByName("lblGroupHeader");

            if (lblGroupHeader == null)
                return;
            else
            {
                IHelper helper = DependencyService.Get<IHelper>();
                // The height is the measured text height of the group name at the page width and
                // the label's font size, plus 10; a measured height of 40 gives a height of 50.
                cell.Height = helper.MeasureTextSize(group.Name, this.Width, lblGroupHeader.FontSize) + 10.0;
            }
        }
    }
}
