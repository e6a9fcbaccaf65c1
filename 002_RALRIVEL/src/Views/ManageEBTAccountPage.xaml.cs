/*
 * Shows a list of EBT cards whose rows are ManageEBTCell views bound to each item, and takes over
 * the hardware back button so it pops or goes to the default menu depending on whether a current
 * user exists.
 */
using Autofac;
using ExtendedViews;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using RALRIVEL.Config;
using RALRIVEL.Interfaces;
using Interfaces;
using RALRIVEL.ViewModels;
using RALRIVEL.Views;
using Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RALRIVEL.Views
{
    public partial class ManageEBTAccountPage : BaseGradientContentPage 
    {
        public ManageEBTAccountPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasNavigationBar(this, true);
            // Each row gets its own cell whose bindable properties read the named properties of
            // the row's item, so these path strings must match the item's property names.
            ManageEBTCardListView.ItemTemplate = new DataTemplate(() =>
             {
                 var Cell = new ManageEBTCell();
                 Cell.SetBinding(ManageEBTCell.EBTCarProperty, "EBTCard");
                 Cell.SetBinding(ManageEBTCell.TagProperty, "Tag");
                 Cell.SetBinding(ManageEBTCell.VerifyProperty, "Verify");
                 Cell.SetBinding(ManageEBTCell.Tag2Property, "Tag2");
                 Cell.SetBinding(ManageEBTCell.DefaultEBTCarProperty, "Defaultcard");
                 Cell.SetBinding(ManageEBTCell.Tag3Property, "Tag3");
                 Cell.SetBinding(ManageEBTCell.NickNameProperty, "NickName");
                 Cell.SetBinding(ManageEBTCell.Tag4Property, "Tag4");
                 return Cell;
             });
            ManageEBTCardListView.ItemSelected += (sender, e) =>
            {
                // Clearing the selection removes the row highlight; the event this raises carries
                // null and sets null again, so it stops there.
                ManageEBTCardListView.SelectedItem = null;
                return;
            };
        }
        protected override bool OnBackButtonPressed()
        {

            // Returning false leaves the press to the platform's default back handling.
            if (CurrentUserSingleton.isAccountRestricted && Device.OS == TargetPlatform.Android)
            {
                return false;
            }
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {                              
                DefaultMenuNavigation();               
            }           
            // True marks the press as handled, so the navigation above replaces the default.
            return true;

        }
        /// <summary>
        /// Null when BindingContext is unset or another type.
        /// </summary>
        public ManageEBTAccountPageViewModel ViewModel => BindingContext as ManageEBTAccountPageViewModel;
    }
}
