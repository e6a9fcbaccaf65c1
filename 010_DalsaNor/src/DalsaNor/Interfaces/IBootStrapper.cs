/*
 * Gives read-write access to the app's root NavigationPage and root Page.
 */
using Xamarin.Forms;

namespace DalsaNor.Interfaces
{
    public interface IBootStrapper
    {
        NavigationPage RootNavigation { get; set; }
        Page RootPage { get; set; }
    }
}
