/*
 * Handles the document upload page, switching Content between the XAML GridView and a
 * BaseUploadDocumentInfoPage. The switch happens when the view model's static OnToggleValueChange
 * event fires, and the handler is attached and detached with the same remove-then-add pattern used
 * on appearing and disappearing. The back button uses the static BaseConfiguration.IsNextPage flag
 * as a two-step toggle.
 */
using ExtendedViews;
using Extensions;
using Interfaces;
using Newtonsoft.Json;
using Config;
using Enums;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseUploadDocumentPage : BaseGradientContentPage
    {
        Grid grid;
        int t;
        ContentView contentView;
        CustomPicker docTypePicker;

        DraviRia.ViewModels.BaseUploadDocumentsPageViewModel ViewModel => BindingContext as DraviRia.ViewModels.BaseUploadDocumentsPageViewModel;
        public BaseUploadDocumentPage(IAppContext appContext) : base(appContext)
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetBackButtonTitle(this, "");
            BindingContextChanged += (sender, e) =>
            {
                if (BindingContext != null)
                {
                    BaseUploadDocumentsPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
                    BaseUploadDocumentsPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
                }
            };


        }
        public BaseUploadDocumentPage()
        {

        }



        void OnSetPulldownSelection(int value)
        {
            // In a Xamarin.Forms Picker, an index of -1 clears the selection.
            picker.SelectedIndex = value;
        }
        void OnToggleInfoScreen(int value)
        {
            if (value == 1)
            {
                // A new info view is created on every toggle to 1, so no state from an earlier
                // visit is kept.
                contentView = new BaseUploadDocumentInfoPage();
                Content = contentView;
            }
            else if (value == 0)
            {
                // The view model is put back on step 1 before GridView is restored.
                ViewModel.IsStep1 = true;
                Content = GridView;

            }
        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (BindingContext != null)
            {
                BaseUploadDocumentsPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
                BaseUploadDocumentsPageViewModel.OnToggleValueChange += OnToggleInfoScreen;
            }
        }
        protected override void OnDisappearing()
        {

            BaseUploadDocumentsPageViewModel.OnToggleValueChange -= OnToggleInfoScreen;
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // Trace with a user set: the first press (flag false) sets the flag and shows the info
            // screen, and the next press (flag true) goes to the menu and clears the flag.
            if( CurrentUserSingleton.Instance.CurrentUser ==null ) {
                _iAppContext.RootNavigation.PopAsync();
            } else if( BaseConfiguration.IsNextPage ) {
                DefaultMenuNavigation();
                BaseConfiguration.IsNextPage = false;
            } else {
                BaseConfiguration.IsNextPage = true;
                OnToggleInfoScreen(1);
            }
            // Returning true stops the default pop in every branch.
            return true;
        }
    }
}
