/*
 * Fills the language picker and keeps its selection in step with the settings view model. The
 * first entry describes the device language, with a not-available note when it matches neither of
 * the first two language codes. The listed languages follow it, and the view model moves the
 * selection through a static event.
 */
using ExtendedViews;
using Interfaces;
using DraviRia.ViewModels;
using RALRIVEL.ViewModels;
using Xamarin.Forms;
using Config;

namespace RALRIVEL.Views
{
    public partial class SettingsPage : BaseGradientContentPage
    {
        public SettingsPage(IAppContext iAppContext) : base(iAppContext)
        {
            this.InitializeComponent();

            // A stored language number outside 0 to 1 is reset through LangNum to -1.
            if (BaseConfiguration._langNum < 0 || BaseConfiguration._langNum > 1)
            {
                BaseConfiguration.LangNum = -1;
            }

            int DevLangNum = -1;
            for (int i = 0; i < 2; i++)
            {
                if (BaseConfiguration.DevLang.StartsWith(BaseConfiguration.LangCodeList[i]))
                {
                    DevLangNum = i;
                }
            }

            if (DevLangNum == -1)
                picker.Items.Add(BaseConfiguration.TextDevice[BaseConfiguration.DevLangNum] + ": " + BaseConfiguration.LangList[BaseConfiguration.DevLangNum] + " (" + BaseConfiguration.LangCodeList[BaseConfiguration.DevLangNum] + ") (" + BaseConfiguration.DevLang + " " + BaseConfiguration.TextnotAvail[BaseConfiguration.DevLangNum] + ")");
            else
                picker.Items.Add(BaseConfiguration.TextDevice[BaseConfiguration.DevLangNum] + ": " + BaseConfiguration.LangList[BaseConfiguration.DevLangNum] + " (" + BaseConfiguration.LangCodeList[BaseConfiguration.DevLangNum] + ")");
            for (int i = 0; i < BaseConfiguration.LangList.Length; i++)
            {
                if (!BaseConfiguration.LangCodeList[i].StartsWith("xx"))
                    picker.Items.Add(BaseConfiguration.LangList[i] + " (" + BaseConfiguration.LangCodeList[i] + ")");
                else
                    i = 99;
            }
            DraviRia.ViewModels.BaseSettingsPageViewModel.OnSetPulldownSelection += OnSetPulldownSelection;
        }

        /// <summary>
        /// Index 0 is the device entry, and language i sits at index i + 1.
        /// </summary>
        void OnSetPulldownSelection(int value)
        {
            picker.SelectedIndex = value;
        }
    }
}
