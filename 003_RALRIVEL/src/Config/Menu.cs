/*
 * Builds the side menu as a DependencyService service: it runs the base menu generation, then
 * inserts extra entries just before the last one, two of them only when a configuration flag is
 * on.
 */
using System;
using Config;
using Xamarin.Forms;
using Interfaces;
using Extensions;
using Enums;

[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Config.Menu))]
namespace RALRIVEL.Config
{
    public class Menu : BaseMenu, IMenu
    {
        public Menu() : base()
        {
        }

        /// <summary>
        /// Hides the base method with new; because the class lists IMenu again, calls through IMenu
        /// reach this version, while calls on a BaseMenu reference reach the base one.
        /// </summary>
        public new void GenerateMenu()
        {
            base.GenerateMenu();

            var ralrivelConfig = DependencyService.Get<IConfiguration>(DependencyFetchTarget.GlobalInstance);

            // Each insert goes at Count - 1, so base [A, Last] becomes [A, Resources, Nutrition,
            // IBCLC, Last] when both flags are on.
            Insert(Count - 1, new MenuModel() { Title = BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum], Icon = "menu_web.png", Type = MenuType.WICRESOURCES });

            if (ralrivelConfig.EnableNutritionEducation)
            {
                Insert(Count - 1, new MenuModel() { Title = BaseConfiguration.TextNutritionEducation[BaseConfiguration.LangNum], Icon = "menu_nutritioneducation.png", Type = MenuType.NutritionEducation });
            }
            if (ralrivelConfig.EnableIBCLC)
            {
                Insert(Count - 1, new MenuModel() { Title = BaseConfiguration.TextIBCLC[BaseConfiguration.LangNum], Icon = "menu_nutritioneducation.png", Type = MenuType.IBCLC });
            }
        }
    }

}
