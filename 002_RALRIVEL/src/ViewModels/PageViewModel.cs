/*
 * Page view model inheriting BaseViewModel that exposes itself through the IWCCViewModel contract.
 */
using Config;

using ViewModels;
using DraviRia.Extensions;
using DraviRia.ViewModels;

namespace RALRIVEL.ViewModels
{
    public class PageViewModel : BaseViewModel, IWCCViewModel
    {
        #region Public Methods and Operators

        /// <summary>
        /// Returns this same instance, not a copy or wrapper.
        /// </summary>
        public object GetViewModel()
        {
            return this;
        }
        #endregion


    }
}
