/*
 * Code-behind for the issue-report form. The constructor loads the compiled layout, shows the
 * navigation bar and sets localized accessibility labels. Event handlers then copy picker choices
 * into the view model, reveal the submit button, and cap the note at 300 characters with a
 * remaining-count message. Back navigation depends on whether a current user is set.
 */
using System;
using System.Collections.Generic;
using Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using ExtendedViews;
using Config;
using Interfaces;

namespace DraviRia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseReportIssuesPage : BaseGradientContentPage
    {
        BaseReportIssuesPageViewModel ViewModel => BindingContext as BaseReportIssuesPageViewModel;

        List<string> loginTypeList = new List<string>();

        public BaseReportIssuesPage(IAppContext iAppContext) : base(iAppContext)
        {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, true);

            IConfiguration baseconfig = DependencyService.Get<IConfiguration>();

            #region Accessibility
            // Label texts come from BaseConfiguration string tables indexed by LangNum, and are
            // set once here, so they use the language chosen when the page is built.
            AccessibilityEffect.SetAccessibilityLabel(TextIssueType, BaseConfiguration.TextSelect[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextSelectIssueType[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(pickerReportList, BaseConfiguration.TextSelectIssueType[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(LogInType, BaseConfiguration.TextSelect[BaseConfiguration.LangNum] + BaseConfiguration.TextLoginType[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(pickerLoginTypeList, BaseConfiguration.TextLoginType[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(lblFamilyIdClientID, BaseConfiguration.TextFamilyorClientID[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(FamilyID, BaseConfiguration.TextFamilyorClientID[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(lblLogin, BaseConfiguration.TextAppUName[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(LoginId, BaseConfiguration.TextEnter[BaseConfiguration.LangNum] + BaseConfiguration.TextAppUName[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(additionalNote, BaseConfiguration.TextReportIssue[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(imageSelection, BaseConfiguration.TextAddScreenshot[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(selectedImage, BaseConfiguration.TextSelected[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextImage[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(btnSubmitReport, BaseConfiguration.TextSelect[BaseConfiguration.LangNum] + BaseConfiguration.TextSubmit[BaseConfiguration.LangNum]);
            AccessibilityEffect.SetAccessibilityLabel(lblReupload, BaseConfiguration.TextReUpload[BaseConfiguration.LangNum]);
            #endregion
        }

        /// <summary>
        /// SelectedIssueID receives the zero-based picker position as text, so the third entry
        /// gives "2", not a value read from the items.
        /// </summary>
        private void OnPickerIssueListChanged(object sender, EventArgs args)
        {
            Picker picker = (Picker)sender;
            // Index -1 means nothing is selected; in that case the handler calls GetIssuesTypes
            // instead of storing a choice.
            if (picker.SelectedIndex != -1)
            {
                // Only the write is guarded by the null check; the submit button is shown either
                // way.
                if (BindingContext != null)
                    ViewModel.SelectedIssueID = picker.SelectedIndex.ToString();
                btnSubmitReport.IsVisible = true;
            }
            else
                ViewModel.GetIssuesTypes();
        }

        /// <summary>
        /// Same pattern for the login-type picker, except that a cleared selection (-1) does
        /// nothing.
        /// </summary>
        private void OnPickerLoginChanged(object sender, EventArgs args)
        {
            Picker picker = (Picker)sender;
            if (picker.SelectedIndex != -1)
            {
                if (BindingContext != null)
                {
                    ViewModel.SelectedLoginIndex = picker.SelectedIndex.ToString();
                }
                btnSubmitReport.IsVisible = true;
            }
        }

        void additionalNote_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The message starts hidden and is shown again only when text remains, so an empty
            // note shows no counter.
            errorMessage.IsVisible = false;
            string tempstr = additionalNote.Text;

            if (tempstr.Length == 0)
            {
                errorMessage.Text = "( " + BaseConfiguration.TextFeedbackDescriptionMaximumAllowedText[BaseConfiguration.LangNum] + " : " + 300 + ")";
            }
            else
            {
                // Only one character is trimmed here, but assigning Text raises TextChanged again,
                // so the nested calls keep trimming: 302 characters become 301, then 300.
                if (tempstr.Length > 300)
                {
                    tempstr = tempstr.Remove(tempstr.Length - 1);
                    additionalNote.Text = tempstr;
                }
                // Reads the control's current text rather than tempstr, so after nested trimming
                // the count is 300 - 300 = 0, while 120 characters show 180.
                errorMessage.Text = string.Format("{0}:{1}", BaseConfiguration.TextFeedbackDescriptionRemainingAllowedText[BaseConfiguration.LangNum], 300 - additionalNote.Text.Length);
                errorMessage.IsVisible = true;
            }
        }
        /// <summary>
        /// With no current user, pops the root navigation stack; otherwise the base page's default
        /// menu navigation runs. True keeps the platform from handling the press.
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
