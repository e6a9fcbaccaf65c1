/*
 * A popup that lists benefit redemption details for one date. It uses theme colours for the header
 * and the close button, and it closes only through the close button.
 */
using System;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core;
using Interfaces;
using Rg.Plugins.Popup.Extensions;

namespace DraviRia.Views
{
	public partial class BaseRedemptionBenefitDetailsPage : Rg.Plugins.Popup.Pages.PopupPage
	{
        private readonly IThemeManager _themeManager;

		public BaseRedemptionBenefitDetailsPage(string selectedDate, ObservableCollection<MobileBenefitRedemptionDetails> detailsData, IThemeManager themeManager)
		{

			InitializeComponent();
            _themeManager = themeManager;
            ListViewGridHeader.BackgroundColor = themeManager.DarkButtonEnabledBackgroundColor;
			CloseButton.BackgroundColor = themeManager.DarkButtonEnabledBackgroundColor;
			CloseButton.TextColor = themeManager.DarkButtonTextColor;
            // Tapping outside the popup does not close it, so the close button is the only way
            // out.
            this.CloseWhenBackgroundIsClicked = false;
            // The header labels are filled from the first item only when there is data. With a
            // null or empty collection, the labels keep their XAML text.
            if (detailsData != null && detailsData.Count > 0)
            {
                descriptionLabel.Text = detailsData[0].VendorName ?? "";

                dateLabel.Text = selectedDate;
            }

			// The list is bound even when the collection is null or empty.
			itemsListView.ItemsSource = detailsData;
		}

		async void OnCloseButtonClicked(object sender, EventArgs e)
		{
			await Navigation.PopPopupAsync();
		}

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises ItemSelected again with a null item, and this type
            // check skips that second call.
            if (e.SelectedItem is MobileBenefitRedemptionDetails)
            {
                ((ListView)sender).SelectedItem = null;
            }
        }
	}
}
