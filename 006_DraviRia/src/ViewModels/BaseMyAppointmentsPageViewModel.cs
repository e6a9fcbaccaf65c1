/*
 * Feeds the appointments page. The constructor seeds configuration-driven flags and subscribes to
 * the "Refresh" and "Cleanup" messages, which run refresh and cleanup. refresh announces the
 * localized labels, reloads the current user and starts GetNextAppointment, which requests
 * MYNEXTAPPOINTMENT through the base ProcessWebServiceRequest with the payload AppendPayLoad
 * builds. The answer fills the clinic fields from the first appointment, styles each appointment,
 * merges all document lists into one DocsToBring text and fills ItemList groups with matching
 * non-empty flags. ItemList copies a list into an observable collection for binding.
 */
using Config;
using Core;
using DataObjects;
using Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows.Input;
using Xamarin.Forms;
using Enums;
using Interfaces;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using RALRIVEL.Interfaces;
using DraviRia.ViewModels;
using DraviRia.Extensions;
using RALRIVEL.Config;

namespace DraviRia.ViewModels
{
    public class BaseMyAppointmentsPageViewModel : BaseViewModel, global::Interfaces.INavigationAware
    {


        public object GetViewModel()
        {
            return this;
        }


        /// <summary>
        /// Static, so every instance shares one subscriber list. The empty delegate lets refresh
        /// raise it without a null check.
        /// </summary>
        public static event HandleButton OnLoadPage = delegate { };

        private string _userName;

        private MobileUser _currentUser;


        private string _clientName;

        private string _appointmentType;
        private string _clinicName;
        private string _clinicAddress1;
        private string _clinicAddress2;
        private string _clinicPhoneNumber;
        private string _docsToBring;

        private string _infoImageURL;

        private string _appointmentDate;

        private string _appointmentmethodicon;
        private string _appointmentmethodtext;

        private bool _isAppointmethodVisible;



        /// <summary>
        /// Each of these label properties reads its string array at LangNum on every access, so a
        /// language switch appears once refresh announces the property names.
        /// </summary>
        public string TextYouDontHaveAnyAppointmentsAvailable
        {
            get
            {
                return BaseConfiguration.TextYouDontHaveAnyAppointmentsAvailable[BaseConfiguration.LangNum];
            }

        }

        public string TextNextAppointment
        {
            get
            {
                return BaseConfiguration.TextNextAppointment[BaseConfiguration.LangNum];
            }

        }

        public string TextParticipantName
        {
            get
            {
                return BaseConfiguration.TextParticipantName[BaseConfiguration.LangNum];
            }

        }

        public string TextAppointmentDateTime
        {
            get
            {
                return BaseConfiguration.TextAppointmentDateTime[BaseConfiguration.LangNum];
            }

        }

        /// <summary>
        /// Empty while there are no documents, so the header text vanishes. The DocsToBring setter
        /// announces this property whenever the documents change.
        /// </summary>
        public string TextPleaseRememberToBring
        {
            get
            {
                if (string.IsNullOrEmpty(DocsToBring))
                {
                    return string.Empty;
                }
                else
                {
                    return BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.TextrememberToBring[BaseConfiguration.LangNum] + ":";
                }
            }

        }

        public string TextPastAppointments
        {
            get
            {
                return BaseConfiguration.TextPastAppointments[BaseConfiguration.LangNum];
            }

        }

        public string TextAppointmentRequests
        {
            get
            {
                return BaseConfiguration.TextAppointmentRequests[BaseConfiguration.LangNum];
            }

        }

        public string TextAppointmentDate
        {
            get
            {
                return BaseConfiguration.TextAppointmentDate[BaseConfiguration.LangNum];
            }

        }

        public string TextFutureAppointments
        {
            get
            {
                return BaseConfiguration.TextFutureAppointments[BaseConfiguration.LangNum];
            }

        }

        /// <summary>
        /// Resolves IConfiguration on every read and picks the entry for the current language.
        /// </summary>
        public string RemenbertoBring => DependencyService.Get<IConfiguration>().GetRemenbertoBring()[BaseConfiguration.LangNum];

        /// <summary>
        /// Comes from the RALRIVEL configuration rather than BaseConfiguration, still indexed by
        /// the current language.
        /// </summary>
        public string CovidUpdate => RALRIVEL.Config.Configuration.TextCovidUpdate[BaseConfiguration.LangNum];

