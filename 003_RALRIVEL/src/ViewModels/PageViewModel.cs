/*
 * Minimal concrete view model that adds only a GetViewModel accessor to BaseViewModel.
 */
using Factories;
using Interfaces;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using Services;

namespace RALRIVEL.ViewModels
{
    public class PageViewModel : BaseViewModel
    {
        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        public PageViewModel()
        {
        }
    }
}
