using Config;
using Core;
using Xamarin.Forms;
using DraviRia.Extensions;
using RALRIVEL.ViewModels;
using Interfaces;
using ExtendedViews;

namespace RALRIVEL.Views
{
    /// <summary>
    /// Card choice after sign-in when the account has verified cards but no default one. A tapped
    /// card becomes the chosen default (the view model listens for "EBTCardSelected"), Proceed
    /// makes it the session's card; the fields below verify a card with its birth date and ZIP.
    /// </summary>
    public partial class EBTCardSelectPage : BaseGradientContentPage
    {
        public EBTCardSelectPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);

            var config = DependencyService.Get<BaseConfiguration>();
            AccessibilityEffect.SetAccessibilityLabel(EBTCardNo, config.GetTexteRALRIVELCardNumber()[BaseConfiguration.LangNum]);

            // Each row shows the card number and its nickname.
            EBTCardListView.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new TextCell();
                cell.SetBinding(TextCell.TextProperty, "EBTCard");
                cell.SetBinding(TextCell.DetailProperty, "NickName");
                return cell;
            });
            EBTCardListView.ItemSelected += (sender, e) =>
            {
                // The view model rebuilds the list with the tapped card as the default one.
                if (e.SelectedItem is MobileAllAccounts card)
                {
                    MessagingCenter.Send<string, string>("EBTCardSelect", "EBTCardSelected", card.EBTCard);
                }
            };
        }

        /// <summary>
        /// Null when the binding context is not an EBTCardSelectPageViewModel.
        /// </summary>
        public EBTCardSelectPageViewModel ViewModel => BindingContext as EBTCardSelectPageViewModel;
    }
}