        /// <summary>
        /// Return text for Phone Appointment.
        /// </summary>
        public string TextPhoneAppointment
        {
            get
            {
                return BaseConfiguration.TextPhoneAppointment[BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Return text for Video Appointment.
        /// </summary>
        public string TextVideoAppointment
        {
            get
            {
                return BaseConfiguration.TextVideoAppointment[BaseConfiguration.LangNum];
            }
        }

        /// <summary>
        /// Return text for In-Person Appointment.
        /// </summary>
        public string TextInPersonAppointment
        {
            get
            {
                return BaseConfiguration.TextInPersonAppointment[BaseConfiguration.LangNum];
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                OnPropertyChanged("UserName");
            }
        }

        public MobileUser CurrentUser
        {
            get { return _currentUser; }
            set
            {
                _currentUser = value;
                OnPropertyChanged("CurrentUser");
            }
        }

        public string ClientName
        {
            get { return _clientName; }
            set
            {
                _clientName = value;
                OnPropertyChanged("ClientName");
            }

        }



        public string AppointmentType
        {
            get { return _appointmentType; }
            set
            {
                _appointmentType = value;
                OnPropertyChanged("AppointmentType");
            }

        }

        public string AppointmentDate
        {
            get { return _appointmentDate; }
            set
            {
                _appointmentDate = value;
                OnPropertyChanged("AppointmentDate");
            }

        }

        public string ClinicName
        {
            get { return _clinicName; }
            set
            {
                _clinicName = value;
                OnPropertyChanged("ClinicName");
            }

        }

        public string ClinicAddress1
        {
            get { return _clinicAddress1; }
            set
            {
                _clinicAddress1 = value;
                OnPropertyChanged("ClinicAddress1");
            }

        }

        public string ClinicAddress2
        {
            get { return _clinicAddress2; }
            set
            {
                _clinicAddress2 = value;
                OnPropertyChanged("ClinicAddress2");
            }

        }

        public string ClinicPhoneNumber
        {
            get { return _clinicPhoneNumber; }
            set
            {
                _clinicPhoneNumber = value;
                OnPropertyChanged("ClinicPhoneNumber");
            }

        }

        /// <summary>
        /// Also announces TextPleaseRememberToBring and ShowDocsToBringHeader, because both are
        /// computed from this value and have no setter of their own.
        /// </summary>
        public string DocsToBring
        {
            get { return _docsToBring; }
            set
            {
                _docsToBring = value;
                OnPropertyChanged("DocsToBring");
                OnPropertyChanged("TextPleaseRememberToBring");
                OnPropertyChanged("ShowDocsToBringHeader");
            }

        }

        /// <summary>
        /// True exactly when DocsToBring holds text.
        /// </summary>
        public bool ShowDocsToBringHeader
        {
            get
            {
                if (!string.IsNullOrEmpty(DocsToBring))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// These image and icon paths are read straight from BaseConfiguration and never announced,
        /// so they are fixed for the page's life.
        /// </summary>
        public string MapImageURL
        {

            get { return BaseConfiguration.MapImageURL; }

        }

        public string CallImageURL
        {

            get { return BaseConfiguration.CallImageURL; }

        }

        public string WarningIcon
        {

            get { return BaseConfiguration.WarningIcon; }

        }

        public string MapIcon
        {

            get { return BaseConfiguration.MapIcon; }

        }

        public string CallIcon
        {

            get { return BaseConfiguration.CallIcon; }
        }

        public string AppointmentMethodIcon
        {
            get { return _appointmentmethodicon; }
            set
            {
                _appointmentmethodicon = value;
                OnPropertyChanged(nameof(AppointmentMethodIcon));
            }
        }

        public string AppointmentMethodText
        {
            get { return _appointmentmethodtext; }
            set
            {
                _appointmentmethodtext = value;
                OnPropertyChanged(nameof(AppointmentMethodText));
            }
        }

        /// <summary>
        /// Also announces IsVisibleText, which is always the negation of this flag.
        /// </summary>
        public bool IsAppointMethodVisible
        {
            get { return _isAppointmethodVisible; }
            set
            {
                _isAppointmethodVisible = value;
                OnPropertyChanged(nameof(IsVisibleText));
                OnPropertyChanged(nameof(IsAppointMethodVisible));
            }
        }

        private bool _isVisibleText;
        public bool IsVisibleText
        {
            get
            {
                // Recomputed on every read. The field only keeps the last answer.
                return _isVisibleText = !IsAppointMethodVisible;
            }
        }


        /// <summary>
        /// Observable collections back the raw server result. The ItemList wrappers are what the
        /// page lists bind to.
        /// </summary>
        private ObservableCollection<MobileAppointment> _appointments;
        private ObservableCollection<MobileAppointment> _fappointments;
        private ItemList _futureItems;
        private ItemList _pastItems;
        private ItemList _fitems;
        private ItemList _CPItems;

        public ObservableCollection<MobileAppointment> Appointments
        {
            get { return _appointments; }
            set
            {
                _appointments = value;
                OnPropertyChanged("Appointments");
            }

        }

        public ObservableCollection<MobileAppointment> FAppointments
        {
            get { return _fappointments; }
            set
            {
                _fappointments = value;
                OnPropertyChanged("FAppointments");
            }

        }

        public ItemList FutureItems
        {
            get { return _futureItems; }
            set
            {
                _futureItems = value;
                OnPropertyChanged("FutureItems");
            }

        }

        public ItemList PastItems
        {
            get { return _pastItems; }
            set
            {
                _pastItems = value;
                OnPropertyChanged("PastItems");
            }

        }

        public ItemList FItems2
        {
            get { return _fitems; }
            set
            {
                _fitems = value;
                OnPropertyChanged("FItems2");
            }

        }

        public ItemList CPItems
        {
            get { return _CPItems; }
            set
            {
                _CPItems = value;
                OnPropertyChanged("CPItems");
            }

        }

        private string _selectedAppointmentType;
        public string SelectedAppointmentType
        {
            get { return _selectedAppointmentType; }
            set
            {
                _selectedAppointmentType = value;
                OnPropertyChanged("SelectedAppointmentType");
            }

        }

        /// <summary>
        /// Starts as "0" from the constructor.
        /// </summary>
        private string _selectedAppointmentSeqID;
        public string SelectedAppointmentSeqID
        {
            get { return _selectedAppointmentSeqID; }
            set
            {
                _selectedAppointmentSeqID = value;
                OnPropertyChanged("SelectedAppointmentSeqID");
            }

        }


        /// <summary>
        /// This and the next three flags are cleared at the start of GetNextAppointment and set
        /// only from the group counts it builds.
        /// </summary>
        private bool _isNotEmpty;
        public bool IsNotEmpty
        {
            get { return _isNotEmpty; }
            set
            {
                _isNotEmpty = value;
                OnPropertyChanged("IsNotEmpty");
            }

        }


        private bool _isFutureNotEmpty;
        public bool IsFutureNotEmpty
        {
            get { return _isFutureNotEmpty; }
            set
            {
                _isFutureNotEmpty = value;
                OnPropertyChanged("IsFutureNotEmpty");
            }

        }

        private bool _isCPNotEmpty;
        public bool IsCPNotEmpty
        {
            get { return _isCPNotEmpty; }
            set
            {
                _isCPNotEmpty = value;
                OnPropertyChanged("IsCPNotEmpty");
            }

        }

        private bool _isPastNotEmpty;
        public bool IsPastNotEmpty
        {
            get { return _isPastNotEmpty; }
            set
            {
                _isPastNotEmpty = value;
                OnPropertyChanged("IsPastNotEmpty");
            }

        }


        /// <summary>
        /// Shown only when the service returns no appointment array.
        /// </summary>
        private bool _showDefaultMessage;
        public bool ShowDefaultMessage
        {
            get { return _showDefaultMessage; }
            set
            {
                _showDefaultMessage = value;
                OnPropertyChanged("ShowDefaultMessage");
            }

        }

        private bool _showFutureAppointmentButton;
        public bool ShowFutureAppointmentButton
        {
            get { return _showFutureAppointmentButton; }
            set
            {
                _showFutureAppointmentButton = value;
                OnPropertyChanged("ShowFutureAppointmentButton");
            }

        }


        private bool _isFamilyInfoCompleted;
        public bool IsFamilyInfoCompleted
        {
            get { return _isFamilyInfoCompleted; }
            set
            {

                _isFamilyInfoCompleted = value;
                OnPropertyChanged("IsFamilyInfoCompleted");
            }

        }

        private Xamarin.Forms.Color _listHeaderColor;
        /// <summary>
        /// Read live from the theme manager's navigation bar colour on each access.
        /// </summary>
        public Xamarin.Forms.Color ListHeaderColor => _themeManager.NavigationBarBackgroundColor;

        private bool _enableWhatToBrindDocsInfo;
        public bool EnableWhatToBrindDocsInfo
        {
            get { return _enableWhatToBrindDocsInfo; }
            set
            {

                _enableWhatToBrindDocsInfo = value;
                OnPropertyChanged("EnableWhatToBrindDocsInfo");
            }

        }

        /// <summary>
        /// Selects the adjusted appointment cell. GetNextAppointment sets it when there is no
        /// document text to show.
        /// </summary>
        private bool _isAppointCellAdjustedVisible;
        public bool IsAppointCellAdjustedVisible
        {
            get { return _isAppointCellAdjustedVisible; }
            set
            {

                _isAppointCellAdjustedVisible = value;
                OnPropertyChanged("IsAppointCellAdjustedVisible");
            }

        }

        /// <summary>
        /// Stores the services and sets the localized title. It starts with selection "0", no
        /// documents and no default message, and shows the what-to-bring block unless configuration
        /// disables it.
        /// </summary>
        public BaseMyAppointmentsPageViewModel(Services.INavigator navigator, IService service, global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, IAnalyticsReport analyticsreport, global::Interfaces.IAppContext appContext) : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {

            _navigation = navigator;
            _viewFactory = viewFactory;
            Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum];
            _webservice = service;
            _dialogProvider = dialogProvider;
            SelectedAppointmentSeqID = "0";
            ShowDefaultMessage = false;
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            DocsToBring = string.Empty;
            EnableWhatToBrindDocsInfo = !configuration.DisableAppointmentsWhatToBringInfo;
            IsAppointCellAdjustedVisible = false;

            // Other code triggers a reload or a teardown by sending these messages with a string
            // sender. Each lambda runs on this instance.
            MessagingCenter.Subscribe<string, string>("Refresh", "MyAppointmentsPage", (sender, arg) => { refresh(); });
            MessagingCenter.Subscribe<string, string>("Cleanup", "MyAppointmentsPageCleanup", (sender, arg) => { cleanup(); });
        }


        /// <summary>
        /// Empties and then drops each collection, so bound lists first reset and then see a null
        /// source. The ItemList wrappers remain, and FutureItems is left as it is.
        /// </summary>
        private void cleanup()
        {
            if (Appointments != null)
            {
                Appointments.Clear();
                Appointments = null;
            }
            if (FItems2 != null && FItems2.Items != null)
            {
                FItems2.Items.Clear();
                FItems2.Items = null;
            }
            if (PastItems != null && PastItems.Items != null)
            {
                PastItems.Items.Clear();
                PastItems.Items = null;
            }
            if (CPItems != null && CPItems.Items != null)
            {
                CPItems.Items.Clear();
                CPItems.Items = null;
            }
            DocsToBring = string.Empty;
            ShowDefaultMessage = false;
            ActiveEBTCard = "";
            IsAppointCellAdjustedVisible = false;
        }

        public BaseMyAppointmentsPageViewModel() : base()
        {
        }


        /// <summary>
        /// The order matters. base.refresh runs first, then the flags and DocsToBring are reset
        /// from configuration and every label is announced. CurrentUser is reloaded before
        /// GetNextAppointment, because AppendPayLoad returns null without a user.
        /// </summary>
        public override void refresh()
        {
            FaTitle = BaseConfiguration.TextAppointments[0];
            base.refresh();
            ShowDefaultMessage = false;
            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            EnableWhatToBrindDocsInfo = !configuration.DisableAppointmentsWhatToBringInfo;
            DocsToBring = string.Empty;
            Title = BaseConfiguration.TextAppointments[BaseConfiguration.LangNum];
            IsAppointCellAdjustedVisible = false;
            OnPropertyChanged("TextYouDontHaveAnyAppointmentsAvailable");
            OnPropertyChanged("TextNextAppointment");
            OnPropertyChanged("TextParticipantName");
            OnPropertyChanged("TextAppointmentDateTime");
            OnPropertyChanged("TextPleaseRememberToBring");
            OnPropertyChanged("TextPastAppointments");
            OnPropertyChanged("TextAppointmentRequests");
            OnPropertyChanged("TextAppointmentDate");
            OnPropertyChanged("TextFutureAppointments");
            OnPropertyChanged("AppointmentMethodIcon");
            OnPropertyChanged("AppointmentMethodText");
            OnPropertyChanged("IsAppointCellAdjustedVisible");
            OnPropertyChanged("CovidUpdate");
            OnPropertyChanged("RemenbertoBring");
            CurrentUser = CurrentUserSingleton.Instance.CurrentUser;
            // GetNextAppointment is async void, so it returns at its first await, and OnLoadPage
            // fires before the appointment data arrives.
            GetNextAppointment();
            GetFutureAppointment();

            OnLoadPage(true);
        }

        /// <summary>
        /// Clears every non-empty flag before awaiting the request, so the page shows no lists
        /// while the call is in flight. IsBusy is cleared at the end on both paths.
        /// </summary>
        public override async void GetNextAppointment()
        {

            IsNotEmpty = false;
            IsFutureNotEmpty = false;
            IsPastNotEmpty = false;
            ShowDefaultMessage = false;
            IsCPNotEmpty = false;
            MobileAppointment[] appointments =
                (MobileAppointment[])await ProcessWebServiceRequest(WebServiceRequestType.MYNEXTAPPOINTMENT);
            IConfiguration configuration = DependencyService.Get<IConfiguration>();

            // A null result means nothing to show: the default message appears and the existing
            // lists are emptied but kept.
            if (appointments != null)
            {

                Appointments = new ObservableCollection<MobileAppointment>(appointments);
                // The clinic and date fields come from the first appointment, so a non-null result
                // is expected to hold at least one entry.
                ClinicName = Appointments[0].Clinic;
                ClinicPhoneNumber = Appointments[0].ClinicPhoneNumber;
                ClinicAddress1 = Appointments[0].ClinicAddress;
                ClinicAddress2 = Appointments[0].ClinicAddress2;
                AppointmentDate = Appointments[0].AppointmentDate;
                // The method row shows only when the first appointment carries a method code and
                // configuration enables it. Codes "1", "2" and "3" map to in-person, phone and
                // video. Any other code keeps the icon and text from the previous load.
                IsAppointMethodVisible = Appointments[0].AppointmentMethod != null ? configuration.EnableAppointmentMethod : false;
                if (IsAppointMethodVisible)
                {
                    if (Appointments[0].AppointmentMethod == "1")
                    {
                        AppointmentMethodIcon = BaseConfiguration.PersonIcon;
                        AppointmentMethodText = TextInPersonAppointment;
                    }
                    else if (Appointments[0].AppointmentMethod == "2")
                    {
                        AppointmentMethodIcon = BaseConfiguration.PhoneRingIcon;
                        AppointmentMethodText = TextPhoneAppointment;
                    }
                    else if (Appointments[0].AppointmentMethod == "3")
                    {
                        AppointmentMethodIcon = BaseConfiguration.VideoCameraIcon;
                        AppointmentMethodText = TextVideoAppointment;
                    }
                }

                List<MobileAppointment> all_appnt_list = Appointments.OfType<MobileAppointment>().ToList();
                var pitems = new List<MobileAppointment>();
                var ptitems = new List<MobileAppointment>();
                var cpitems = new List<MobileAppointment>();

                // Every appointment goes into pitems. Those with date type "P" are tagged "P" and
                // the rest "F".
                foreach (var o in all_appnt_list)
                {
                    if (o.AppointmentDateType.Equals("P"))
                    {
                        o.PastApp = "P";
                        pitems.Add(o);
                    }
                    else
                    {
                        o.PastApp = "F";
                        // The service sends line breaks as a literal backslash followed by n.
                        // Future appointments get them turned into CRLF, plus the theme colours,
                        // fonts and corner radius.
                        var temp = o.DocsToBring.ToString().Replace("\\n", "\r\n");
                        o.DocsToBring = temp;

                        o.BorderColorFrameAppoint = NavigationBarBackground;
                        o.BackgroundFrameAppoint = FrameBackgroundColor;
                        o.TextColor = EntryTextColor;
                        o.AppointmentFontSize = FontSizeLarge;
                        o.AppointmentFontSize2 = FontSizeSmall;
                        o.CornerRadius = RoundedCornerView10Radius;

                        // The border width is 1 on iOS and 3 on Android. Other platforms keep the
                        // appointment's own value.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            o.BorderWidthApp2 = 1;
                        }
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            o.BorderWidthApp2 = 3;
                        }

                        pitems.Add(o);
                    }
                }

                // DocsToBring is rebuilt from scratch, one block per appointment that has document
                // text. Example: client Ana with "ID", an escaped newline, then "Card" gives the
                // localized TextFor word, " Ana:", then a new line "• ID" and a new line "• Card".
                // A second client's block starts on its own line.
                DocsToBring = "";
                foreach (var o in pitems)
                {
                    if (!string.IsNullOrEmpty(o.DocsToBring.Trim()))
                    {
                        if (EnableWhatToBrindDocsInfo)
                        {
                            // Each block that is added switches back to the normal cell, even if
                            // an earlier appointment without documents chose the adjusted one.
                            IsAppointCellAdjustedVisible = false;
                            if (!string.IsNullOrEmpty(DocsToBring))
                                DocsToBring = DocsToBring + "\n";
                            DocsToBring = DocsToBring + BaseConfiguration.TextFor[BaseConfiguration.LangNum] + " " + o.ClientName + ":";
                            // Any "<name>" placeholder is replaced by the client's name before
                            // splitting on newline characters. Each line is then trimmed and
                            // bulleted.
                            var docslist = o.DocsToBring.Replace("\\n", "\n").Replace("<name>", o.ClientName).Split("\n".ToCharArray());
                            foreach (var dl in docslist)
                            {
                                if (!string.IsNullOrEmpty(DocsToBring))
                                {
                                    DocsToBring = DocsToBring + "\n";
                                }
                                DocsToBring = DocsToBring + "• " + dl.Trim();
                                if (string.IsNullOrEmpty(DocsToBring))
                                {
                                    DocsToBring = "";
                                    IsAppointCellAdjustedVisible = true;
                                    EnableWhatToBrindDocsInfo = false;
                                    OnPropertyChanged("DocsToBring");
                                    OnPropertyChanged("IsAppointCellAdjustedVisible");
                                }
                            }
                        }
                        else
                        {
                            // With the block disabled, an appointment that has documents still
                            // selects the adjusted cell while no text has been gathered.
                            if (string.IsNullOrEmpty(DocsToBring))
                            {
                                IsAppointCellAdjustedVisible = true;
                                OnPropertyChanged("DocsToBring");
                                OnPropertyChanged("IsAppointCellAdjustedVisible");
                            }
                        }
                    }
                    else
                    {
                        // An appointment with blank document text adds nothing; with no text
                        // gathered so far it switches to the adjusted cell.
                        if (string.IsNullOrEmpty(DocsToBring))
                        {
                            IsAppointCellAdjustedVisible = true;
                            OnPropertyChanged("IsAppointCellAdjustedVisible");
                        }
                    }
                }
                // If the block is enabled but the appointments produced no text at all, the
                // adjusted cell is used and the block is switched off. The next refresh re-reads
                // the setting from configuration.
                if (EnableWhatToBrindDocsInfo)
                {
                    if ((pitems.Count > 0) && (string.IsNullOrEmpty(DocsToBring)))
                    {
                        IsAppointCellAdjustedVisible = true;
                        EnableWhatToBrindDocsInfo = false;
                    }
                }
                // FutureItems holds every appointment from pitems, in the order the service
                // returned them.
                FutureItems = new ItemList(pitems);

                // Sorted ascending by the AppointmentDate string and then reversed, so each list
                // ends up in descending string order.
                var cp_items = cpitems.OrderBy(o => o.AppointmentDate).ToList();
                var p_items = ptitems.OrderBy(o => o.AppointmentDate).ToList();

                p_items.Reverse();
                cp_items.Reverse();

                CPItems = new ItemList(cp_items);
                PastItems = new ItemList(p_items);
                // IsNotEmpty is true when any of the three groups has items. Each group's own flag
                // follows its own count.
                if (PastItems.Items.Count > 0 || FutureItems.Items.Count > 0 || cp_items.Count > 0)
                {
                    IsNotEmpty = true;
                }
                if (PastItems.Items.Count > 0)
                {
                    IsPastNotEmpty = true;
                }
                if (FutureItems.Items.Count > 0)
                {
                    IsFutureNotEmpty = true;
                }
                if (cp_items.Count > 0)
                {
                    IsCPNotEmpty = true;
                }
            }

            else
            {
                ShowDefaultMessage = true;
                clearRefresh();
            }

            IsBusy = false;

        }


        /// <summary>
        /// Contains no await and only hides the future-appointment button.
        /// </summary>
        public override async void GetFutureAppointment()
        {
            ShowFutureAppointmentButton = false;
        }

        /// <summary>
        /// Returns null when no user is loaded and a parameter set otherwise. Only
        /// MYNEXTAPPOINTMENT gets the user token from the singleton and the language code at
        /// LangNum; other request types get an empty set.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            var requestParams = new RequestParams();

            if (CurrentUser == null)
                return null;

            if (requestType == WebServiceRequestType.MYNEXTAPPOINTMENT)
            {
                requestParams.Add("Token", CurrentUserSingleton.Instance.CurrentUser.UserToken);
                requestParams.Add("Language", BaseConfiguration.LangCodeList[BaseConfiguration.LangNum]);
            }

            return requestParams;
        }

        /// <summary>
        /// Unlike cleanup, empties the lists but keeps the collections in place, so bindings stay
        /// attached to the same objects.
        /// </summary>
        private void clearRefresh()
        {
            if (FItems2 != null && FItems2.Items != null)
            {
                FItems2.Items.Clear();
            }
            if (PastItems != null && PastItems.Items != null)
            {
                PastItems.Items.Clear();
            }
            if (CPItems != null && CPItems.Items != null)
            {
                CPItems.Items.Clear();
            }
        }

        /// <summary>
        /// Logs under the untranslated title at index 0. It dials the clinic number only when an
        /// IHelper implementation is registered.
        /// </summary>
        private void OnCallCommandPress()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAppointments[0], nameof(OnCallCommandPress));
            var helper = DependencyService.Get<IHelper>();
            if (helper != null)
            {
                helper.Dial(ClinicPhoneNumber);
            }
        }

