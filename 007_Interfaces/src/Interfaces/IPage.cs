/*
 * Joins the IDialogProvider dialog calls with a Xamarin.Forms INavigation handle.
 */
using Xamarin.Forms;

namespace Interfaces
{
    /// <summary>
    /// Page.
    /// </summary>
    public interface IPage : IDialogProvider
    {
        INavigation Navigation { get; }
    }
}
