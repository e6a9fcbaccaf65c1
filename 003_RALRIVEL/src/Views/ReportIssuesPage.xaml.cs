/*
 * Code-behind for the issue-report page: it labels each control for screen readers, fills the
 * yes/no picker, and pushes picker choices into the view model as index strings. The issue-type
 * and login-type pickers write their selected index to the view model, and clearing the issue
 * picker asks the view model to reload issue types. The note editor is capped at 300 characters
 * and shows the remaining count as the user types. Back presses are handled here as on the
 * registration page.
 */
using System;

using ExtendedViews;
using Interfaces;

using RALRIVEL.ViewModels;
using DraviRia.Extensions;
using DraviRia.Extensions.Views;
using DraviRia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RALRIVEL.Views
{
    using Config = global::Config;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReportIssuesPage : BaseGradientContentPage
    {
        /// <summary>
        /// Read through an as cast, so it is null when the binding context is of another type.
        /// </summary>
        private BaseReportIssuesPageViewModel ViewModel => BindingContext as ReportIssuesPageViewModel;

        public ReportIssuesPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);
            var _configuration = DependencyService.Get<IConfiguration>();

            AccessibilityEffect.SetAccessibilityLabel(TextIssueType, Config.BaseConfiguration.TextSelect[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextSelectIssueType[Config.BaseConfiguration.LangNum] );
            AccessibilityEffect.SetAccessibilityLabel(pickerReportList, Config.BaseConfiguration.TextSelectIssueType[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(LogInType, Config.BaseConfiguration.TextSelect[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextLoginType[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(pickerLoginTypeList, Config.BaseConfiguration.TextLoginType[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(lblFamilyIdClientID, Config.BaseConfiguration.TextFamilyorClientID[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(FamilyID, Config.BaseConfiguration.TextFamilyorClientID[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(lblLogin, Config.BaseConfiguration.TextAppUName[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(LoginId, Config.BaseConfiguration.TextEnter[Config.BaseConfiguration.LangNum] + Config.BaseConfiguration.TextAppUName[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(additionalNote, Config.BaseConfiguration.TextReportIssue[Config.BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(btnSubmitReport, Config.BaseConfiguration.TextSelect[Config.BaseConfiguration.LangNum]+Config.BaseConfiguration.TextSubmit[Config.BaseConfiguration.LangNum]);

            // Items are cleared before the localized Yes and No are added, so the picker ends with
            // those two entries in that order.
            if (pickerUserSelectedReportList != null && pickerUserSelectedReportList.Items != null)
                pickerUserSelectedReportList.Items.Clear();

            pickerUserSelectedReportList.Items.Add(Config.BaseConfiguration.TextYes[Config.BaseConfiguration.LangNum]);
            pickerUserSelectedReportList.Items.Add(Config.BaseConfiguration.TextNo[Config.BaseConfiguration.LangNum]);
        }

       
        /// <summary>
        /// A SelectedIndex of -1 means nothing is selected, and the issue types are then fetched
        /// again. Otherwise the index itself is stored as a string, so the third entry becomes "2".
        /// </summary>
        void OnPickerIssueListChanged(object sender, EventArgs args)
        {
            var picker = (Picker)sender;

            if (picker.SelectedIndex != -1)
            {
                if (BindingContext != null)
                {
                    ViewModel.SelectedIssueID = picker.SelectedIndex.ToString();
                }
            }
            else {
                ViewModel.GetIssuesTypes();
            }
        }

        /// <summary>
        /// Stores the login-type index as a string in the same way; a cleared selection is ignored.
        /// </summary>
        void OnPickerLoginChanged(object sender, EventArgs args)
        {
            var picker = (Picker)sender;

            if (picker.SelectedIndex != -1)
            {
                if (BindingContext != null)
                {
                    ViewModel.SelectedLoginIndex = picker.SelectedIndex.ToString();
                }
            }
        }

        private void additionalNote_TextChanged(object sender, TextChangedEventArgs e)
        {
            errorMessage.IsVisible = false;
            string txt = additionalNote.Text;

            // An empty note only sets the maximum-length hint, such as "( <text> : 300)", and
            // returns with the message still hidden, since IsVisible was set false above.
            if (txt.Length == 0)
            {
                errorMessage.Text = "( " + Config.BaseConfiguration.TextFeedbackDescriptionMaximumAllowedText[Config.BaseConfiguration.LangNum] + " : 300)";
                return;
            }

            //remove additional char
            if (txt.Length > 300)
            {
                // Drops only the last character, so text that reaches 301 after one keystroke is
                // cut back to 300. Assigning Text raises this handler again with the shortened
                // text.
                txt = txt.Remove(txt.Length - 1);
                additionalNote.Text = txt;
            }

            // The remaining count comes from the editor's current text, so 250 characters shows
            // 50.
            errorMessage.Text = string.Format("{0}:{1}", Config.BaseConfiguration.TextFeedbackDescriptionRemainingAllowedText[Config.BaseConfiguration.LangNum], 300 - additionalNote.Text.Length);
            this.errorMessage.IsVisible = true;
        }

        /// <summary>
        /// Same back handling as the registration page: returning true suppresses the default pop.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (CurrentUserSingleton.Instance.CurrentUser == null)
            {
                _iAppContext.RootNavigation.PopAsync();
            }
            else
            {
                base.DefaultMenuNavigation();
            }

            return true;
        }



    }
}
