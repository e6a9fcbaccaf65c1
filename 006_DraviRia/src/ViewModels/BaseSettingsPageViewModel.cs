/*
 * Backs the settings page: localized labels, the service URLs, the effective date code, language
 * choice, a biometric sign-in switch and a log view. Choosing a language sets SelectedLangIndex,
 * which writes LangNum one lower, and that relabels every text property. Save checks the entries,
 * copies them into the shared configuration and the persisted application properties, then pops
 * the page. Switching biometrics on runs a platform check and then the fingerprint plugin prompt,
 * whose result in SetResult decides the stored preference. refresh, also run on a "Refresh"
 * message from "SettingsPage", reloads everything from configuration.
 */
using Config;
using Enums;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DraviRia.Extensions;
using Factories;
using Interfaces;
using Services;
using DalsaNor.Interfaces;
using SoldaRex.Models;
using SoldaRex.Services;
using Xamarin.Forms;
using System;


namespace DraviRia.ViewModels
{
	/// <summary>
	/// Signature of OnSetPulldownSelection; refresh passes the stored language number plus one,
	/// which is a pulldown position.
	/// </summary>
	public delegate void SetPulldownSelection(int SelectedLangIndex);
    public class BaseSettingsPageViewModel : BaseViewModel
	{
        #region Class Variables
        /// <summary>
        /// Editable values bound to the page; Save copies them into configuration. _langNum is the
        /// language number as a string, and "-1" selects the device-language display in Language.
        /// </summary>
        protected string _url;
        protected string _willowURL;
        protected string _effDateCode;
        protected string _langNum;
        string _textVersion;
        string _textURL;
        string _textWillowURL;
        string _textEffectiveDateCode;
        string _textSave;
        string _textLanguage;
        string _textSelectLanguage;
        /// <summary>
        /// Holds "true" or "false" as strings for the bindings; ShowProdSettings is derived from
        /// it.
        /// </summary>
        string _showNonProdSettings;
        // binding to xaml did not work with two separate hideProdSettings and hideNonProdSettings!!
        string _showLanguageSettings;
        /// <summary>
        /// Pulldown position, always one more than the language number written to LangNum.
        /// </summary>
        int _selectedLangIndex;
        string _usePasscodeTouchOrFaceID;
        public string TextEnvironment
        {
            get
            {
                return @BaseConfiguration.TextEnvironment[BaseConfiguration.LangNum];
            }
        }

        public string CurrentEnvironment
        {
            get
            {
                return ((WCCEnum)BaseConfiguration.CurrentServiceEnvironment).Name;
            }
        }


        public string TextEnableBiometricAuthentication
        {
            get
            {
                return @BaseConfiguration.TextEnable[BaseConfiguration.LangNum] + ' ' + @UsePasscodeTouchOrFaceID;
            }
        }

        /// <summary>
        /// On iOS the authentication type from the service maps to a localized label, and any
        /// unrecognized type gives an empty string. Every other platform gets the fingerprint
        /// label. Assignments are ignored.
        /// </summary>
        public string AuthType
        {
            get
            {
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    var authType = DependencyService.Get<IBiometricAuthService>().GetAuthenticationType();
                    if (authType.Equals("TouchId"))
                    {
                        return @BaseConfiguration.TextTouchID[BaseConfiguration.LangNum];
                    }
                    else if (authType.Equals("FaceId"))
                    {
                        return @BaseConfiguration.TextFaceID[BaseConfiguration.LangNum];
                    }
                    else if (authType.Equals("Passcode"))
                    {
                        return @BaseConfiguration.TextPasscode[BaseConfiguration.LangNum];
                    }
                    else
                    {
                        return String.Empty;
                    }
                }
                else
                {
                    return @BaseConfiguration.TextFingerPrintID[BaseConfiguration.LangNum];
                }
                
            }
            set
            {

            }
        }
        /// <summary>
        /// Read fresh from the app context on each get; nothing here raises a change notification
        /// for it.
        /// </summary>
        public bool IsBiometricAuthenticationSwitchVisible
        {
            get
            {
                return _iAppContext.IsLoggedIn;

            }
        }
        public string TextVersion
        {
            get { return _textVersion; }
            set
            {
                _textVersion = value;
                OnPropertyChanged("TextVersion");
            }
        }
        public string TextURL
        {
            get { return _textURL; }
            set
            {
                _textURL = value;
                OnPropertyChanged("TextURL");
            }
        }

