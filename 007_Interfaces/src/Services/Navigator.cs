using System;
using System.Linq;
using System.Threading.Tasks;
using Factories;
using Interfaces;
using ViewModels;
using Xamarin.Forms;

namespace Services
{
    /// <summary>
    /// Navigates by view model: the view factory builds the page bound to the view model, and
    /// the navigation of the page shown now (the detail of the menu page when there is one)
    /// pushes or pops it.
    /// </summary>
    public class Navigator : INavigator
    {
        private readonly IPage _page;
        private readonly IViewFactory _viewFactory;

        public Navigator(IPage page, IViewFactory viewFactory)
        {
            _page = page;
            _viewFactory = viewFactory;
        }

        private INavigation Navigation
        {
            get
            {
                return _page.Navigation;
            }
        }

        public async Task<IViewModel> PopAsync()
        {
            Page view = await Navigation.PopAsync();
            return view?.BindingContext as IViewModel;
        }

        public async Task<IViewModel> PopModalAsync()
        {
            Page view = await Navigation.PopModalAsync();
            return view?.BindingContext as IViewModel;
        }

        public async Task PopToRootAsync()
        {
            await Navigation.PopToRootAsync();
        }

        public async Task<TViewModel> PushAsync<TViewModel>(Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel
        {
            TViewModel viewModel;
            var view = _viewFactory.Resolve<TViewModel>(out viewModel, setStateAction);
            await Navigation.PushAsync(view);
            return viewModel;
        }

        public async Task<TViewModel> PushAsync<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModel
        {
            var view = _viewFactory.Resolve(viewModel);
            await Navigation.PushAsync(view);
            return viewModel;
        }

        public async Task<TViewModel> PushModalAsync<TViewModel>(Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel
        {
            TViewModel viewModel;
            var view = _viewFactory.Resolve<TViewModel>(out viewModel, setStateAction);
            await Navigation.PushModalAsync(view);
            return viewModel;
        }

        public async Task<TViewModel> PushModalAsync<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModel
        {
            var view = _viewFactory.Resolve(viewModel);
            await Navigation.PushModalAsync(view);
            return viewModel;
        }

        /// <summary>
        /// Takes the two pages under the page shown now off the stack, so that going back skips
        /// them; the root page always stays. The page passed in is the page the flow returns to
        /// later (it is built anew then), so it is not looked up here.
        /// </summary>
        public void RemoveTwoPage(Page page)
        {
            var stack = Navigation.NavigationStack.ToList();
            // Index 0 is the root and the last index is the page shown now.
            for (int i = stack.Count - 2; i > 0 && i >= stack.Count - 3; i--)
            {
                Navigation.RemovePage(stack[i]);
            }
        }
    }
}
