/*
 * Applies the settings page's choices when Save runs. It logs the action, writes URL, EffDateCode
 * and the language into the global configuration, stores the language in the application
 * properties and then leaves the page.
 */
using System;
using Interfaces;
using Services;
using Factories;
using DalsaNor.Interfaces;
using SoldaRex.Services;
using Xamarin.Forms;
using DraviRia.ViewModels;
using ViewModels;

namespace RALRIVEL.ViewModels
{
    public class SettingsPageViewModel : BaseSettingsPageViewModel, ISettingsPageViewModel, IViewModel
    {
        public object GetViewModel()
        {
            return this;
        }
        public SettingsPageViewModel(INavigator navigator,
                                     IService service,
                                     IDialogProvider dialogProvider,
                                     IViewFactory viewFactory,
                                     IThemeManager themeManager,
                                     IAnalyticsReport analyticsreport,
                                     IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public SettingsPageViewModel() : base()
        {
        }

        public override void Save()
        {
            _iAnalyticsReport.LogMethodEvent(FaTitle, "OnSaveButtonPress");
            global::Config.BaseConfiguration.LogAppicationAction(_webservice, FaTitle, "OnSaveButtonPress", "", false);
            // The base URL goes to the IConfiguration implementation resolved through
            // DependencyService.
            DependencyService.Get<global::Interfaces.IConfiguration>().ApplicationBaseURL = URL;
            global::Config.BaseConfiguration.EffDateCode = EffDateCode;
            // If _langNum converts to 1, LangNum becomes 1 and SelectedLangIndex becomes 2; the
            // index is always one ahead of the language number.
            global::Config.BaseConfiguration.LangNum = Convert.ToInt16(_langNum);
            SelectedLangIndex = Convert.ToInt16(_langNum) + 1;
            // The stored value is read back from BaseConfiguration._langNum after the assignment
            // above. SavePropertiesAsync then starts writing the properties, and PopAsync returns
            // to the previous page.
            Application.Current.Properties["login.langnum"] = global::Config.BaseConfiguration._langNum;
            Application.Current.SavePropertiesAsync();
            _navigation.PopAsync();
        }
    }
}
