using System;
using System.Collections.Generic;
using Autofac;
using ViewModels;
using Xamarin.Forms;

namespace Factories
{
    /// <summary>
    /// Builds pages from the Autofac container: each registered view model type maps to one page
    /// type, and the resolved view model becomes the page's BindingContext.
    /// </summary>
    public class ViewFactory : IViewFactory
    {
        private readonly IDictionary<Type, Type> _map = new Dictionary<Type, Type>();
        private readonly IComponentContext _componentContext;

        public ViewFactory(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        /// <summary>
        /// A later registration for the same view model replaces the earlier one.
        /// </summary>
        public void Register<TViewModel, TView>()
            where TViewModel : class, IViewModel
            where TView : Page
        {
            _map[typeof(TViewModel)] = typeof(TView);
        }

        public Page Resolve<TViewModel>(Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel
        {
            TViewModel viewModel;
            return Resolve<TViewModel>(out viewModel, setStateAction);
        }

        /// <summary>
        /// The view model comes from the container (single instances are shared), setStateAction
        /// runs on it, then the page is created and bound to it.
        /// </summary>
        public Page Resolve<TViewModel>(out TViewModel viewModel, Action<TViewModel> setStateAction = null) where TViewModel : class, IViewModel
        {
            viewModel = _componentContext.Resolve<TViewModel>();
            setStateAction?.Invoke(viewModel);
            return Resolve(viewModel);
        }

        /// <summary>
        /// Binds the page registered for the view model's type to the given instance.
        /// </summary>
        public Page Resolve<TViewModel>(TViewModel viewModel) where TViewModel : class, IViewModel
        {
            Type viewType;
            if (!_map.TryGetValue(typeof(TViewModel), out viewType))
            {
                throw new InvalidOperationException("No page is registered for " + typeof(TViewModel).Name);
            }
            var view = (Page)_componentContext.Resolve(viewType);
            view.BindingContext = viewModel;
            return view;
        }
    }
}
