/*
 * Extends IViewModel with GetViewModel, which returns a view model as an untyped object.
 */
using Interfaces;
namespace ViewModels
{
    public interface IWCCViewModel : IViewModel
    {
        object GetViewModel();
    }
}
