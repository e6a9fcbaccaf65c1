/*
 * Minimal view model over BaseViewModel that adds only GetViewModel, returning itself through
 * IViewModel.
 */
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class PageViewModel : BaseViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }
        public PageViewModel() : base()
        {

        }
    }
}
