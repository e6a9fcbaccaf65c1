using System;
using Enums;
using Interfaces;

namespace Interfaces
{
    /// <summary>
    /// A menu entry: its displayed title, its icon name, and the MenuType that identifies it.
    /// </summary>
    public interface IMenuModel
    {
        /// <summary>
        /// The text
        /// </summary>
        /// <value>The title.</value>
        string Title { get; set; }

        /// <summary>
        /// Each global can have a different icon set
        /// </summary>
        /// <value>The icon.</value>
        string Icon { get; set; }

        MenuType Type { get; set; }
    }
}
