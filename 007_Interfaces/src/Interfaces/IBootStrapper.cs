/*
 * Declares the root navigation and root page, plus a rebuild of the app driven by login state.
 */
using Xamarin.Forms;

namespace Interfaces
{
    public interface IBootStrapper
    {
        NavigationPage RootNavigation { get; set; }
        Page RootPage { get; set; }

        void RebaseApplication(bool IsLoggedIn);
    }
}
