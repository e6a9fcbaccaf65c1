using Enums;
using Interfaces;

namespace Extensions
{
    /// <summary>
    /// One entry of the side menu: the text shown, the icon name and the MenuType that the root
    /// page navigates by.
    /// </summary>
    public class MenuModel : IMenuModel
    {
        public string Title { get; set; }
        public string Icon { get; set; }
        public MenuType Type { get; set; }
    }
}
