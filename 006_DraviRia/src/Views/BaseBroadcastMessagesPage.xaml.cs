using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Xamarin.Forms;

namespace DraviRia.Views
{
    /// <summary>
    /// Notifications page: the broadcast messages of the signed-in user, newest as the server
    /// sends them.
    /// </summary>
    public partial class BaseBroadcastMessagesPage : BaseGradientContentPage
    {
        public BaseBroadcastMessagesPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            // Messages are read only; a tapped row does not stay selected.
            messages.ItemSelected += (sender, e) =>
            {
                ((ListView)sender).SelectedItem = null;
            };
        }

        public BaseBroadcastMessagesPageViewModel ViewModel => BindingContext as BaseBroadcastMessagesPageViewModel;

        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                DefaultMenuNavigation();
            }
            return true;
        }
    }
}
