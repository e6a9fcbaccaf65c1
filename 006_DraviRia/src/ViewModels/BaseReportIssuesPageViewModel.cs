/*
 * Backs the issue report form with bindable fields for the two pickers, the ID entries, the note
 * and a screenshot preview. refresh clears the form, refills the card number and email of a
 * signed-in user and starts loading the issue types. Submitting checks the issue type and the
 * note, sends the request and clears the form on success. Other code can reach the instance
 * through two MessagingCenter messages, one that reloads and one that only clears. The screenshot
 * lives as Base64 in the static BaseConfiguration.ReportImage rather than in this instance, so
 * ClearForm empties it explicitly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Config;
using Core;
using Enums;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using DraviRia.Extensions;
using SoldaRex.Exceptions;
using SoldaRex.Models;
using Xamarin.Forms;

namespace DraviRia.ViewModels
{
    /// <summary>
    /// View model for the report an issue screen. refresh loads the issue types; the user picks an
    /// issue type and a login type, enters the card or family ID, the login ID and a note, may add
    /// a screenshot, and submits. The payload of both requests comes from AppendPayLoad, which the
    /// app's page model overrides.
    /// </summary>
    public class BaseReportIssuesPageViewModel : BaseViewModel
    {
        #region Fields
        private List<MobileIssueType> _issueTypes = new List<MobileIssueType>();
        private List<string> _issueTypesList = new List<string>();
        /// <summary>
        /// The picker index is kept as text, and the "-1" sentinel is what GetReportIssueSubmit
        /// rejects as no selection.
        /// </summary>
        private string _selectedIssueID = "-1";
        /// <summary>
        /// Empty means no login type was picked; submitting does not check this value.
        /// </summary>
        private string _selectedLoginIndex = "";
        private string _ebtCardNumber = "";
        private string _logID = "";
        private string _reportText = "";
        private bool _imageSelected;
        private ImageSource _selectedImageSource;
        private bool _isUserLogin;
        /// <summary>
        /// Starts at "0"; the shown code only reads it, as the LoginStatus that GetIssuesTypes
        /// sends.
        /// </summary>
        private string _userLoginStatus = "0";
        private bool _showClinicInfo;
        private bool _showCachedClinicInfo;
        #endregion

        #region Properties
        public string TextSelectIssueType => BaseConfiguration.TextSelectIssueType[BaseConfiguration.LangNum];
        public string TextLoginType => BaseConfiguration.TextLoginType[BaseConfiguration.LangNum];
        public string TextFamilyorClientID => BaseConfiguration.TextFamilyorClientID[BaseConfiguration.LangNum];
        public string TextAppUName => BaseConfiguration.TextAppUName[BaseConfiguration.LangNum];
        public string TextReportIssue => BaseConfiguration.TextReportIssue[BaseConfiguration.LangNum];
        public string TextAddScreenshot => BaseConfiguration.TextAddScreenshot[BaseConfiguration.LangNum];
        public string TextReUpload => BaseConfiguration.TextReUpload[BaseConfiguration.LangNum];
        public string TextSubmit => BaseConfiguration.TextSubmit[BaseConfiguration.LangNum];

        /// <summary>
        /// The issue types as the server returned them, in IssueSortOrder.
        /// </summary>
        public List<MobileIssueType> IssueTypes
        {
            get { return _issueTypes; }
            set
            {
                _issueTypes = value;
                OnPropertyChanged("IssueTypes");
            }
        }

        /// <summary>
        /// The descriptions shown by the issue type picker; the picker index is SelectedIssueID.
        /// </summary>
        public List<string> IssueTypesList
        {
            get { return _issueTypesList; }
            set
            {
                _issueTypesList = value;
                OnPropertyChanged("IssueTypesList");
            }
        }

        /// <summary>
        /// The login type picker: the picker index is SelectedLoginIndex.
        /// </summary>
        public List<string> LoginTypeList => new List<string>
        {
            BaseConfiguration.TextFamilyorClientID[BaseConfiguration.LangNum],
            BaseConfiguration.TextAppUName[BaseConfiguration.LangNum]
        };

        /// <summary>
        /// The issue type picker index as text; "-1" while nothing is selected.
        /// </summary>
        public string SelectedIssueID
        {
            get { return _selectedIssueID; }
            set
            {
                _selectedIssueID = value;
                OnPropertyChanged("SelectedIssueID");
            }
        }

        public string SelectedLoginIndex
        {
            get { return _selectedLoginIndex; }
            set
            {
                _selectedLoginIndex = value;
                OnPropertyChanged("SelectedLoginIndex");
            }
        }

        public string EBTCardNumber
        {
            get { return _ebtCardNumber; }
            set
            {
                _ebtCardNumber = value;
                OnPropertyChanged("EBTCardNumber");
            }
        }

        public string LogID
        {
            get { return _logID; }
            set
            {
                _logID = value;
                OnPropertyChanged("LogID");
            }
        }

        public string ReportText
        {
            get { return _reportText; }
            set
            {
                _reportText = value;
                OnPropertyChanged("ReportText");
            }
        }

        /// <summary>
        /// True once a screenshot was picked; its Base64 text is kept in
        /// BaseConfiguration.ReportImage.
        /// </summary>
        public bool ImageSelected
        {
            get { return _imageSelected; }
            set
            {
                _imageSelected = value;
                OnPropertyChanged("ImageSelected");
                // Also notifies IsAppIssueAndImageSelected, so bindings to that property re-read
                // it whenever this flag changes.
                OnPropertyChanged("IsAppIssueAndImageSelected");
            }
        }

        public ImageSource SelectedImageSource
        {
            get { return _selectedImageSource; }
            set
            {
                _selectedImageSource = value;
                OnPropertyChanged("SelectedImageSource");
            }
        }

        public bool IsUserLogin
        {
            get { return _isUserLogin; }
            set
            {
                _isUserLogin = value;
                OnPropertyChanged("IsUserLogin");
                // Likewise notifies IsAppIssueAndUserLogin on every change of this flag.
                OnPropertyChanged("IsAppIssueAndUserLogin");
            }
        }

        /// <summary>
        /// "1" when signed in and "0" otherwise; the server returns the issue types for that case.
        /// </summary>
        public string UserLoginStatus
        {
            get { return _userLoginStatus; }
            set
            {
                _userLoginStatus = value;
                OnPropertyChanged("UserLoginStatus");
            }
        }

        public bool ShowClinicInfo
        {
            get { return _showClinicInfo; }
            set
            {
                _showClinicInfo = value;
                OnPropertyChanged("ShowClinicInfo");
            }
        }

        /// <summary>
        /// Set once the signed-in user's clinic was fetched, so later refreshes reuse it.
        /// </summary>
        public bool ShowCachedClinicInfo
        {
            get { return _showCachedClinicInfo; }
            set
            {
                _showCachedClinicInfo = value;
                OnPropertyChanged("ShowCachedClinicInfo");
            }
        }
        #endregion

        #region Constructors
        public BaseReportIssuesPageViewModel(INavigator navigator, SoldaRex.Services.IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
            : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            Title = BaseConfiguration.TextReportIssue[BaseConfiguration.LangNum];
            // In this overload the first argument is the subscriber key and the second is the
            // message name. This therefore reacts to "ReportIssuesPage" messages sent with a
            // string sender and a string argument.
            MessagingCenter.Subscribe<string, string>("Refresh", "ReportIssuesPage", (sender, arg) => { refresh(); });
            // The "ReportIssuesPageCleanup" message only clears the form; it does not reload the
            // issue types.
            MessagingCenter.Subscribe<string, string>("Cleanup", "ReportIssuesPageCleanup", (sender, arg) => { ClearForm(); });
        }

        public BaseReportIssuesPageViewModel()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Resets the form, fills the IDs of a signed-in user and reloads the issue types.
        /// </summary>
        public override void refresh()
        {
            // Index 0 of the text table gives FaTitle the same value in every language, while
            // Title follows LangNum after base.refresh.
            FaTitle = BaseConfiguration.TextReportIssue[0];
            base.refresh();
            Title = BaseConfiguration.TextReportIssue[BaseConfiguration.LangNum];
            // Must run before the IDs are refilled below, or it would wipe them; it also drops any
            // screenshot from the last visit.
            ClearForm();
            IsUserLogin = _iAppContext.IsLoggedIn;
            // When the user is signed in but CurrentUser is null, the ID fields stay empty.
            if (IsUserLogin && CurrentUserSingleton.Instance.CurrentUser != null)
            {
                EBTCardNumber = CurrentUserSingleton.Instance.CurrentUser.EBTCardNumber;
                LogID = CurrentUserSingleton.Instance.CurrentUser.Email;
            }
            // LoginTypeList builds a new list on each read, so this makes the picker re-read its
            // entries in the current language.
            OnPropertyChanged("LoginTypeList");
            // This is async void, so refresh returns before the issue types arrive.
            GetIssuesTypes();
        }

        private void ClearForm()
        {
            SelectedIssueID = "-1";
            SelectedLoginIndex = "";
            EBTCardNumber = "";
            LogID = "";
            ReportText = "";
            ImageSelected = false;
            SelectedImageSource = null;
            // ReportImage is static, so without this a previous screenshot would stay set after
            // the form is reset.
            BaseConfiguration.ReportImage = "";
        }

        /// <summary>
        /// Loads the issue types for the picker. A failure leaves the list empty and shows the
        /// error.
        /// </summary>
        public virtual async void GetIssuesTypes()
        {
            var requestParams = AppendPayLoad(WebServiceRequestType.GETISSUESTYPES);
            // Added after the base payload; with the default value this sends LoginStatus = "0".
            requestParams.Add("LoginStatus", UserLoginStatus);
            IsBusy = true;
            try
            {
                var result = await _webservice.GetIssuesTypes(requestParams, "GetIssuesTypes", false, false);
                // A null result becomes an empty list. OrderBy is stable, so sort orders 3, 1, 1
                // come out as 1, 1, 3, with the two 1s kept in server order.
                var types = result == null ? new List<MobileIssueType>() : result.OrderBy(t => t.IssueTypeSortOrder).ToList();
                IssueTypes = types;
                // Built from the same sorted list as IssueTypes, so picker index i matches
                // IssueTypes[i].
                IssueTypesList = types.Select(t => t.IssueTypeDescription).ToList();
            }
            catch (Exception ex)
            {
                // _error holds the exception only while the alert is awaited and is reset
                // afterwards.
                _error = ex;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], ex.Message, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                _error = null;
            }
            finally
            {
                // Runs on success and on failure, so the busy state is never left set by this
                // call.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Checks that an issue type and a note were given, then submits the report and shows the
        /// server's answer. On success the form is cleared.
        /// </summary>
        public virtual async void GetReportIssueSubmit()
        {
            // Both the "-1" sentinel that ClearForm sets and an empty value count as no issue
            // type.
            if (SelectedIssueID == "-1" || string.IsNullOrEmpty(SelectedIssueID))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], BaseConfiguration.TextSelectIssueType[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                return;
            }
            // A note made only of spaces is rejected, and the alert reuses the report title text
            // as its message.
            if (string.IsNullOrWhiteSpace(ReportText))
            {
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], BaseConfiguration.TextReportIssue[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                return;
            }
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextReportIssue[0], "GetReportIssueSubmit");
            // The payload comes from the overridable AppendPayLoad and is built before IsBusy is
            // set.
            var requestParams = AppendPayLoad(WebServiceRequestType.GETREPORTISSUESUBMIT);
            IsBusy = true;
            try
            {
                var result = await _webservice.ReportIssueSubmit(requestParams, "ReportIssueSubmit", false, false);
                // There is no finally here, so IsBusy is cleared on this path and again in the
                // catch, each time before a dialog is awaited.
                IsBusy = false;
                if (result != null)
                {
                    // Shows the first string the server returned, or an empty message when the
                    // array is empty.
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextSuccess[BaseConfiguration.LangNum], result.FirstOrDefault() ?? "", BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                    ClearForm();
                    // Same refill as in refresh. The issue types are not reloaded, and the issue
                    // picker goes back to "-1".
                    if (IsUserLogin && CurrentUserSingleton.Instance.CurrentUser != null)
                    {
                        EBTCardNumber = CurrentUserSingleton.Instance.CurrentUser.EBTCardNumber;
                        LogID = CurrentUserSingleton.Instance.CurrentUser.Email;
                    }
                }
                else
                {
                    // A null result leaves the form as it was, so the user can submit again.
                    await _dialogProvider.DisplayAlert(BaseConfiguration.TextFailure[BaseConfiguration.LangNum], BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _error = ex;
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], ex.Message, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
                _error = null;
            }
        }

        /// <summary>
        /// Lets the user pick a screenshot from the device; its bytes are kept as Base64 text for
        /// the report.
        /// </summary>
        private async void OnSelectImage()
        {
            try
            {
                var photo = await Xamarin.Essentials.FilePicker.PickAsync();
                // The picker returns null when the user cancels, and nothing changes then.
                if (photo == null)
                    return;
                // The file is read fully into one array, so the same bytes serve both the Base64
                // text and the preview.
                byte[] bytes;
                using (var stream = await photo.OpenReadAsync())
                using (var memory = new MemoryStream())
                {
                    await stream.CopyToAsync(memory);
                    bytes = memory.ToArray();
                }
                BaseConfiguration.ReportImage = Convert.ToBase64String(bytes);
                // The factory makes a fresh MemoryStream over the array each time the image is
                // loaded, because a consumed stream cannot be read again.
                SelectedImageSource = ImageSource.FromStream(() => new MemoryStream(bytes));
                ImageSelected = true;
            }
            catch (Exception ex)
            {
                // The fields are set only after a full read, so a failed pick keeps the earlier
                // screenshot and flag.
                await _dialogProvider.DisplayAlert(BaseConfiguration.TextError[BaseConfiguration.LangNum], ex.Message, BaseConfiguration.TextOK[BaseConfiguration.LangNum]);
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each read returns a new Command, and neither command checks IsBusy before running.
        /// </summary>
        public ICommand SubmitReportCommand => new Command(() => { GetReportIssueSubmit(); });
        public ICommand SelectImageCommand => new Command(() => { OnSelectImage(); });
        #endregion
    }
}
