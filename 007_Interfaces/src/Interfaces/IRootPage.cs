using System.Threading.Tasks;
using Enums;

namespace Interfaces
{
    /// <summary>
    /// Root page.
    /// </summary>
    public interface IRootPage
    {
        /// <summary>
        /// Configure the detail page.
		/// </summary>
		void ConfigureDetailPageAsync();
        /// <summary>
        /// Raises the toggle menu event.
        /// </summary>
        void OnToggleMenu();
        /// <summary>
        /// Navigates to the menu page async.
        /// </summary>
        /// <returns>The to menu page async.</returns>
        /// <param name="menuType">Menu type.</param>
        Task NavigateToMenuPageAsync(MenuType menuType);
    }
}
