/*
 * Sets up the language picker on the settings page and keeps its selection in step with the view
 * model. The constructor adds a first entry for the device language, then one entry per configured
 * language until it reaches a code starting with "xx". While the page is visible it listens to the
 * static BaseSettingsPageViewModel.OnSetPulldownSelection event, through which the view model sets
 * the picker's index.
 */
using System;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using Enums;
using Xamarin.Forms.Internals;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Config;
using DraviRia.Resx;
using Interfaces;
using ExtendedViews;
namespace DraviRia.Views
{
    public partial class BaseSettingsPage : BaseGradientContentPage
    {

        public BaseSettingsPageViewModel ViewModel
        {
            get { return BindingContext as BaseSettingsPageViewModel; }
        }

        public BaseSettingsPage(IAppContext iAppContext) : base(iAppContext)
        {

            InitializeComponent();

            #region FormsDotNet2341
            // A stored language index outside 0 to 2 resets LangNum to -1.
            if (global::Config.BaseConfiguration._langNum < 0 || global::Config.BaseConfiguration._langNum > 2)
            {
                global::Config.BaseConfiguration.LangNum = -1;
            }

            var langCodeNum = -1;
            // Checks the first three language codes for one that DevLang starts with. The last
            // match wins, and langCodeNum stays -1 when none matches.
            for (var i = 0; i < 3; i++)
            {
                if (Config.BaseConfiguration.DevLang.StartsWith(global::Config.BaseConfiguration.LangCodeList[i]))
                {
                    langCodeNum = i;
                }
            }

            // The device entry is always picker index 0. When no code matches, it also shows
            // DevLang and the "not available" text; both variants read their texts at DevLangNum.
            if (langCodeNum == -1)
            {
                picker.Items.Add(Config.BaseConfiguration.TextDevice[Config.BaseConfiguration.DevLangNum] + ": "
                    + Config.BaseConfiguration.LangList[Config.BaseConfiguration.DevLangNum] + " ("
                    + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.DevLangNum] + ") "
                    + "(" + Config.BaseConfiguration.DevLang + " " + Config.BaseConfiguration.TextnotAvail[Config.BaseConfiguration.DevLangNum] + ")");
            }
            else
            {
                picker.Items.Add(Config.BaseConfiguration.TextDevice[Config.BaseConfiguration.DevLangNum] + ": "
                        + Config.BaseConfiguration.LangList[Config.BaseConfiguration.DevLangNum] + " ("
                        + Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.DevLangNum] + ")");
            }

            for (var i = 0; i < Config.BaseConfiguration.LangList.Length; i++)
            {
                // A code starting with "xx" ends the list: setting i to 99 stops the loop, so no
                // later entry is added. Picker index i+1 therefore matches LangList[i] for every
                // entry that is added.
                if (!Config.BaseConfiguration.LangCodeList[i].StartsWith("xx"))
                {
                    picker.Items.Add(Config.BaseConfiguration.LangList[i] + " (" + Config.BaseConfiguration.LangCodeList[i] + ")");
                }
                else
                {
                    i = 99;
                }

            }
            #endregion

        }



        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is attached on every appearance and detached again in OnDisappearing.
            BaseSettingsPageViewModel.OnSetPulldownSelection += OnSetPulldownSelection;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The event is static, so a subscription left behind would keep this page referenced
            // and update a picker that is no longer on screen.
            BaseSettingsPageViewModel.OnSetPulldownSelection -= OnSetPulldownSelection;
        }

        private void DisplayBiometricsNotConfiguredAlert()
        {
            ViewModel.DisplayBiometricsNotConfiguredAlert.Execute(null);


        }

        ////Fire the Action at BaseSettingsPageViewModel to Selection
        void OnSetPulldownSelection(int value)
        {
            // The value is a picker index: 0 is the device-language entry, and 1 onward are the
            // listed languages.
            picker.SelectedIndex = value;
        }
    }
}
