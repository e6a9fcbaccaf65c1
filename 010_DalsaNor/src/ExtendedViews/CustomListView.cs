using System;
using Xamarin.Forms;

namespace ExtendedViews
{
    /// <summary>
    /// List view whose platform renderer scrolls it one row down or up when the page raises
    /// ScrollDown or ScrollUp.
    /// </summary>
    public class CustomListView : ListView
    {
        public event EventHandler ScrollDown;
        public event EventHandler ScrollUp;

        /// <summary>
        /// Asks the renderer to scroll down.
        /// </summary>
        public void OnScrollDown()
        {
            ScrollDown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the renderer to scroll up.
        /// </summary>
        public void OnScrollUp()
        {
            ScrollUp?.Invoke(this, EventArgs.Empty);
        }
    }
}
