/*
 * View model for the issue-report page. It builds request payloads for two web calls: fetching
 * issue types and submitting a report. AppendPayLoad fills the parameters for each request type.
 * When a signed-in user's page refreshes, fetchClinicInfo loads the user's clinic and exposes it
 * through properties that the call and map commands read. ShowCachedClinicInfo links the two, so
 * that after one successful fetch, later refreshes skip the web call.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Config;
using Core;
using DataObjects;
using Enums;
using Factories;
using Interfaces;
using Interfaces;
using DalsaNor.Interfaces;
using DraviRia.ViewModels;
using SoldaRex.Models;
using SoldaRex.Services;
using Newtonsoft.Json.Linq;
using Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using DraviRia.Extensions;
using RALRIVEL.Config;

namespace RALRIVEL.ViewModels
{
    public class ReportIssuesPageViewModel : BaseReportIssuesPageViewModel, IReportIssuesPageViewModel
    {
        private bool _canShowClinic;

        /// <summary>
        /// Used for testing purposes
        /// </summary>
        /// <returns></returns>
        public new object GetViewModel()
        {
            return this;
        }

        /// <summary>
        /// Starts true; nothing in this class changes it.
        /// </summary>
        public bool ShowClinic { get; set; } = true;

        public ReportIssuesPageViewModel(
            Services.INavigator navigator,
            SoldaRex.Services.IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager,
            analyticsreport, appContext)
        {
            // Keeps the injected service for fetchClinicInfo's GetClinicInfo call.
            _webservice = service;
        }

        /// <summary>
        /// This is used to unit testing
        /// </summary>
        public ReportIssuesPageViewModel()
        {
        }

        /// <summary>
        /// Async void, so the caller cannot await the clinic fetch. The page can render before
        /// clinic details arrive.
        /// </summary>
        public override async void refresh()
        {

            base.refresh();

            // Hides clinic details on every refresh; only a fetch that completes successfully
            // shows them again.
            ShowClinicInfo = false;

            // Fetches only for a signed-in user whose clinic has not yet been loaded, since
            // fetchClinicInfo sets ShowCachedClinicInfo on success.
            if (_iAppContext.IsLoggedIn && !ShowCachedClinicInfo)
                await fetchClinicInfo();

        }

        /// <summary>
        /// Each read of the property builds a new Command, which opens a fixed address with
        /// Device.OpenUri.
        /// </summary>
        public ICommand LocalRalrivelLinkCommand
        {
            get
            {
                return
                    new Command(() =>
                        {
                            Device.OpenUri(new Uri("https://documents.example/dv/dl.aspx?d=0000000"));
                        }
                    );
            }
        }


        public bool IsAppIssue { get; set; }
        /// <summary>
        /// Computed on each read from IsAppIssue and ImageSelected; both must be true.
        /// </summary>
        public bool IsAppIssueAndImageSelected
        {
            get { return IsAppIssue && ImageSelected; }
        }
        public bool IsAppIssueAndUserLogin
        {
            get { return IsAppIssue && IsUserLogin; }
        }
        /// <summary>
        /// Each of these texts is read for the current language index, so LangNum has to be valid
        /// for every array.
        /// </summary>
        public string ReportInfoText1
        {
            get
            {
                return Configuration.ReportInfoText1[BaseConfiguration.LangNum];
            }
        }

        public string ReportInfoLinkText
        {
            get
            {
                return Configuration.ReportInfoLinkText[BaseConfiguration.LangNum];
            }
        }

        public string ReportInfoText2
        {
            get
            {
                return Configuration.ReportInfoText2[BaseConfiguration.LangNum];
            }
        }

        public string ClinicName { get; set; }
        public string ClinicPhoneNumber { get; set; }
        public string ClinicAddress1 { get; set; }
        public string ClinicAddress2 { get; set; }

        public string MapIcon { get { return BaseConfiguration.MapIcon; } }
        public string CallIcon { get { return BaseConfiguration.CallIcon; } }

        /// <summary>
        /// Logs the action under the appointments category name at index 0, then dials
        /// ClinicPhoneNumber. If no IHelper is registered with DependencyService, the
        /// null-conditional call silently skips dialing.
        /// </summary>
        public ICommand CallCommand
        {
            get
            {
                return new Command(() =>
                {
                    _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAppointments[0], "CallCommand");
                    var dialer = DependencyService.Get<IHelper>();
                    dialer?.Dial(ClinicPhoneNumber);

                });
            }
        }

        public ICommand MapCommand
        {
            get
            {
                return new Command(() =>
                {
                    _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAppointments[0], "MapCommand");
                    // Joins both address lines with a space and URL-encodes the result, so "12
                    // Main St" and "Springfield" become "12+Main+St+Springfield" in the query.
                    var address = ClinicAddress1 + " " + ClinicAddress2;

                    // Only iOS and Android are handled; on any other platform the command logs the
                    // event and opens nothing.
                    switch (Device.OS)
                    {
                        case TargetPlatform.iOS:
                            Device.OpenUri(new Uri("http://maps.apple.com/?q=" + WebUtility.UrlEncode(address)));
                            break;
                        case TargetPlatform.Android:
                            Device.OpenUri(new Uri("geo:0,0?q=" + WebUtility.UrlEncode(address)));
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Builds parameters for the two request types this page sends. Any other type gets an
        /// empty RequestParams.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var requestParams = new RequestParams();
            var configService = DependencyService.Get<IConfiguration>();

            if (requestType == WebServiceRequestType.GETREPORTISSUESUBMIT)
            {

                // The picker index is turned into the server's ID of the type at that index (the
                // picker lists IssueTypes in order); SelectedIssueID itself is left as it is, so a
                // retry sends the same type.
                int issueIndex;
                // For example, with five issue types, "2" sends IssueTypes[2].IssueTypeID. Both
                // "7" (out of range) and "abc" (not a number) are sent unchanged.
                string issueTypeId = int.TryParse(SelectedIssueID, out issueIndex) && issueIndex >= 0 && issueIndex < IssueTypes.Count ? IssueTypes[issueIndex].IssueTypeID.ToString() : SelectedIssueID;

                requestParams.Add("IssueTypeId", issueTypeId);
                requestParams.Add("LoginType", SelectedLoginIndex);
                requestParams.Add("EBTCard", EBTCardNumber);
                // Joins the version and build with a dot; version "2.1" with build "45" is sent as
                // "2.1.45".
                requestParams.Add("Version", $"{configService.AppVersion}.{configService.CurrentAppBuildNumber}");
                requestParams.Add("OSVersion", $"{DeviceInfo.VersionString}"); //iOS or Android Version
                requestParams.Add("DeviceModel", $"{DeviceInfo.Manufacturer}-{DeviceInfo.Model}"); // ex: Apple iPhone 6 or LG Curve2
                requestParams.Add("LoginId", LogID);
                requestParams.Add("Note", ReportText);
                requestParams.Add("Analytics", ""); // This is blank
                // The stored report image is attached only when ImageSelected is true; otherwise
                // an empty string is sent.
                requestParams.Add("Screenshot", ImageSelected ? BaseConfiguration.ReportImage : ""); // This is the screenshot
            }
            else if (requestType == WebServiceRequestType.GETISSUESTYPES)
            {
                // Sets UserLoginStatus as a side effect; the request itself carries only the
                // language code.
                if (_iAppContext.IsLoggedIn)
                {
                    // returns results based if they need us to show a list of App Defects or a list of General Defects.
                    UserLoginStatus = "1";
                }
                else
                {
                    // returns results based if they need us to show a list of App Defects or a list of General Defects.
                    UserLoginStatus = "0";
                }

                requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }

            return requestParams;
        }



        /// <summary>
        /// Loads the signed-in user's clinic and publishes its details. Any exception is written to
        /// the console, leaving the clinic fields and the show flags as they were.
        /// </summary>
        private async Task fetchClinicInfo()
        {
            var requestParams = new RequestParams();

            // When there is no current user, the null-conditional yields a null token instead of
            // throwing.
            requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
            requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);

            try
            {
                var operationResult = await _webservice.GetClinicInfo(requestParams, "GetClinicInfo", false, false);

                // An empty result changes nothing, so clinic info stays hidden after the refresh.
                if (operationResult != null && operationResult.Any())
                {
                    //Single location is returned, otherwise empty list (of length==0)
                    MobileClinic myClinic = (operationResult == null) ? null : operationResult.FirstOrDefault();

                    // Only the first clinic in the result is used.
                    ClinicName = myClinic.ClinicName;
                    ClinicAddress1 = myClinic.Address1;
                    ClinicAddress2 = myClinic.Address2;
                    ClinicPhoneNumber = myClinic.PhoneNumber;
                    _canShowClinic = true;


                    // Raises change notifications for the three bound clinic texts so the view
                    // updates after the async fetch.
                    OnPropertyChanged("ClinicName");
                    OnPropertyChanged("ClinicAddress1");
                    OnPropertyChanged("ClinicAddress2");

                    ShowClinicInfo = true;

                    // Marks the clinic as loaded so that later refreshes skip fetchClinicInfo.
                    ShowCachedClinicInfo = true;

                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; no dialog is shown and refresh continues without
                // clinic details.
                Console.WriteLine(ex);
            }
        }



    }
}
