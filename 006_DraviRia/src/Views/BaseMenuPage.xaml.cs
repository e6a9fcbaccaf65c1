using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;

namespace DraviRia.Views
{
    /// <summary>
    /// Side menu of the root page: the greeting and the menu list. RootPage handles a selection
    /// through Menu.ItemSelected.
    /// </summary>
    public partial class BaseMenuPage : BaseGradientContentPage
    {
        public BaseMenuPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        public BaseMenuPageViewModel ViewModel => BindingContext as BaseMenuPageViewModel;
    }
}