        public string TextWillowURL
        {
            get { return _textWillowURL; }
            set
            {
                _textWillowURL = value;
                OnPropertyChanged("TextWillowURL");
            }
        }

        public string TextEffectiveDateCode
        {
            get { return _textEffectiveDateCode; }
            set
            {
                _textEffectiveDateCode = value;
                OnPropertyChanged("TextEffectiveDateCode");
            }
        }
        
        public string TextSave
        {
            get { return _textSave; }
            set
            {
                _textSave = value;
                OnPropertyChanged("TextSave");
            }
        }        
        public string TextLanguage
        {
            get { return _textLanguage; }
            set
            {
                _textLanguage = value;
                OnPropertyChanged("TextLanguage");
            }
        }      
        public string TextSelectLanguage
        {
            get { return _textSelectLanguage; }
            set
            {
                _textSelectLanguage = value;
                OnPropertyChanged("TextSelectLanguage");
            }
        }
        /// <summary>
        /// For "-1" the text is the device language, indexed by DevLangNum. The loop leaves counter
        /// at the last of the first three codes that DevLang starts with. If DevLang starts with
        /// LangCodeList[1], counter is 1 and the plain device text is returned. If none match, the
        /// device language and a not-available note are appended. Any other value shows
        /// LangList[LNum].
        /// </summary>
        public string Language
        {
            get
            {
                if (Convert.ToInt16(_langNum) == -1)
                {
                    var counter = -1;
                    // Assumes LangCodeList has at least three entries.
                    for (var i = 0; i < 3; i++)
                    {
                        if (Config.BaseConfiguration.DevLang.StartsWith(Config.BaseConfiguration.LangCodeList[i]))
                        {
                            counter = i;
                        }
                    }

                    if (counter == -1)
                    {
                        return @BaseConfiguration.TextDevice[BaseConfiguration.DevLangNum] + ": " + @BaseConfiguration.LangList[BaseConfiguration.DevLangNum] + " (" + @BaseConfiguration.LangCodeList[BaseConfiguration.DevLangNum] + ") (" + Config.BaseConfiguration.DevLang + " " + @BaseConfiguration.TextnotAvail[BaseConfiguration.DevLangNum] + ")";
                    }

                    return @BaseConfiguration.TextDevice[BaseConfiguration.DevLangNum] + ": " + @BaseConfiguration.LangList[BaseConfiguration.DevLangNum] + " (" + @BaseConfiguration.LangCodeList[BaseConfiguration.DevLangNum] + ")";
                }

                return @BaseConfiguration.LangList[LNum] + " (" + @BaseConfiguration.LangCodeList[LNum] + ")";
            }
        }
        public string AppVersion
        {
            get
            {
                // Produces text shaped like "v <version> ( Build <build> )".
                return "v " + DependencyService.Get<Interfaces.IConfiguration>().CurrentAppVersion + " ( Build " + DependencyService.Get<Interfaces.IConfiguration>().CurrentAppBuildNumber + " )";
            }
        }
        public string AuthTypeAndroid { get; set; }
        #endregion

        #region Properties
        public string URL
        {
            get { return _url; }
            set
            {
                _url = value;
                OnPropertyChanged("URL");
            }
        }

        public string WillowURL
        {
            get { return _willowURL; }
            set
            {
                _willowURL = value;
                OnPropertyChanged("WillowURL");
            }
        }

        public string EffDateCode
        {
            get { return _effDateCode; }
            set
            {
                _effDateCode = value;
                OnPropertyChanged("EffDateCode");
            }
        }

