using System.Threading.Tasks;
using Interfaces;

namespace Services
{
    /// <summary>
    /// Shows alerts and action sheets on the page shown now.
    /// </summary>
    public class DialogService : IDialogProvider
    {
        private readonly IPage _page;

        public DialogService(IPage page)
        {
            // Every method forwards its arguments unchanged to this page and returns the page's
            // task. A null page fails only at the first call.
            _page = page;
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _page.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _page.DisplayAlert(title, message, accept, cancel);
        }

        public Task<bool> DisplayAlertWithIcon(string title, string message, string accept, string cancel)
        {
            return _page.DisplayAlertWithIcon(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return _page.DisplayActionSheet(title, cancel, destruction, buttons);
        }
    }
}