        private void OnMapCommandPress()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextAppointments[0], nameof(OnMapCommandPress));
            // The two address lines are joined with a space and encoded per platform.
            // WebUtility.UrlEncode turns spaces into "+" for the Apple Maps and geo URIs, while
            // Uri.EscapeDataString gives "%20" for Bing Maps. Other platforms open nothing.
            var clinicaAdress = $"{ClinicAddress1} {ClinicAddress2}";
            switch (Device.OS)
            {
                case TargetPlatform.iOS:
                    Device.OpenUri(
                      new System.Uri($"http://maps.apple.com/?q={WebUtility.UrlEncode(clinicaAdress)}"));
                    break;
                case TargetPlatform.Android:
                    Device.OpenUri(new System.Uri(
                     $"geo:0,0?q={WebUtility.UrlEncode(clinicaAdress)}"));
                    break;
                case TargetPlatform.WinPhone:
                case TargetPlatform.Windows:
                    Device.OpenUri(new System.Uri(
                        $"bingmaps:?where={Uri.EscapeDataString(clinicaAdress)}"));
                    break;
                default:
                    break;
            }

        }


        /// <summary>
        /// These are expression-bodied, so each read creates a new Command. The selection command
        /// does nothing.
        /// </summary>
        public ICommand CallCommand => new Command(OnCallCommandPress);
        public ICommand MapCommand => new Command(OnMapCommandPress);
        public ICommand SelectedItemCommand => new Command(() => { });


    }


    /// <summary>
    /// Wraps appointments for binding. Replacing Items raises PropertyChanged; adding or removing
    /// entries is reported by the ObservableCollection itself.
    /// </summary>
    public class ItemList : INotifyPropertyChanged
    {
        public ObservableCollection<MobileAppointment> _items;

        public ObservableCollection<MobileAppointment> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                OnPropertyChanged("Items");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies the given list item by item into a new collection, so later changes to the source
        /// list are not seen.
        /// </summary>
        public ItemList(List<MobileAppointment> itemList)
        {
            Items = new ObservableCollection<MobileAppointment>();
            foreach (var item in itemList)
            {
                Items.Add(item);
            }
        }
    }


}