        /// <summary>
        /// _langNum must be stored first, because every label below is indexed through LNum, which
        /// parses _langNum.
        /// </summary>
        public string LangNum
        {
            get { return _langNum; }
            set
            {
                _langNum = value;

                Title = BaseConfiguration.TextSettings[LNum];
                TextVersion = BaseConfiguration.TextVersion[LNum];
                TextLanguage = BaseConfiguration.TextLanguage[LNum];
                TextSelectLanguage = BaseConfiguration.TextSelectLanguage[LNum];
                TextURL = BaseConfiguration.TextURL[LNum];
                TextWillowURL = BaseConfiguration.TextWillowChat[LNum];
                TextEffectiveDateCode = BaseConfiguration.TextEffectiveDateCode[LNum];
                TextSave = BaseConfiguration.TextSave[LNum];
                
                OnPropertyChanged("LangNum");

            }
        }
        /// <summary>
        /// Parses _langNum; anything outside 0..2, including "-1", falls back to the device
        /// language number. "1" gives 1 and "-1" gives DevLangNum. A non-numeric string makes
        /// Convert.ToInt16 throw FormatException.
        /// </summary>
        public int LNum
        {
            get
            {
                var lnum = Convert.ToInt16(_langNum);
                if (lnum < 0 || lnum > 2)
                {
                    return BaseConfiguration.DevLangNum;
                }

                return lnum;
            }
        }

        public string ShowNonProdSettings
        {
            get
            {
                return _showNonProdSettings;
            }
            set
            {
                _showNonProdSettings = value;
                // ShowProdSettings has no field of its own, so it must be announced whenever this
                // value changes.
                OnPropertyChanged("ShowProdSettings");

                OnPropertyChanged("ShowNonProdSettings");

            }
        }
        /// <summary>
        /// The inverse of ShowNonProdSettings as a string: anything other than exactly "true"
        /// yields "true".
        /// </summary>
        public string ShowProdSettings
        {
            get
            {
                if (_showNonProdSettings.Equals("true"))
                {
                    return "false";
                }
                else
                {
                    return "true";
                }

            }
        }

        /// <summary>
        /// refresh sets this to "false" while the user is logged in, so the language choice is
        /// shown only when logged out.
        /// </summary>
        public string ShowLanguageSettings
        {
            get
            {
                return _showLanguageSettings;
            }
            set
            {
                _showLanguageSettings = value;
                OnPropertyChanged("ShowLanguageSettings");

            }
        }


