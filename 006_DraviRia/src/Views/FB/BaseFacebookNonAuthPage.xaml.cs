using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;
using Xamarin.Forms;

namespace DraviRia.Views.FB
{
    /// <summary>
    /// Facebook sign-in page: shows the view model's sign-in address in a web view; back and
    /// cancel go through the view model's commands.
    /// </summary>
    public partial class BaseFacebookNonAuthPage : BaseGradientContentPage
    {
        public BaseFacebookNonAuthPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        public BaseFacebookNonAuthPageViewModel ViewModel => BindingContext as BaseFacebookNonAuthPageViewModel;

        protected override bool OnBackButtonPressed()
        {
            ViewModel?.HardwareBackButtonCommand.Execute(null);
            return true;
        }
    }
}
