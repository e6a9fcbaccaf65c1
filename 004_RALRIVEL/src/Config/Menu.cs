/*
 * Builds the menu by running the base menu generation and then inserting entries for document
 * upload and resource links. A nutrition-education entry is added only when the resolved
 * IConfiguration enables it.
 */
using System;
using Config;
using Enums;
using Extensions;
using Interfaces;
using Xamarin.Forms;

namespace RALRIVEL.Config
{
    public class Menu : BaseMenu, IMenu
    {
        public Menu() : base()
        {

        }

        /// <summary>
        /// Generate Menu for Not Authenticated Customer
        /// </summary>
        public new void GenerateMenu()
        {
            // Each Insert at Count - 1 places its item just before the current last entry. The
            // base menu's final item therefore stays last, and the added items keep the order in
            // which they are inserted.
            base.GenerateMenu();

            this.Insert(this.Count - 1, new MenuModel() { Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum], Icon = BaseConfiguration.UploadDocumentsURL, Type = MenuType.UploadDocuments });
            this.Insert(this.Count - 1, new MenuModel() { Title = BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum], Icon = "menu_web.png", Type = MenuType.WICRESOURCES });
           
            if (DependencyService.Get<IConfiguration>().EnableNutritionEducation)
            {
                this.Insert(this.Count - 1, new MenuModel() { Title = BaseConfiguration.TextNutritionEducation[BaseConfiguration.LangNum], Icon = "menu_nutritioneducation.png", Type = MenuType.NutritionEducation });
            }
        }
    }
}
