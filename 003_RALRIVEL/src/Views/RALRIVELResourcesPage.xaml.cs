/*
 * Code-behind for the resources page. It exposes its binding context as the RALRIVEL resources
 * view model and replaces the hardware back button with navigation chosen by whether
 * CurrentUserSingleton holds a current user.
 */
using ExtendedViews;
using Interfaces;
using DraviRia.Extensions;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using FFImageLoading.Forms;

namespace RALRIVEL.Views
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class RALRIVELResourcesPage : BaseGradientContentPage
    {
        public RALRIVELResourcesPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }

        public RALRIVELResourcesPageViewModel ViewModel
        {
            get
            {
                // The as cast yields null when the binding context is unset or of another type.
                return BindingContext as RALRIVELResourcesPageViewModel;
            }
        }

        protected override bool OnBackButtonPressed()
        {
            switch (CurrentUserSingleton.Instance.CurrentUser)
            {
                case null:
                    {
                        this._iAppContext.RootNavigation.PopAsync();
                        break;
                    }
                default:
                    {
                        base.DefaultMenuNavigation();
                        break;
                    }
            }

            // Returning true marks the back press as handled, so the platform's default pop never
            // runs alongside the navigation above.
            return true;
        }


    }
}
