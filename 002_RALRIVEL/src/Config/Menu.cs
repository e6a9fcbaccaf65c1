/*
 * Builds the side menu: the base class supplies its entries, then this app's items are spliced in,
 * each titled by the current language index, with an icon and menu type.
 */
using Config;
using Extensions;
using Interfaces;
using System;
using DraviRia.Extensions;

namespace RALRIVEL.Config
{
    public class Menu : global::Config.BaseMenu, IMenu
    {
        public Menu() { }
        /// <summary>
        /// Hides, not overrides, the base method via new, so only calls through a Menu reference
        /// add these items.
        /// </summary>
        public new void GenerateMenu()
        {
            base.GenerateMenu();

            this.Insert(1, new MenuModel { Title = BaseConfiguration.TextManageEBTAccount[BaseConfiguration.LangNum], Icon = "menu_feedback.png", Type = Enums.MenuType.ManageEBTAccount });

            // Count - 1 inserts just before the last base entry, keeping it last: [A, B, C]
            // becomes [A, B, W, C], then [A, B, W, S, C].
            this.Insert(this.Count - 1, new MenuModel { Title = BaseConfiguration.TextWillow[BaseConfiguration.LangNum], Icon = "menu_willow.png", Type = Enums.MenuType.WILLOW });

            this.Insert(this.Count - 1, new MenuModel { Title = BaseConfiguration.TextSignatures[BaseConfiguration.LangNum], Icon = "signature_1.png", Type = Enums.MenuType.SIGNATURES });
            if (DraviRia.Extensions.CurrentUserSingleton.Instance.CurrentUser.UserLoginType == Enums.UserLoginType.WCCMOBILE)
            {
                this.Insert(this.Count - 1, new MenuModel { Title = BaseConfiguration.TextDocuments[BaseConfiguration.LangNum], Icon = "menu_documents.png", Type = Enums.MenuType.Documents });
            }

            this.Insert(this.Count - 1, new MenuModel { Title = BaseConfiguration.TextResourceLinks[BaseConfiguration.LangNum], Icon = "menu_web.png", Type = Enums.MenuType.WICRESOURCES });

            this.Insert(this.Count - 1, new MenuModel { Title = BaseConfiguration.TextUploadDocument[BaseConfiguration.LangNum], Icon = BaseConfiguration.UploadDocumentsURL, Type = Enums.MenuType.UploadDocuments });
        }
    }
}
