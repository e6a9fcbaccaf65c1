/*
 * Declares the two callbacks an object gets when navigation arrives or leaves.
 */
using Xamarin.Forms;

namespace Interfaces
{
    public interface INavigationAware
    {
        void NavigatedTo();
        void NavigatedFrom();
    }
}
