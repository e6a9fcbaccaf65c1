/*
 * Declares navigation driven by view models. Pushes, on the stack or modal, take either a view
 * model type or an instance and return a TViewModel, and pops return an IViewModel.
 */
using System;
using System.Threading.Tasks;
using ViewModels;

namespace Services
{
    public interface INavigator
    {
        Task<IViewModel> PopAsync();
        Task<IViewModel> PopModalAsync();
        Task PopToRootAsync();
        /// <summary>
        /// The optional action receives the TViewModel. Its default is null, so a push needs no
        /// setup step.
        /// </summary>
        Task<TViewModel> PushAsync<TViewModel>(Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel;
        Task<TViewModel> PushAsync<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModel;
        Task<TViewModel> PushModalAsync<TViewModel>(Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel;
        Task<TViewModel> PushModalAsync<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModel;
        /// <summary>
        /// Takes the two pages under the page shown now off the navigation stack.
        /// </summary>
        void RemoveTwoPage(Xamarin.Forms.Page page);
    }
}
