/*
 * Backs a resources page that shows localized text blocks, a set of fixed external links and, for
 * a signed-in user, that user's clinic with call and map actions. refresh decides whether the
 * clinic panel can be shown from the fields already held or must call fetchClinicInfo.
 * fetchClinicInfo fills the clinic fields from the web service and sets the two visibility flags.
 * ShowCachedClinicInfo records that a fetch succeeded, so later refreshes reuse the stored clinic
 * instead of calling the service again. The commands are built anew on each property read and read
 * the clinic fields only when they run.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Core;
using Config;
using Enums;
using Factories;
using Interfaces;
using MvvmHelpers.Commands;
using Services;
using Xamarin.Forms;
using DraviRia.Extensions;
using DraviRia.ViewModels;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Config;
using Command = MvvmHelpers.Commands.Command;

namespace RALRIVEL.ViewModels
{
    public class RALRIVELGroupResourcesPageViewModel : BaseRALRIVELGroupResourcesPageViewModel, IWICResourcesPageViewModel
    {
        /// <summary>
        /// Hands this instance back through the IWICResourcesPageViewModel interface.
        /// </summary>
        public object GetViewModel() => this;

        bool _isUserLogin;
        /// <summary>
        /// Setting this raises change notification only for IsUserLogin, not for
        /// IsAppIssueAndUserLogin, which is derived from it.
        /// </summary>
        public bool IsUserLogin
        {
            get { return _isUserLogin; }
            set
            {
                _isUserLogin = value;
                OnPropertyChanged(nameof(IsUserLogin));
            }
        }

        bool showCachedClinicInfo;
        /// <summary>
        /// True once a fetch has returned a clinic; refresh combines it with the three non-empty
        /// clinic fields to skip the service call, and logout or a failed fetch clears it.
        /// </summary>
        public bool ShowCachedClinicInfo
        {
            get { return showCachedClinicInfo; }
            set
            {
                showCachedClinicInfo = value;
                OnPropertyChanged(nameof(ShowCachedClinicInfo));
            }
        }

        bool showClinicInfo;
        /// <summary>
        /// Drives the clinic panel; refresh sets it false first, so the panel stays hidden until
        /// the cached check passes or fetchClinicInfo finishes.
        /// </summary>
        public bool ShowClinicInfo
        {
            get { return showClinicInfo; }
            set
            {
                showClinicInfo = value;
                OnPropertyChanged(nameof(ShowClinicInfo));
            }
        }

        public bool ShowClinic { get; set; } = true;

        public RALRIVELGroupResourcesPageViewModel(
            INavigator navigator,
            IService service,
            IDialogProvider dialogProvider,
            IViewFactory viewFactory,
            IThemeManager themeManager,
            IAnalyticsReport analyticsreport,
            IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
        }

        public RALRIVELGroupResourcesPageViewModel()
        {
        }

        /// <summary>
        /// Because this is async void, callers cannot await the fetch, and no clinic shows until
        /// fetchClinicInfo sets the flags. Example: a logged-in user with ShowCachedClinicInfo true
        /// and ClinicName, ClinicAddress1 and ClinicAddress2 all set skips the service and sees the
        /// panel at once. If ClinicAddress2 were empty, the service would be called again.
        /// </summary>
        public override async void refresh()
        {
            base.refresh();
            ShowClinicInfo = false;
            if (_iAppContext.IsLoggedIn)
            {
                // ClinicPhoneNumber is not part of this check, so a cached clinic with an empty
                // phone number is still shown.
                if (!ShowCachedClinicInfo || string.IsNullOrEmpty(ClinicAddress1) || string.IsNullOrEmpty(ClinicAddress2) || string.IsNullOrEmpty(ClinicName))
                {
                    await fetchClinicInfo();
                }
                else
                {
                    ShowClinicInfo = true;
                }
            }
            else
            {
                // Logging out drops the cached flag, so the next logged-in refresh always calls
                // the service.
                ShowCachedClinicInfo = false;
                ShowClinicInfo = false;
            }
        }

        public bool IsAppIssue { get; set; }

        /// <summary>
        /// Computed on each read; IsAppIssue raises no change notification and IsUserLogin raises
        /// only its own, so bindings to this value are not told when either input changes.
        /// </summary>
        public bool IsAppIssueAndUserLogin
        {
            get
            {
                return IsAppIssue && IsUserLogin;
            }
        }

        /// <summary>
        /// Each ResourcesPhase text property reads its per-language array at
        /// BaseConfiguration.LangNum on every get, so LangNum must be a valid index into every one
        /// of these arrays.
        /// </summary>
        public string ResourcesPhase1_Text1
        {
            get
            {
                return Configuration.Resources_Pharase1_Text1[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase1_Text2
        {
            get
            {
                return Configuration.Resources_Pharase1_Text2[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase1_Text3
        {
            get
            {
                return Configuration.Resources_Pharase1_Text3[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase2_Text1
        {
            get
            {
                return Configuration.Resources_Pharase2_Text1[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase2_Text2
        {
            get
            {
                return Configuration.Resources_Pharase2_Text2[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase2_Text3
        {
            get
            {
                return Configuration.Resources_Pharase2_Text3[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase2_Text33
        {
            get
            {
                return Configuration.Resources_Pharase2_Text33[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase3_Text1
        {
            get
            {
                return Configuration.Resources_Pharase3_Text1[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase3_Text2
        {
            get
            {
                return Configuration.Resources_Pharase3_Text2[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase3_Text3
        {
            get
            {
                return Configuration.Resources_Pharase3_Text3[BaseConfiguration.LangNum];
            }
        }

        public string ResourcesPhase3_Text33
        {
            get
            {
                return Configuration.Resources_Pharase3_Text33[BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// These are plain auto-properties. Only fetchClinicInfo raises change notifications for
        /// them, and it does so for the name and both addresses but not for the phone number.
        /// </summary>
        public string ClinicName { get; set; }
        public string ClinicPhoneNumber { get; set; }
        public string ClinicAddress1 { get; set; }
        public string ClinicAddress2 { get; set; }

        public string MapIcon => BaseConfiguration.MapIcon;
        public string CallIcon => BaseConfiguration.CallIcon;
        bool _canShowClinic;

        /// <summary>
        /// A new Command is built on every read. It logs an analytics event under the first
        /// TextAppointments entry, then asks the platform IHelper to dial whatever
        /// ClinicPhoneNumber holds when the command runs.
        /// </summary>
        public ICommand CallCommand
        {
            get
            {
                return new Command(async () =>
                {
                    _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAppointments[0], "CallCommand");

                    await DependencyService.Get<IHelper>().Dial(ClinicPhoneNumber);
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
                   // Example: Address1 "1 Elm St" and Address2 "Town" give "1 Elm St Town", which
                   // UrlEncode turns into "1+Elm+St+Town" for the query string.
                   var address = ClinicAddress1 + " " + ClinicAddress2;
                   // Only iOS and Android are handled; on any other platform the command logs the
                   // event and opens nothing.
                   switch (Device.OS)
                   {
                       case TargetPlatform.iOS:
                           Device.OpenUri(
                                  new System.Uri("http://maps.apple.com/?q=" +
                                      System.Net.WebUtility.UrlEncode(address)));
                           break;
                       case TargetPlatform.Android:
                           Device.OpenUri(
                               new System.Uri("geo:0,0?q=" +
                                  System.Net.WebUtility.UrlEncode(address)));
                           break;
                   }

               });

            }
        }

        public ICommand LocalRalrivelLinkCommand1
        {
            get
            {
                return new Command(() =>
                {
                    var dds = DependencyService.Get<IHelper>();
                    // Android opens the link through Device.OpenUri, while other platforms go
                    // through OnOpenLink and the platform IHelper.
                    if (Device.OS == TargetPlatform.Android)
                    {
                        Device.OpenUri(new System.Uri("https://program-resources.example/ralrivel-ebt-card-guide/"));
                    }
                    else
                        this.OnOpenLink("https://program-resources.example/ralrivel-ebt-card-guide/");
                });
            }
        }
        /// <summary>
        /// Does nothing when DependencyService has no IHelper registered. Being async void, it
        /// returns to the command before the URL finishes opening.
        /// </summary>
        protected async void OnOpenLink(string link)
        {
            var openUrl = DependencyService.Get<IHelper>();
            if (openUrl != null)
                await openUrl.OpenNewUrl(link);
        }
        /// <summary>
        /// Same platform split as LocalRalrivelLinkCommand1, for a different fixed link.
        /// </summary>
        public ICommand LocalRalrivelLinkCommand2
        {
            get
            {
                return new Command(() =>
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        Device.OpenUri(new System.Uri("https://www.medialab.com/dv/dl.aspx?d=1570018&dh=0d5ed&u=95194&uh=670d6"));
                    }
                    else
                        this.OnOpenLink("https://www.medialab.com/dv/dl.aspx?d=1570018&dh=0d5ed&u=95194&uh=670d6");
                });
            }
        }
        /// <summary>
        /// Same platform split as the other link commands, for a third fixed link.
        /// </summary>
        public ICommand LocalRalrivelLinkCommand3
        {
            get
            {
                return new Command(() =>
                {
                    if (Device.OS == TargetPlatform.Android)
                    {
                        Device.OpenUri(new System.Uri("https://program-resources.example/mobile-app-quick-reference-guide/"));
                    }
                    else
                        this.OnOpenLink("https://program-resources.example/mobile-app-quick-reference-guide/");
                });
            }
        }
        /// <summary>
        /// Sets and clears IsBusy without pushing any page, whatever navigation type is passed.
        /// </summary>
        public override async void WCCPush(NavigationType type)
        {
            IsBusy = true;
            IsBusy = false;
        }

        /// <summary>
        /// Returns the base payload unchanged.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            // The base's payload carries the language and the device's ResourceType.
            RequestParams sendData = base.AppendPayLoad(requestType);
            var cs = DependencyService.Get<IConfiguration>();
            return sendData;
        }

        /// <summary>
        /// Sends the current user's token, or null when no user is set, along with the language
        /// code at LangNum from LangCodeList. Only the first clinic of a non-empty result is used.
        /// A null or empty result changes nothing: ShowClinicInfo stays false as refresh left it,
        /// and any earlier clinic fields remain.
        /// </summary>
        private async Task fetchClinicInfo()
        {
            RequestParams sendData = new RequestParams();
            sendData.Add("Token", CurrentUserSingleton.Instance.CurrentUser?.UserToken);
            sendData.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            try
            {
                var res = await _webservice.GetClinicInfo(sendData, "GetClinicInfo", false, false);
                if (res != null && res.Any())
                {
                    var clinic = res.First();
                    ClinicName = clinic.ClinicName;
                    ClinicAddress1 = clinic.Address1;
                    ClinicAddress2 = clinic.Address2;
                    ClinicPhoneNumber = clinic.PhoneNumber;
                    _canShowClinic = true;
                    OnPropertyChanged(nameof(ClinicName));
                    OnPropertyChanged(nameof(ClinicAddress1));
                    OnPropertyChanged(nameof(ClinicAddress2));
                    ShowClinicInfo = true;
                    // Marking the clinic as cached lets the next refresh show it without another
                    // call, as long as the name and both addresses are non-empty.
                    ShowCachedClinicInfo = true;
                }
            }
            catch (System.Exception ex)
            {
                // Any failure clears every clinic field and both flags, so the panel stays hidden
                // and the next logged-in refresh calls the service again.
                ClinicName = string.Empty;
                ClinicAddress1 = string.Empty;
                ClinicAddress2 = string.Empty;
                ClinicPhoneNumber = string.Empty;
                _canShowClinic = false;
                ShowClinicInfo = false;
                ShowCachedClinicInfo = false;
                System.Console.WriteLine(ex);
            }
        }
    }
}
