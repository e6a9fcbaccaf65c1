using Interfaces;
using ViewModels;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// Base of the app's pages. The platform renderer paints the theme gradient behind the
    /// content; the page keeps the app context for back navigation and tells its view model when
    /// it appears and disappears.
    /// </summary>
    public class BaseGradientContentPage : ContentPage
    {
        protected IAppContext _iAppContext;
        protected IThemeManager _themeManager;

        /// <summary>
        /// Pages built outside the container use the DependencyService app context, which shares
        /// the root page and root navigation with the container's one.
        /// </summary>
        public BaseGradientContentPage() : this(DependencyService.Get<IAppContext>())
        {
        }

        public BaseGradientContentPage(IAppContext iAppContext)
        {
            _iAppContext = iAppContext;
            _themeManager = DependencyService.Get<IThemeManager>();
            if (_themeManager != null)
            {
                BackgroundColor = _themeManager.GradientTopColor;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as IViewModel)?.NavigatedTo();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            (BindingContext as IViewModel)?.NavigatedFrom();
        }

        /// <summary>
        /// Shows the default menu screen (Home unless the app context names another) in the
        /// detail of the root page.
        /// </summary>
        protected async void DefaultMenuNavigation()
        {
            if (_iAppContext?.RootPage != null)
            {
                await _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
            }
        }
    }
}
