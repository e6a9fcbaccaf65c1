using System;
using System.Threading.Tasks;
using Interfaces;
using Xamarin.Forms;

namespace Views
{
    /// <summary>
    /// Stands for the page shown now: every call asks the delegate for the current page (the
    /// visible page of the detail of the menu page when there is one), so the single instance
    /// follows navigation.
    /// </summary>
    public class PageProxy : IPage
    {
        private readonly Func<Page> _page;

        public PageProxy(Func<Page> page)
        {
            _page = page;
        }

        public INavigation Navigation
        {
            get
            {
                return _page().Navigation;
            }
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _page().DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _page().DisplayAlert(title, message, accept, cancel);
        }

        /// <summary>
        /// The alert has the same two answers as DisplayAlert; pages have no icon slot in their
        /// alerts.
        /// </summary>
        public Task<bool> DisplayAlertWithIcon(string title, string message, string accept, string cancel)
        {
            return _page().DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return _page().DisplayActionSheet(title, cancel, destruction, buttons);
        }
    }
}