        /// <summary>
        /// Position 0 becomes LangNum "-1" (device language), and position 2 becomes "1". Through
        /// the LangNum setter this also relabels the page.
        /// </summary>
        public int SelectedLangIndex
        {
            get
            {
                return _selectedLangIndex;
            }
            set
            {
                _selectedLangIndex = value;

                LangNum = string.Format("{0}", _selectedLangIndex - 1);

                OnPropertyChanged("SelectedLangIndex");

            }
        }
        /// <summary>
        /// Recomputed from DeviceCapability on each get and cached in _usePasscodeTouchOrFaceID,
        /// which AuthenticateAsync reads for its title. On iOS an unrecognized capability keeps the
        /// previously cached text. On Android the three fingerprint spellings and "Passcode" all
        /// give the biometric label whatever AuthTypeAndroid holds, and anything else gives "".
        /// Other platforms return whatever was cached last.
        /// </summary>
        public string UsePasscodeTouchOrFaceID
        {
            get
            {

                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    if (DeviceCapability.Equals("TouchId"))
                    {
                        
                        _usePasscodeTouchOrFaceID = @BaseConfiguration.TextTouchID[BaseConfiguration.LangNum];
                    }
                    else if (DeviceCapability.Equals("FaceId"))
                    {                         
                        _usePasscodeTouchOrFaceID = @BaseConfiguration.TextFaceID[BaseConfiguration.LangNum];
                    }
                    else if (DeviceCapability.Equals("Passcode"))
                    {
                        _usePasscodeTouchOrFaceID = @BaseConfiguration.TextPasscode[BaseConfiguration.LangNum];
                    }
                }
                else if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                {                    
                    if (DeviceCapability.Equals("FingerPrint"))
                    {
                        if (AuthTypeAndroid.Equals("Face"))
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);
                        else
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);

                    }
                    else if (DeviceCapability.Equals("fingerprint"))
                    {
                        if (AuthTypeAndroid.Equals("Face"))
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);
                        else
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);

                    }
                    else if (DeviceCapability.Equals("Fingerprint"))
                    {
                        if (AuthTypeAndroid.Equals("Face"))
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);
                        else
                            _usePasscodeTouchOrFaceID = string.Format(@BaseConfiguration.TextBiometric[BaseConfiguration.LangNum]);

                    }
                    else if(DeviceCapability.Equals("Passcode"))
                    {
                        _usePasscodeTouchOrFaceID = @BaseConfiguration.TextBiometric[BaseConfiguration.LangNum];
                    }
                    else
                    {
                        _usePasscodeTouchOrFaceID = "";
                    }
                }
                 return _usePasscodeTouchOrFaceID;
                
            }
            set { }
        }
        /// <summary>
        /// Backing field for the switch; SetResult writes it directly when the prompt finishes.
        /// </summary>
        private bool _isTouchIDEnabled;
        /// <summary>
        /// Switching on is accepted without a prompt if the stored preference is already on.
        /// Otherwise the platform must report a usable method before the prompt runs, and failing
        /// that the switch stays off and an alert appears if the device is biometric-capable.
        /// Switching off clears the stored preference at once. With the constructor's initial
        /// false, value equals the field, so only the notification fires.
        /// </summary>
        public bool IsTouchIDEnabled
        {
            get { return _isTouchIDEnabled; }
            set
            {
                if (value != _isTouchIDEnabled)
                {
                    if (value)
                    {
                        if (BaseConfiguration.UserEnableBiometricAuthentication == value)
                        {
                            _isTouchIDEnabled = value;
                            // Returns before OnPropertyChanged; this is the path the constructor
                            // takes when the stored preference is already on.
                            return;
                        }
                        else
                        {
                            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                            {
                                var nn = DependencyService.Get<IBiometricAuthService>().GetAuthenticationType();
                                if (nn.Equals("TouchId") || nn.Equals("FaceId") || nn.Equals("Passcode"))
                                {
                                    _isTouchIDEnabled = value;
                                    // OnAuthenticate is async void, so the setter returns before
                                    // the prompt finishes; SetResult later keeps or reverts the
                                    // switch.
                                    OnAuthenticate();
                                }
                                else
                                {
                                    _isTouchIDEnabled = false;
                                    if (IsBiometricCapable)
                                    {
                                        base.DisplayBiometricsNotConfiguredAlert();
                                    }
                                }
                            }
                            // A platform other than iOS or Android matches neither branch, so the
                            // field stays unchanged.
                            if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                            {                                
                                if (DependencyService.Get<IBiometricAuthService>().fingerprintEnabled())
                                {
                                    _isTouchIDEnabled = value;
                                    OnAuthenticate();
                                }
                                else
                                {
                                    _isTouchIDEnabled = false;
                                    
                                    if (IsBiometricCapable)
                                    {
                                        base.DisplayBiometricsNotConfiguredAlert();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        _isTouchIDEnabled = false;
                        ToggleSwitch();
                    }
                }
                // Raised for rejected changes as well, so the bound switch snaps back to the
                // field's value.
                OnPropertyChanged("IsTouchIDEnabled");
            }
        }
        /// <summary>
        /// Only clears the persisted biometric preference; it has no awaits, so it runs
        /// synchronously.
        /// </summary>
        private async void ToggleSwitch()
        {
            BaseConfiguration.UserEnableBiometricAuthentication = false;
        }
        string _logText;
        HtmlWebViewSource _cameraLog;
        int _scrollWidth;

        public string TextClearLog
        {
            get
            {
                return BaseConfiguration.TextClearLog[BaseConfiguration.LangNum];
            }
        }
        public string LogText
        {
            get
            {
                return _logText;
            }
            set
            {
                _logText = value;
                OnPropertyChanged("LogText");
            }
        }
        /// <summary>
        /// A new Command is built on each get. Running it empties LogText and replaces the web view
        /// with a blank page that only sets the viewport scale.
        /// </summary>
        public ICommand ClearLogCommand
        {
            get
            {
                return new Command(() => {
                    LogText = "";
                    HtmlWebViewSource tempSource = new HtmlWebViewSource
                    {
                        Html = @"<html><head><meta name= ""viewport"" content = ""initial-scale=1.0"" /></ head ></html>"
                    };
                    CameraLog = tempSource;
                    OnPropertyChanged("CameraLog");
                }
                );
            }
        }
        public HtmlWebViewSource CameraLog
        {
            get { return _cameraLog; }
            set
            {
                _cameraLog = value;
                OnPropertyChanged("CameraLog");
            }
        }
        /// <summary>
        /// Initialized from BaseConfiguration.DeviceWidth in the constructor.
        /// </summary>
        public int ScrollWidth
        {
            get { return _scrollWidth; }
            set
            {
                _scrollWidth = value;
                OnPropertyChanged("ScrollWidth");
            }
        }
        #endregion

        #region Constructors
        public BaseSettingsPageViewModel(INavigator navigator, IService service, IDialogProvider dialogProvider, IViewFactory viewFactory, IThemeManager themeManager, IAnalyticsReport analyticsreport, IAppContext appContext)
                  : base(navigator, service, dialogProvider, viewFactory, themeManager, analyticsreport, appContext)
        {
            // Set before anything else so ShowProdSettings has a value to invert.
            ShowNonProdSettings = BaseConfiguration.ShowNonProdSettings == true ? "true" : "false";
            Title = BaseConfiguration.TextSettings[0];
            
            _navigation = navigator;
            _viewFactory = viewFactory;
            // If the stored preference is on, this takes the setter's early-return path, so no
            // prompt is shown when the page opens.
            IsTouchIDEnabled = BaseConfiguration.UserEnableBiometricAuthentication;
            _webservice = service;
            _dialogProvider = dialogProvider;
            AuthTypeAndroid = string.Empty;
            // Goes through the SelectedLangIndex and LangNum setters, which also replace the
            // index-0 title with the current language's labels.
            SelectedLangIndex = BaseConfiguration._langNum + 1;
            ScrollWidth = BaseConfiguration.DeviceWidth;
            DeviceCapability = DependencyService.Get<IBiometricAuthService>().GetDeviceBiometricCapability();

            // Lets other code ask this page to reload by sending "Refresh" with "SettingsPage" as
            // the sender.
            MessagingCenter.Subscribe<string, string>("Refresh", "SettingsPage", (sender, arg) => {
                refresh();
                }
            );
            // The label depends on DeviceCapability, which is only known after the call above.
            OnPropertyChanged("TextEnableBiometricAuthentication");
        }

        public BaseSettingsPageViewModel()
        {
        }

        #endregion

        #region Public Events
        /// <summary>
        /// Starts with an empty handler, so refresh can raise it even when no view has subscribed.
        /// </summary>
        public static event SetPulldownSelection OnSetPulldownSelection = (a) => { };
        #endregion

        #region Public Methods

        /// <summary>
        /// Contains no await; it blocks on the service task's Result. "Face" sets AuthTypeAndroid
        /// to "Face", and any other result to "Fingerprint". The two labels that depend on it are
        /// then re-announced.
        /// </summary>
        public async Task test2Async()
        {
            var authTypeResult = DependencyService.Get<IBiometricAuthService>().GetAuthTypeForFingerprint().Result;
            if (authTypeResult.Equals("Face"))
                AuthTypeAndroid = "Face";
            else
                AuthTypeAndroid = "Fingerprint";
            OnPropertyChanged("UsePasscodeTouchOrFaceID");
            OnPropertyChanged("TextEnableBiometricAuthentication");


        }
        /// <summary>
        /// Reloads the page state from configuration and the biometric service. The LangNum
        /// assignment relabels the page. The event moves the view's pulldown to the stored
        /// language, passing the number plus one. The log view is reset to an empty page.
        /// </summary>
        public override void refresh()
        {
            FaTitle = BaseConfiguration.TextSettings[0];
            base.refresh();


            IConfiguration configuration = DependencyService.Get<IConfiguration>();
            DeviceCapability = Xamarin.Forms.DependencyService.Get<IBiometricAuthService>().GetDeviceBiometricCapability();
           
            URL = configuration.ApplicationBaseURL;
            WillowURL = configuration.WillowURL;
            EffDateCode = BaseConfiguration.EffDateCode;
            LangNum = BaseConfiguration._langNum.ToString();
            ShowNonProdSettings = BaseConfiguration.ShowNonProdSettings == true ? "true" : "false";
            ShowLanguageSettings = _iAppContext.IsLoggedIn == true ? "false" : "true";
            
            OnSetPulldownSelection(BaseConfiguration._langNum+1);
            
            OnPropertyChanged("TextEnableBiometricAuthentication");


            CameraLog = new HtmlWebViewSource();
            HtmlWebViewSource tempSource = new HtmlWebViewSource
            {
                Html = @"<html><head><meta name= ""viewport"" content = ""initial-scale=1.0"" /></ head >< body ></body></html>"
            };

            CameraLog = tempSource;
            LogText = "";
            base.OnPropertyChanged("CameraLog");
        }
        #endregion

        #region Public Overriden Methods
        /// <summary>
        /// Settings sends no request data, so an empty parameter set is returned for every request
        /// type.
        /// </summary>
        public override RequestParams AppendPayLoad(WebServiceRequestType requestType)
        {
            RequestParams parameters = new RequestParams();
            return parameters;
        }

        #endregion

        #region IFingerprint
        /// <summary>
        /// Thin static wrapper over Convert.ToBase64String.
        /// </summary>
        public static string Base64Encode(byte[] bytes)
        {
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Building the reason reads UsePasscodeTouchOrFaceID, which refreshes the cached field
        /// that AuthenticateAsync then uses for the title.
        /// </summary>
        private async void OnAuthenticate()
        {
            await AuthenticateAsync(string.Format(@BaseConfiguration.TextAuthenticateToAccess[BaseConfiguration.LangNum], UsePasscodeTouchOrFaceID));
        }

        /// <summary>
        /// The title and reason come from localized templates filled with the authentication
        /// method's label. Alternative authentication and confirmation are turned on.
        /// </summary>
        private async Task AuthenticateAsync(string reason, string cancel = null, string fallback = null, string tooFast = null)
        {

            var conf = new AuthenticationRequestConfiguration($"{string.Format(@BaseConfiguration.TextTitleToAccess[BaseConfiguration.LangNum], _usePasscodeTouchOrFaceID)}", $"{reason}")
            {
                CancelTitle = @BaseConfiguration.TextCancel[BaseConfiguration.LangNum],
                // For some reason FallbackTitle is Use Pin even on Android, so we need to override it
                FallbackTitle = $"{@BaseConfiguration.TextPasscode[BaseConfiguration.LangNum]}",
                AllowAlternativeAuthentication = true,
                ConfirmationRequired = true
            };

            // The "moved too fast" hint reuses the reason text.
            conf.HelpTexts.MovedTooFast = $"{string.Format(@BaseConfiguration.TextAuthenticateToAccess[BaseConfiguration.LangNum], UsePasscodeTouchOrFaceID)}";

            var cancellationToken = new CancellationTokenSource().Token;
            var result = await CrossFingerprint.Current.AuthenticateAsync(conf, cancellationToken);

            // The plugin's result decides the switch state and the stored preference.
            SetResult(result);
        }



        /// <summary>
        /// On success, the preference is stored as on and the field set without a notification,
        /// because the switch already shows on. On failure, the switch is turned off and announced.
        /// A Failed status also clears the stored preference, and NotAvailable shows the
        /// not-configured alert. Any other status, such as Canceled, leaves the stored preference
        /// as it was.
        /// </summary>
        void SetResult(FingerprintAuthenticationResult result)
        {
            if (result.Authenticated)
            {
                BaseConfiguration.UserEnableBiometricAuthentication = true;
                _isTouchIDEnabled = true;
            }
            else
            {
                if (_isTouchIDEnabled)
                {
                    _isTouchIDEnabled = false;
                }

                OnPropertyChanged("IsTouchIDEnabled");


                if (!result.Authenticated && result.Status == FingerprintAuthenticationResultStatus.Failed)
                {
                    BaseConfiguration.UserEnableBiometricAuthentication = false;
                }
                else if (!result.Authenticated && result.Status == FingerprintAuthenticationResultStatus.NotAvailable)
                {
                    base.DisplayBiometricsNotConfiguredAlert();
                    
                }
            }
        }
        #endregion



        #region Public Methods
        /// <summary>
        /// Logs the press, then stops at the first empty required field with a localized "please
        /// enter" message. Otherwise it writes the URLs, date code and language to configuration,
        /// persists the language number and pops the page.
        /// </summary>
        public override void Save()
        {
            _iAnalyticsReport.LogMethodEvent(BaseConfiguration.TextSettings[0], "OnSaveButtonPress");

            if (string.IsNullOrEmpty(URL))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + @BaseConfiguration.TextURL[BaseConfiguration.LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(EffDateCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + @BaseConfiguration.TextEffectiveDateCode[BaseConfiguration.LangNum]);
                return;
            }
            if (string.IsNullOrEmpty(EffDateCode))
            {
                ShowValidationError(BaseConfiguration.TextPlease[BaseConfiguration.LangNum] + " " + BaseConfiguration.Textenter[BaseConfiguration.LangNum] + " " + @BaseConfiguration.TextLanguageCode[BaseConfiguration.LangNum]);
                return;
            }

            IConfiguration configuration = DependencyService.Get<IConfiguration>();

            configuration.ApplicationBaseURL = URL;
            configuration.WillowURL = WillowURL;
            BaseConfiguration.EffDateCode = EffDateCode;
            
            // A value of "-1" is stored as -1.
            BaseConfiguration.LangNum = Convert.ToInt16(_langNum);
            // Resyncs the pulldown, which reassigns LangNum and relabels the page in the saved
            // language.
            SelectedLangIndex = Convert.ToInt16(_langNum) + 1;


			// Stored in the application's properties dictionary, which SavePropertiesAsync writes
			// to storage, so the language survives a restart.
			Application.Current.Properties["login.langnum"] = BaseConfiguration._langNum;

            // Not awaited, so the page pops while the properties are still being written.
            Application.Current.SavePropertiesAsync();

            BaseConfiguration.UserEnableBiometricAuthentication = BaseConfiguration.UserEnableBiometricAuthentication;
            _navigation.PopAsync();
            
        }


        #endregion

        #region Commands
        public ICommand SaveCommand
        {
            get
            {
                return new Command(() => Save());
            }
        }

        /// <summary>
        /// Runs the prompt directly, skipping the platform checks done in the IsTouchIDEnabled
        /// setter.
        /// </summary>
        public ICommand InvokeAuthentication
        {
            get
            {
                return new Command(() => OnAuthenticate());
            }
        }
        public ICommand DisplayBiometricsNotConfiguredAlert
        {
            get
            {
                return new Command(() => OnDisplayBiometricsNotConfiguredAlert());
            }
        }
        private void OnDisplayBiometricsNotConfiguredAlert()
        {
            base.DisplayBiometricsNotConfiguredAlert();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Shows the pending error with Try Again and Cancel, clears it, and reruns Save if the
        /// user chooses to try again.
        /// </summary>
        private async void ShowError()
        {
            if (_error != null)
            {
                var tryAgain = await _dialogProvider.DisplayAlert(_error.Message, "", BaseConfiguration.TextTryAgain[BaseConfiguration.LangNum], BaseConfiguration.TextCancel[BaseConfiguration.LangNum]);
                _error = null;

                if (tryAgain)
                {
                    Save();
                }
            }
        }
        #endregion
    }
}
