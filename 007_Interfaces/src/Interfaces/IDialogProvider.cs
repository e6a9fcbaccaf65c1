using System.Threading.Tasks;

namespace Interfaces
{
    /// <summary>
    /// Dialog provider.
    /// </summary>
    public interface IDialogProvider
    {
        /// <summary>
        /// Shows a dialog alert.
        /// </summary>
        Task DisplayAlert(string title, string message, string cancel);
        /// <summary>
        /// Shows a dialog alert with two options.
        /// </summary>
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
        /// <summary>
        /// Shows a dialog alert with an icon.
        /// </summary>
        Task<bool> DisplayAlertWithIcon(string title, string message, string accept, string cancel);
        /// <summary>
        /// Shows an action sheet from the bottom of the screen.
        /// </summary>
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }
}
