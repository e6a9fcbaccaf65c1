/*
 * Shared base for view models: it exposes theme colors, fonts and sizes for binding, runs
 * web-service requests with busy tracking and error dialogs, and handles session expiry,
 * app-version checks and biometric labels. A subclass overrides AppendPayLoad to supply request
 * data and calls one of the three Process...Request methods. Those methods dispatch through the
 * private Get*Response methods to the injected service. The subclass also overrides the empty
 * virtual hooks that ShowError calls again when the user retries. A failure inside the service
 * call is kept in _error, may raise a dialog, and returns null to the caller. IsBusy,
 * IsLogoutDialogueShown and the IsShowingErrorForType flags are the shared state that stop
 * overlapping dialogs and disable buttons while a call runs.
 */
using System;
using System.Windows.Input;
using SoldaRex.Exceptions;

namespace DraviRia.ViewModels
{
	/// <summary>
	/// Base view model defines all of the common properties that can be reached
	/// from all view models.
	/// </summary>
	public class BaseViewModel : global::ViewModels.CoreViewModel
	{
		/// <summary>
		/// Backing field for IsBusy. Write it through the property so the dependent button colors
		/// and NotIsBusy are announced to bindings.
		/// </summary>
		protected bool _isBusy;
		/// <summary>
		/// Backing field for IsNavigating; only the property setter raises its change notification.
		/// </summary>
		protected bool _isNavigating;
		/// <summary>
		/// Set only by the full constructor. The parameterless constructor leaves this and the
		/// other injected fields null, so members that use them need an instance built with its
		/// dependencies.
		/// </summary>
		protected Services.INavigator _navigation;
		protected Factories.IViewFactory _viewFactory;
		/// <summary>
		/// Service that the private Get*Response methods call; each handled request type maps to
		/// one method on it.
		/// </summary>
		protected SoldaRex.Services.IService _webservice;
		/// <summary>
		/// Last exception caught by a Process...Request method. ShowError reads its message and
		/// returns early while it is null. ShowError, FacebookShowError, ShowValidationError and
		/// ShowSessionError clear it after their dialog closes.
		/// </summary>
		protected Exception _error;
		/// <summary>
		/// Shows every alert in this class; ShowError and ShowAlert use its boolean result to pick
		/// the follow-up action.
		/// </summary>
		protected Interfaces.IDialogProvider _dialogProvider;

		/// <summary>
		/// Source of every color and font-family property below; the numeric sizes come from static
		/// configuration instead.
		/// </summary>
		protected Interfaces.IThemeManager _themeManager;
		/// <summary>
		/// Not a constructor parameter: it is resolved from DependencyService in the constructor
		/// and supplies the session-expired text used in the session dialogs.
		/// </summary>
		protected Interfaces.IMessages _iMessages;
		/// <summary>
		/// Receives method events from OnSessionExpire and OnUpdateButtonClick; refresh also reads
		/// its crash-report status.
		/// </summary>
		protected DalsaNor.Interfaces.IAnalyticsReport _iAnalyticsReport;
		/// <summary>
		/// Holds the login flag, the root page and the default menu type that logout and
		/// DefaultMenuNavigation navigate to.
		/// </summary>
		protected Interfaces.IAppContext _iAppContext;

		/// <summary>
		/// One flag per exception type, indexed by ExceptionType.Value, so the length from Count()
		/// must exceed every Value passed to ShowError. A flag stays set while ShowError's dialog
		/// for that type is open. If two requests lose the connection together, only one dialog
		/// appears; failures of different types can still each show their own.
		/// </summary>
		protected bool[] IsShowingErrorForType = new bool[global::Enums.ExceptionType.Count()];

		/// <summary>
		/// Theme getters read the theme manager on every access and cache nothing. A theme change
		/// reaches the UI only if something raises PropertyChanged for the property name. They
		/// throw NullReferenceException on an instance built with the parameterless constructor.
		/// </summary>
		public Xamarin.Forms.Color NavigationBarBackground
		{
			get
			{
				return _themeManager.NavigationBarBackgroundColor;

			}
		}
		public Xamarin.Forms.Color NavigationBarTextColor
		{
			get
			{
				return _themeManager.NavigationBarTextColor;

			}
		}
		public Xamarin.Forms.Color GreetingTextColor
		{
			get
			{
				return _themeManager.GreetingTextColor;

			}
		}

		public Xamarin.Forms.Color GradientColorTop
		{
			get
			{
				return _themeManager.GradientTopColor;

			}
		}
		public Xamarin.Forms.Color GradientColorBottom
		{
			get
			{
				return _themeManager.GradientBottomColor;

			}
		}
               
		public Xamarin.Forms.Color MenuGradientColorTop
		{
			get
			{
				return _themeManager.GradientMenuTopColor;

			}
		}

		public Xamarin.Forms.Color MenuGradientColorBottom
		{
			get
			{
				return _themeManager.GradientBottomColor;

			}
		}
		public Xamarin.Forms.Color MenuButtonColorBackground
		{
			get
			{
				return _themeManager.MenuButtonBackgroundColor;

			}
		}
		public Xamarin.Forms.Color MenuButtonColorBorder
		{
			get
			{
				return _themeManager.MenuButtonBorderColor;

			}
		}
		public Xamarin.Forms.Color MenuButtonColorText
		{
			get
			{
				return _themeManager.MenuButtonTextColor;

			}
		}
		public Xamarin.Forms.Color EntryColorBackground
		{
			get
			{
				return _themeManager.TextFieldEntryBackgroundColor;

			}
		}
		public Xamarin.Forms.Color EntryTextColor
		{
			get
			{
				return _themeManager.TextFieldEntryTextColor;

			}
		}
		public Xamarin.Forms.Color PlaceholderTextColor
		{
			get
			{
				return _themeManager.PlaceholderTextColor;

			}
		}
		public Xamarin.Forms.Color BorderColor
		{
			get
			{
				return _themeManager.BorderColor;
			}
		}
		public Xamarin.Forms.Color LightBorderColor
		{
			get
			{
				return _themeManager.LightBorderColor;
			}
		}
		public Xamarin.Forms.Color FrameBorderColor
		{
			get
			{
				return _themeManager.FrameBorderColor;

			}
		}
		public Xamarin.Forms.Color FrameTextColor
		{
			get
			{
				return _themeManager.FrameTextColor;

			}
		}
		public Xamarin.Forms.Color FrameBackgroundColor
		{
			get
			{
				return _themeManager.FrameBackgroundColor;

			}
		}
		public Xamarin.Forms.Color RendererBorderColor
		{
			get
			{
				return _themeManager.RendererBorderColor;

			}
		}
		/// <summary>
		/// Font family names come from the theme manager as strings, in regular, medium and bold
		/// weights.
		/// </summary>
		public string FontFamily
		{
			get
			{
				return _themeManager.FontFamily;

			}
		}
		public string FontFamilyMedium
		{
			get
			{
				return _themeManager.FontFamilyMedium;
			}
		}
		public string FontFamilyBold
		{
			get
			{
				return _themeManager.FontFamilyBold;

			}
		}
		public Xamarin.Forms.Color ButtonBackgroundColorDisabled
		{
			get
			{
				return _themeManager.ButtonDisabledBackgroundColor;
			}
		}
		public Xamarin.Forms.Color DarkButtonBackgroundColorEnabled
		{
			get
			{
				return _themeManager.DarkButtonEnabledBackgroundColor;
			}
		}

		public Xamarin.Forms.Color LightButtonBackgroundColorEnabled
		{
			get
			{
				return _themeManager.LightButtonEnabledBackgroundColor;
			}
		}
		public Xamarin.Forms.Color DarkButtonTextColor
		{
			get
			{
				return _themeManager.DarkButtonTextColor;
			}
		}

		public Xamarin.Forms.Color LightButtonTextColor
		{
			get
			{
				return _themeManager.LightButtonTextColor;
			}
		}
		public Xamarin.Forms.Color BodyMenuItemsBackgroundColor
		{
			get
			{
				return _themeManager.BodyMenuItemsBackgroundColor;
			}
		}
		public Xamarin.Forms.Color HyperLinkColor
		{
			get
			{
				return _themeManager.HyperLinkColor;

			}
		}
		public Xamarin.Forms.Color NonHyperLinkColor
		{
			get
			{
				return _themeManager.NonHyperLinkColor;

			}
		}
		public Xamarin.Forms.Color SocialNetworkAuthenticateColor
		{
			get
			{
				return _themeManager.SocialNetworkAuthenticateColor;

			}
		}
		public Xamarin.Forms.Color DisclaimerColor
		{
			get
			{
				return _themeManager.DisclaimerColor;

			}
		}
		public Xamarin.Forms.Color UIColors_Link_Label_Text
		{
			get
			{
				return _themeManager.UIColors_Link_Label_Text;

			}
		}
		public Xamarin.Forms.Color BenefitCellColor
		{
			get
			{
				return _themeManager.BenefitCellColor;

			}
		}
		/// <summary>
		/// The normal font size plus two points: with FontNormalD of 14 this yields 16. Unlike the
		/// colors, the numeric sizes read static configuration and work without a theme manager.
		/// </summary>
		public int FontSizeTextField
		{
			get { return Config.BaseThemeManager.FontNormalD + 2; }
		}

		public int FontSize
		{
			get { return Config.BaseThemeManager.FontNormalD; }
		}

		/// <summary>
		/// No member of this class raises a change notification for these sizes, so a binding reads
		/// them once unless something else announces them.
		/// </summary>
		public int FontSizeXSmall { get { return Config.BaseThemeManager.FontXSmallD; } }
		public int FontSizeSmall { get { return Config.BaseThemeManager.FontSmallD; } }
		public int FontSizeMedium { get { return Config.BaseThemeManager.FontMediumD; } }
		public int FontSizeLarge { get { return Config.BaseThemeManager.FontLargeD; } }
		public int FontSizeXLarge { get { return Config.BaseThemeManager.FontXLargeD; } }
		public int FontSizeXXLarge { get { return Config.BaseThemeManager.FontXXLargeD; } }

		/// <summary>
		/// The R-suffixed sizes map to the FontR* configuration values. FontSmallxR reads
		/// FontSmall1D.
		/// </summary>
		public int FontSizeLargexR { get { return Config.BaseThemeManager.FontRLargexD; } }
		public int FontSizeLargeR { get { return Config.BaseThemeManager.FontRLargeD; } }
		public int FontSizeCaptionR { get { return Config.BaseThemeManager.FontRCaptionD; } }
		public int FontSizeMediumR { get { return Config.BaseThemeManager.FontRMediumD; } }
		public int FontSizeSmallR { get { return Config.BaseThemeManager.FontRSmallD; } }
		public int FontSmallxR { get { return Config.BaseThemeManager.FontSmall1D; } }

		public int FontSizeTitle { get { return Config.BaseThemeManager.FontTitleD; } }
		public int FontSizeCard { get { return Config.BaseThemeManager.FontCardD; } }
		public int FontSizeButton { get { return Config.BaseThemeManager.FontButtonD; } }
		public int ButtonHeight { get { return Config.BaseThemeManager.ButtonHeightD; } }
		public int ButtonCornerRadius { get { return Config.BaseThemeManager.ButtonCornerRadiusD; } }

		/// <summary>
		/// Reads TextFieldHeightD, the same configuration value that TextFieldHeight returns.
		/// </summary>
		public int ButtonHeight1 { get { return Config.BaseThemeManager.TextFieldHeightD; } }

		/// <summary>
		/// The navigation-bar heights pass the configured doubles through unchanged.
		/// </summary>
		public double DeviceNavHeight { get { return Config.BaseThemeManager.DeviceNavHeightD; } }

		public double DeviceNavHeight1 { get { return Config.BaseThemeManager.DeviceNavHeight1D; } }

		public double DeviceNavHeight2 { get { return Config.BaseThemeManager.DeviceNavHeight2D; } }

		public double DeviceStatusNavHeight { get { return Config.BaseThemeManager.DeviceStatusNavHeightD; } }
		public double LoginLogoImageHeight { get { return Config.BaseThemeManager.LoginLogoImage; } }
		public double ButtonRowHeight { get { return Config.BaseThemeManager.ButtonRowHeightD; } }
		public double ImageHeightD { get { return Config.BaseThemeManager.ImageHeightD; } }
		public int TextFieldHeight { get { return Config.BaseThemeManager.TextFieldHeightD; } }
		public int EntryFieldHeight { get { return Config.BaseThemeManager.EntryFieldHeightD; } }
		public int EntryFieldCornerRadius { get { return Config.BaseThemeManager.EntryFieldCornerRadiusD; } }
		/// <summary>
		/// The double Size values are cast to int, which truncates toward zero: a Size5D of 5.8
		/// gives a radius of 5.
		/// </summary>
		public int RoundedCornerView5Radius { get { return (int)Config.BaseThemeManager.Size5D; } }
		public int RoundedCornerView10Radius { get { return (int)Config.BaseThemeManager.Size10D; } }
		public int RoundedCornerView15Radius { get { return (int)Config.BaseThemeManager.Size15D; } }
		public int RoundedCornerView20Radius { get { return (int)Config.BaseThemeManager.Size20D; } }
		public int BenefitCornerRadius { get { return Config.BaseThemeManager.BenefitCornerRadiusD; } }
		public double DeviceEntryBoxHeight { get { return Config.BaseThemeManager.DeviceEntryBoxHeight; } }
		public double BorderWidthOfEntry { get { return Config.BaseThemeManager.BorderWidthOfEntry; } }
		public double BorderWidthOfBox { get { return Config.BaseThemeManager.BorderWidthOfBox; } }
		public double BorderWidthOfEntry1 { get { return Config.BaseThemeManager.BorderWidthOfEntry1; } }
		public int TextSize { get { return Config.BaseThemeManager.TextSize; } }
		public int TextSize2 { get { return Config.BaseThemeManager.TextSize2; } }
		public int TextSize3 { get { return Config.BaseThemeManager.TextSize3; } }

		public int TextSize4 { get { return Config.BaseThemeManager.TextSize4; } }
		public int GridHeight { get { return Config.BaseThemeManager.GridHeight; } }

		public int TextSize26 { get { return Config.BaseThemeManager.TextSize26; } }
		public int TextSize30 { get { return Config.BaseThemeManager.TextSize30; } }

		/*  Configuration Resources */
		public double Size2D { get { return Config.BaseThemeManager.Size2D; } }
		/// <summary>
		/// These sizes are passed through unchanged as doubles for binding; only the rounded-corner
		/// radii above convert them.
		/// </summary>
		public double Size4D { get { return Config.BaseThemeManager.Size4D; } }
		public double Size5D { get { return Config.BaseThemeManager.Size5D; } }
		public double Size6D { get { return Config.BaseThemeManager.Size6D; } }
		public double Size8D { get { return Config.BaseThemeManager.Size8D; } }
		public double Size10D { get { return Config.BaseThemeManager.Size10D; } }
		public double Size13D { get { return Config.BaseThemeManager.Size13D; } }
		public double Size15D { get { return Config.BaseThemeManager.Size15D; } }
		public double Size17D { get { return Config.BaseThemeManager.Size17D; } }
		public double Size20D { get { return Config.BaseThemeManager.Size20D; } }
		public double Size25D { get { return Config.BaseThemeManager.Size25D; } }
		public double Size30D { get { return Config.BaseThemeManager.Size30D; } }
		public double Size40D { get { return Config.BaseThemeManager.Size40D; } }
		public double Size45D { get { return Config.BaseThemeManager.Size45D; } }
		public double Size48D { get { return Config.BaseThemeManager.Size48D; } }
		public double Size50D { get { return Config.BaseThemeManager.Size50D; } }
		public double Size60D { get { return Config.BaseThemeManager.Size60D; } }
		public double Size70D { get { return Config.BaseThemeManager.Size70D; } }
		public double Size80D { get { return Config.BaseThemeManager.Size80D; } }
		public double Size90D { get { return Config.BaseThemeManager.Size90D; } }
		public double Size100D { get { return Config.BaseThemeManager.Size100D; } }
		public double Size110D { get { return Config.BaseThemeManager.Size110D; } }
		public double Size120D { get { return Config.BaseThemeManager.Size120D; } }
		public double Size130D { get { return Config.BaseThemeManager.Size130D; } }
		public double Size150D { get { return Config.BaseThemeManager.Size150D; } }
		public double Size200D { get { return Config.BaseThemeManager.Size200D; } }
		public double Size250D { get { return Config.BaseThemeManager.Size250D; } }
		/// <summary>
		/// The device metrics are turned into strings with ToString() under the current culture. A
		/// fractional value may therefore print with a comma as the decimal separator in some
		/// locales.
		/// </summary>
		public string DevHeight { get { return Config.BaseConfiguration.DevHeight.ToString(); } }
		public string DevWidth { get { return Config.BaseConfiguration.DevWidth.ToString(); } }

		public string DMDensity { get { return Config.BaseConfiguration.DMDensity.ToString(); } }
		public string DMScaledDensity { get { return Config.BaseConfiguration.DMScaledDensity.ToString(); } }
		public string ScaleHeight { get { return Config.BaseConfiguration.ScaleHeight.ToString(); } }
		public string ScaleWidth { get { return Config.BaseConfiguration.ScaleWidth.ToString(); } }
		/// <summary>
		/// Returns the disabled color while a request runs. The IsBusy setter raises a change for
		/// this name, which makes a bound button recolor when a call starts and ends.
		/// </summary>
		public Xamarin.Forms.Color DarkButtonBackgroundColor
		{
			get
			{
				return (IsBusy) ? _themeManager.ButtonDisabledBackgroundColor : _themeManager.DarkButtonEnabledBackgroundColor;
			}
		}
		/// <summary>
		/// Same rule as DarkButtonBackgroundColor, with the light enabled color when not busy.
		/// </summary>
		public Xamarin.Forms.Color LightButtonBackgroundColor
		{
			get
			{
				return (IsBusy) ? _themeManager.ButtonDisabledBackgroundColor : _themeManager.LightButtonEnabledBackgroundColor;
			}
		}
		/// <summary>
		/// Gets or sets the is navigating.
		/// </summary>
		/// <value>The is navigating.</value>
		public bool IsNavigating
		{
			get
			{
				return _isNavigating;
			}
			set
			{
				// There is no equality check, so assigning the current value still raises
				// PropertyChanged.
				_isNavigating = value;
				OnPropertyChanged("IsNavigating");
			}
		}

		public bool IsBusy
		{
			get
			{
				return _isBusy;
			}
			set
			{
				// The setter also announces NotIsBusy and both button background properties,
				// because they derive from _isBusy and have no setters of their own. A new
				// property derived from IsBusy needs its name added here.
				_isBusy = value;
				OnPropertyChanged("IsBusy");
				OnPropertyChanged("NotIsBusy");
				OnPropertyChanged("DarkButtonBackgroundColor");
				OnPropertyChanged("LightButtonBackgroundColor");
			}
		}

		/// <summary>
		/// Virtual so a subclass can add conditions. An override that reads other state must raise
		/// its own notifications, since the IsBusy setter only announces this name.
		/// </summary>
		public virtual bool NotIsBusy
		{
			get
			{
				return !_isBusy;
			}
		}

		/// <summary>
		/// The request methods set this before calling ShowSessionError, and ShowSessionError
		/// resets it after the dialog closes. While one session dialog is open, further login,
		/// invalid-response or session failures skip showing another.
		/// </summary>
		private bool _isLogoutDialogueShown;
		public bool IsLogoutDialogueShown
		{
			get
			{
				return _isLogoutDialogueShown;
			}
			set
			{
				_isLogoutDialogueShown = value;
				OnPropertyChanged("IsLogoutDialogueShown");
			}
		}

		/// <summary>
		/// Half the configured logo height, set once in the constructor; subclasses can change it
		/// through the notifying setter.
		/// </summary>
		private int _imageHeight;
		public int ImageHeight
		{
			get
			{
				return _imageHeight;
			}
			set
			{
				_imageHeight = value;
				OnPropertyChanged("ImageHeight");
			}
		}

		/// <summary>
		/// Set once in the constructor from the text-field height.
		/// </summary>
		private int _backgroundImageHeight;
		public int BackgroundImageHeight
		{
			get
			{
				return _backgroundImageHeight;
			}
			set
			{
				_backgroundImageHeight = value;
				OnPropertyChanged("BackgroundImageHeight");
			}
		}

		/// <summary>
		/// Masked label of the active card built in refresh. It stays null until refresh finds a
		/// card number in the session.
		/// </summary>
		private string _activeEBTCard;
		public string ActiveEBTCard
		{
			get
			{
				return _activeEBTCard;
			}
			set
			{
				_activeEBTCard = value;
				OnPropertyChanged("ActiveEBTCard");
			}
		}

		private bool _isBiometricCapable;
		public bool IsBiometricCapable
		{
			get
			{

				return false;

			}
			set
			{
				_isBiometricCapable = value;
				OnPropertyChanged("IsBiometricCapable");
			}

		}
		/// <summary>
		/// Localized name of the biometric method for the current platform, indexed by LangNum. On
		/// iOS it matches DeviceCapability against three exact, case-sensitive strings and returns
		/// an empty string for any other value. DeviceCapability must be non-null there, or Equals
		/// throws. On Android it returns the fingerprint text whatever DeviceCapability holds;
		/// other platforms get an empty string.
		/// </summary>
		public string BiometricAuthCapabilityType
		{

			get
			{
				if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.iOS)
				{
					if (DeviceCapability.Equals("TouchId"))
					{
						return Config.BaseConfiguration.TextTouchID[Config.BaseConfiguration.LangNum];
					}
					else if (DeviceCapability.Equals("FaceId"))
					{
						return Config.BaseConfiguration.TextFaceID[Config.BaseConfiguration.LangNum];

					}
					else if (DeviceCapability.Equals("Passcode"))
					{
						return Config.BaseConfiguration.TextPasscode[Config.BaseConfiguration.LangNum];

					}

				}

				else if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
				{
					return Config.BaseConfiguration.TextFingerprintID[Config.BaseConfiguration.LangNum];
				}
				return string.Empty;
			}
			// Assignments are ignored; the value is always computed by the getter.
			set { }

		}
		/// <summary>
		/// Filled in the constructor from the biometric service. BiometricAuthCapabilityType and
		/// DisplayBiometricsNotConfiguredAlert read it.
		/// </summary>
		public string DeviceCapability { get; set; }




		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraviRia.ViewModels.BaseViewModel"/> class.
		/// </summary>
		/// <param name="navigator">Navigator.</param>
		/// <param name="service">Web service.</param>
		/// <param name="dialogProvider">Dialog provider.</param>
		/// <param name="viewFactory">View factory.</param>
		/// <param name="themeManager">Theme manager.</param>
		/// <param name="analyticsReport">Analytics report.</param>
		/// <param name="appContext">App context.</param>
		public BaseViewModel(Services.INavigator navigator,
			SoldaRex.Services.IService service, Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsReport, Interfaces.IAppContext appContext)
		{
			_navigation = navigator;
			_webservice = service;
			_themeManager = themeManager;
			_iAnalyticsReport = analyticsReport;
			_iAppContext = appContext;
			_dialogProvider = dialogProvider;
			// IMessages must be registered with DependencyService before a view model is built.
			// The session dialogs later read TextForLoginSessionExpired from it without a null
			// check.
			_iMessages = Xamarin.Forms.DependencyService.Get<Interfaces.IMessages>();
			// ImageHeight is int and takes this expression without a cast, so the division is
			// integral: a LogoImageHeight of 75 gives 37. The setter raises PropertyChanged, which
			// has no listeners this early.
			ImageHeight = Config.BaseConfiguration.LogoImageHeight / 2;
			// Twice the text-field height plus 30: with TextFieldHeightD of 40 this is 110.
			BackgroundImageHeight = TextFieldHeight * 2 + 30;
			// Must run before anything reads BiometricAuthCapabilityType. The biometric service
			// must be registered, because its result is used without a null check.
			DeviceCapability = Xamarin.Forms.DependencyService.Get<Interfaces.IBiometricAuthService>().GetDeviceBiometricCapability();
			// Copies this instance's capability value into static configuration on every
			// construction, so the most recently built view model decides the shared value.
			Config.BaseConfiguration.IsBiometricCapable = IsBiometricCapable;
		}

        #region Webservices

        /// <summary>
        /// Webservices are mostly void. instead of asking clients interface to 
        /// implement them. creating them here and being overwritten.
        /// </summary>

        public BaseViewModel()
		{
		}
		/// <summary>
		/// Marks the user logged out and sends the root page to the default menu. The navigation
		/// task is not awaited, so this returns before navigation finishes and does not observe its
		/// failures. ShowSessionError calls it once the user dismisses the session dialog.
		/// </summary>
		public void OnSessionExpire()
        {
			_iAnalyticsReport.LogMethodEvent(FaTitle, "OnSessionExpire");
			_iAppContext.IsLoggedIn = false;
			_iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
               
		}

		/// <summary>
		/// Appends the pay load.
		/// </summary>
		/// <returns>The pay load.</returns>
		/// <param name="requestType">Request type.</param>
		public virtual SoldaRex.Models.RequestParams AppendPayLoad(global::Enums.WebServiceRequestType requestType)
		{
            // The base version sends no data; subclasses override it to fill parameters per
            // request type. Each Process...Request method calls it once before the service call.
            // GetResponse may add more entries to the returned object.
            var param = new SoldaRex.Models.RequestParams();
            return param;
        }
        /// <summary>
        /// The request method that will process the web service request.
        /// </summary>
        /// <param name="requestType">Request type.</param>
        public async System.Threading.Tasks.Task<object[]> ProcessWebServiceRequest(
			global::Enums.WebServiceRequestType requestType)
        {
            // Version and analytics-status checks run without setting IsBusy, so they do not
            // disable or recolor buttons; every other type marks the view model busy.
            if (!(requestType == Enums.WebServiceRequestType.GETANALYTICSSTATUSES || requestType == Enums.WebServiceRequestType.GETAPPVERSION))
                IsBusy = true;

            // Runs outside the try. An exception from an overriding AppendPayLoad reaches the
            // caller instead of the handlers below, and IsBusy keeps the value set above.
            SoldaRex.Models.RequestParams param = AppendPayLoad(requestType);

			// Stays null whenever the service call throws, so callers receive null for every
			// handled failure and must check for it.
			object[] response = null;
			try
			{
                // GetResponse returns null for request types it has no case for; the check below
                // decides whether that null counts as an error.
                response = await GetResponse(requestType, param);

				// A null result is an error only for types outside this list; listed types pass
				// null back silently. GETBROADCASTLIST is not listed, so an empty reply throws
				// here and lands in the TELMEVONotAvailableException catch of this same try. A new
				// request type whose null reply is normal must be added to this list.
				if (response == null && requestType != Enums.WebServiceRequestType.CURRENTMONTHBENEFITS && requestType != Enums.WebServiceRequestType.GETANALYTICSSTATUSES && requestType != Enums.WebServiceRequestType.GETBROADCASTMESSAGES && requestType != Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES
                                                    && requestType != Enums.WebServiceRequestType.MYBENEFITSBYMONTH && requestType != Enums.WebServiceRequestType.MYBENEFITSMONTHS && requestType != Enums.WebServiceRequestType.MYNEXTAPPOINTMENT && requestType != Enums.WebServiceRequestType.UPCSCAN
                                                    && requestType != Enums.WebServiceRequestType.UPCSTATUS && requestType != Enums.WebServiceRequestType.UPCSUBMIT && requestType != Enums.WebServiceRequestType.GETAPPVERSION
                                                     && requestType != Enums.WebServiceRequestType.GETFILTERPARAMS && requestType != Enums.WebServiceRequestType.GETLESSIONS && requestType != Enums.WebServiceRequestType.GETSLIDE 
                                                     && requestType != Enums.WebServiceRequestType.GETNERESOURCES && requestType != Enums.WebServiceRequestType.VALIDATEUSER && requestType != Enums.WebServiceRequestType.SUBMITFEEDBACK 
                                                     && requestType != Enums.WebServiceRequestType.GETLESSON && requestType != Enums.WebServiceRequestType.VALIDATEOTP && requestType != Enums.WebServiceRequestType.RESENDOTP && requestType != Enums.WebServiceRequestType.ADDACCOUNT
													 && requestType != Enums.WebServiceRequestType.ALLACCOUNT && requestType != Enums.WebServiceRequestType.MANAGEACCOUNT && requestType != Enums.WebServiceRequestType.VERIFYACCOUNT && requestType != Enums.WebServiceRequestType.SELECTACCOUNT
													 && requestType != Enums.WebServiceRequestType.RESOURCELINKS && requestType != Enums.WebServiceRequestType.UPDATENICKNAME && requestType != Enums.WebServiceRequestType.GETSIGNATURES && requestType != Enums.WebServiceRequestType.GETSIGNATURE && requestType != Enums.WebServiceRequestType.SUBMITSIGNATURE
													 && requestType != Enums.WebServiceRequestType.UPLOADDOCUMENT && requestType != Enums.WebServiceRequestType.MYNEXTAPPOINTMENTINFO && requestType != Enums.WebServiceRequestType.GETBASICFAMILYINFO && requestType != Enums.WebServiceRequestType.GETUPCCATEGORIES && requestType != Enums.WebServiceRequestType.GETDOCUMENTS && requestType != Enums.WebServiceRequestType.GETDOCUMENT && requestType != Enums.WebServiceRequestType.GETUPLOADDOCTYPE && requestType != Enums.WebServiceRequestType.GETWILLOWTOKEN)
				{

                      // EmptyResponseMessage has text only for a few types and yields null for the
                      // rest.
                      throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));

				}
				return response;
			}
			catch (TELMEVOLoginException logexc)
			{
				// Every catch stores the exception in _error first, because ShowError reads its
				// message and does nothing while _error is null.
				_error = logexc;
                
                // Educational-message requests, and failures that arrive while a session dialog is
                // already open, skip the session dialog. The dialog, once dismissed, logs the user
                // out through ShowSessionError.
                if (global::Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
					IsLogoutDialogueShown = true;
					// The message is the session-expired text, a period and a space, then the
					// localized please and try-again words joined by a space.
					ShowSessionError(_iMessages.TextForLoginSessionExpired + ". " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum]);
                }
			}
			catch (TELMEVOInvalidResponseException invexc)
			{
				_error = invexc;
                // For these four account flows the server's message goes to the virtual
                // ShowError(string), which shows nothing unless a subclass overrides it. No
                // session dialog or logout follows for them.
                if (requestType == global::Enums.WebServiceRequestType.ADDACCOUNT || requestType == global::Enums.WebServiceRequestType.VALIDATEOTP || requestType == global::Enums.WebServiceRequestType.VERIFYACCOUNT || requestType == global::Enums.WebServiceRequestType.UPDATENICKNAME)
                {
                    ShowError(invexc.Message);
                }
				else if (requestType != global::Enums.WebServiceRequestType.SIGNUP && IsLogoutDialogueShown == false)
                {
					IsLogoutDialogueShown = true;
					ShowSessionError(_iMessages.TextForLoginSessionExpired + ". " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum]);
                }
			}
			catch (TELMEVOSessionException ssnexc)
			{
				_error = ssnexc;
				// Sign-up and broadcast-message requests are exempt from the session dialog and
				// end with only _error set.
				if (requestType != global::Enums.WebServiceRequestType.SIGNUP && requestType != global::Enums.WebServiceRequestType.GETBROADCASTMESSAGES && IsLogoutDialogueShown == false)
                {
					IsLogoutDialogueShown = true;
					ShowSessionError(_iMessages.TextForLoginSessionExpired + ". " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum]);
				}
			}
			catch (TELMEVOInternetException internexc)
			{
				_error = internexc;
				// Shows a retry dialog for this request; the per-type flag in ShowError keeps
				// concurrent connection failures to a single dialog.
				ShowError(requestType, Enums.ExceptionType.WCCInternetException);
			}
			catch (TELMEVONotAvailableException naexc)
			{
				_error = naexc;
				// Also reached by the null-response throw above, so the dialog title is then the
				// empty-response message for that type.
				ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
			}
			catch (FormatException ftexc)
			{
				// A FormatException, or any other exception the catches above do not match, is
				// only recorded: no dialog appears and the caller receives null.
				_error = ftexc;
			}
			catch (TELMEVOServiceException svexc)
			{
				_error = svexc;
                ShowError(requestType, Enums.ExceptionType.WCCServiceException);
			}
			catch (Exception exc)
			{
				_error = exc;
			}
			finally
			{
				// The finally block clears IsBusy on every path, including the successful return
				// inside the try. It does so even for the two types that never set it.
				IsBusy = false;
			}
			IsBusy = false;
			return response;
		}
		/// <summary>
		/// Variant for requests whose result is a single MobileUser. It has no dedicated catch for
		/// invalid-response, session or internet exceptions, so those reach whichever of the
		/// remaining catches matches them.
		/// </summary>
		public async System.Threading.Tasks.Task<Core.MobileUser> ProcessUserWebServiceRequest(
			global::Enums.WebServiceRequestType requestType)
		{
			// Unlike ProcessWebServiceRequest, every request type sets IsBusy here.
			IsBusy = true;

			SoldaRex.Models.RequestParams param = AppendPayLoad(requestType);

			Core.MobileUser response = null;
			try
			{
				response = await GetUserResponse(requestType, param);

				// Only VALIDATEUSER may come back null. GetUserResponse answers only password
				// change, account verification and sign-up, so any other type returns null and
				// shows the not-available dialog.
				if (response == null && requestType != Enums.WebServiceRequestType.VALIDATEUSER)
				{
					throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));
				}
				return response;
			}
			catch (TELMEVOLoginException logexc)
			{
				_error = logexc;

                if (global::Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
					IsLogoutDialogueShown = true;
					ShowSessionError(_iMessages.TextForLoginSessionExpired + ". " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum]);
                }
			}
			catch (TELMEVONotAvailableException naexc)
			{
				_error = naexc;
				ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
			}
			catch (FormatException ftexc)
			{
				_error = ftexc;
			}
			catch (TELMEVOServiceException svexc)
			{
				_error = svexc;
				ShowError(requestType, Enums.ExceptionType.WCCServiceException);
			}
			catch (Exception exc)
			{
				_error = exc;
			}
			finally
			{
				IsBusy = false;
			}
			IsBusy = false;
			return response;
		}
		/// <summary>
		/// Variant for requests returning a WebServiceResponse; here null is always an error, with
		/// no exempt types.
		/// </summary>
		public async System.Threading.Tasks.Task<SoldaRex.Models.WebServiceResponse> ProcessUpdateWebServiceRequest(
			global::Enums.WebServiceRequestType requestType)
		{
			IsBusy = true;

			SoldaRex.Models.RequestParams param = AppendPayLoad(requestType);

			SoldaRex.Models.WebServiceResponse response = null;
			try
			{
				// Shares the error handling of the other two variants, so any exception that ends
				// in a catch leaves response null.
				response = await GetUpdateResponse(requestType, param);

				if (response == null)
				{
					throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));
				}
				return response;
			}
			catch (TELMEVOLoginException logexc)
			{
				_error = logexc;

                if (global::Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
					IsLogoutDialogueShown = true;
					ShowSessionError(_iMessages.TextForLoginSessionExpired + ". " + Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum]);
                }
			}
			catch (TELMEVONotAvailableException naexc)
			{
				_error = naexc;
				ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
			}
			catch (FormatException ftexc)
			{
				_error = ftexc;
			}
			catch (TELMEVOServiceException svexc)
			{
				_error = svexc;
				ShowError(requestType, Enums.ExceptionType.WCCServiceException);
			}
			catch (Exception exc)
			{
				_error = exc;
			}
			finally
			{
				IsBusy = false;
			}
			IsBusy = false;
			return response;
		}
		/// <summary>
		/// Maps the three user request types to service calls; any other type returns null without
		/// calling the service. Each call passes the service operation name and two false flags.
		/// </summary>
		private async System.Threading.Tasks.Task<Core.MobileUser> GetUserResponse(
        global::Enums.WebServiceRequestType requestType,
        SoldaRex.Models.RequestParams param)
		{
			Core.MobileUser response = null;

			switch (requestType)
			{
                case var _ when requestType == Enums.WebServiceRequestType.CHANGEPASSWORD:
					response = await _webservice.ChangePassword(param,
						"ChangePassword", false, false);
					break;
                case var _ when requestType == Enums.WebServiceRequestType.VERIFYACCOUNT:
					response = await _webservice.VerifyAccount(param,
						"VerifyAccount", false, false);
					break;
				case var _ when requestType == Enums.WebServiceRequestType.SIGNUP:
					response = await _webservice.Signup(param,
						"Signup", false, false);
					break;

			}
			return response;
		}

		private async System.Threading.Tasks.Task<SoldaRex.Models.WebServiceResponse> GetUpdateResponse(
			global::Enums.WebServiceRequestType requestType,
			SoldaRex.Models.RequestParams param)
		{
			SoldaRex.Models.WebServiceResponse response = null;

			return response;
		}

		/// <summary>
		/// Dispatches a request type to its service method. The `case var _ when` form compares
		/// with == in a guard, so the cases work whether or not the request types are compile-time
		/// constants. With no default case, an unmatched type such as GETLESSIONS, GETSLIDE,
		/// GETNERESOURCES or GETLESSON returns null without a service call.
		/// </summary>
		private async System.Threading.Tasks.Task<object[]> GetResponse(global::Enums.WebServiceRequestType requestType, SoldaRex.Models.RequestParams param)
		{
			object[] response = null;
			switch (requestType)
			{
                case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT:
                    response = await _webservice.GetNextAppointment(param,
                        "GetNextAppointment", false, false);
                    break;
                // Broadcast and educational messages share one service call; they differ only in
                // how ProcessWebServiceRequest and ShowError treat them.
                case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES:
                case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES:
                    response = await _webservice.GetBroadcastMessages(param,
                        "GetBroadcastMsgs", false, false);
                    break;
				case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH:
                    response = await _webservice.GetBenefitsForMonth(param,
                        "GetFutureBenefits", false, false);
                    break;
				case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS:
                    response = await _webservice.GetCurrentMonthBenefits(param,
                        "GetCurrentBenefits", false, false);
					break;
				case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSMONTHS:
                    response = await _webservice.GetBenefitMonths(param,
                        "GetFutureBenefitList", false, false);
                    break;
				case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN:
                    response = await _webservice.GetBenefitForUPC(param,
                        "UPCLookup", false, false);
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER:
                    response = await _webservice.ValidateUser(param,
                        "ValidateUser", false, false);
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETBASICFAMILYINFO:
                    response = await _webservice.GetFamilyInformation(param,
                        "GetBasicFamilyInfo", false, false);
                    break;
                // Calls the same service method as the two message types above. Because
                // GETBROADCASTLIST is not in the null-allowed list, an empty reply raises the
                // not-available dialog.
                case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTLIST:
                    response = await _webservice.GetBroadcastMessages(param,
                        "GetBroadcastMsgs", false, false);
                    break;
				case var _ when requestType == Enums.WebServiceRequestType.GETANALYTICSSTATUSES:
					// Adds the ParamName entry to whatever AppendPayLoad returned. Unlike the two
					// cases further down, it does not create the parameter object when it is null.
					param.Add("ParamName", "Analytics%");
					response = await _webservice.GetApplicationConfigurationParameters(param,
						"GetSParamValue", false, false);
					break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSTATUS:
					response = await _webservice.GetUPCStatus(param,
                        "UPCLookupStatus", false, false);
                    break;
				case var _ when requestType == Enums.WebServiceRequestType.UPCSUBMIT:
                    response = await _webservice.UPCSubmit(param,
                        "UPCSubmit", false, false);
                    break;
				
                case var _ when requestType == Enums.WebServiceRequestType.GETAPPVERSION:
					// An override of AppendPayLoad may return null, so a parameter object is
					// created before the ParamName entry is added.
					if (param == null)
                    {
						param = new SoldaRex.Models.RequestParams(); 
                    }
					param.Add("ParamName", "MobileApp%");
					response = await _webservice.GetAppVersion(param,
	"GetAppVersion", false, false);
					break;

                case var _ when requestType == Enums.WebServiceRequestType.GETFILTERPARAMS:
					if (param == null)
                    {
						param = new SoldaRex.Models.RequestParams(); 
                    }
					// Sends the language code at the current LangNum index; LangCodeList must have
					// an entry at that index.
					param.Add("Language", Config.BaseConfiguration.LangCodeList[Config.BaseConfiguration.LangNum]);
					response = await _webservice.GetFilterParams(param,
	"GetFilterParams", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.SUBMITFEEDBACK:
					response = await _webservice.SubmitFeedback(param,
	"SubmitFeedback", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.ADDACCOUNT:
					response = await _webservice.AddAccount(param,
	"AddAccount", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.ALLACCOUNT:
					response = await _webservice.AllAccounts(param,
	"AllAccounts", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEOTP:
					response = await _webservice.ValidateOTP(param,
	"ValidateOTP", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.RESENDOTP:
					response = await _webservice.ResendOTP(param,
	"ResendOTP", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.MANAGEACCOUNT:
					response = await _webservice.ManageAccount(param,
	"ManageAccount", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.SELECTACCOUNT:
					response = await _webservice.SelectAccount(param,
	"SelectAccount", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.RESOURCELINKS:
					response = await _webservice.GetResourceLinks(param,
	"GetResourceLinks", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.UPLOADDOCUMENT:
					response = await _webservice.DocumentSubmit(param,
	"UploadClientDoc", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENTINFO:
					response = await _webservice.GetNextAppointmentInfo(param,
	"GetNextAppointmentInfo", false, false);
					break;

                case var _ when requestType == Enums.WebServiceRequestType.UPDATENICKNAME:
					response = await _webservice.UpdateAccount(param,
	"UpdateAccount", false, false);
					break;
				case var _ when requestType == Enums.WebServiceRequestType.GETSIGNATURES:
					response = await _webservice.GetSignatures(param,
	"GetSignaturesList", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.GETSIGNATURE:
					response = await _webservice.GetSignature(param,
	"GetSignature", false, false);
					break;


                case var _ when requestType == Enums.WebServiceRequestType.SUBMITSIGNATURE:
					response = await _webservice.SubmitSignature(param,
	"MobileSignature", false, false);
					break;

                case var _ when requestType == Enums.WebServiceRequestType.GETUPCCATEGORIES:
					response = await _webservice.GetUPCCategories(param,
	"GETUPCCategories", false, false);
					break;

				case var _ when requestType == Enums.WebServiceRequestType.GETDOCUMENTS:
					response = await _webservice.GetDocuments(param,
	"GetSignaturesList", false, false);
					break;

				case var _ when requestType == Enums.WebServiceRequestType.GETDOCUMENT:
					response = await _webservice.GetDocument(param,
	"DownloadReportDoc", false, false);
					break;
				case var _ when requestType == Enums.WebServiceRequestType.GETUPLOADDOCTYPE:
					response = await _webservice.GetUploadDocTypes(param,
	"getUPDDocTypes", false, false);
					break;
				case var _ when requestType == Enums.WebServiceRequestType.GETWILLOWTOKEN:
					response = await _webservice.GetRALRIVELHealthOrgToken(param,
	"Token", false, false);
					break;

			}
			return response;
		}
		/// <summary>
		/// Chooses the localized text used as the not-available message for a null reply. Nine
		/// types have text and every other type gets null. Several of the nine are exempt from the
		/// throw in ProcessWebServiceRequest. CHANGEPASSWORD, for example, reaches its text through
		/// ProcessUserWebServiceRequest.
		/// </summary>
		private string EmptyResponseMessage(Enums.WebServiceRequestType requestType)
        {
            string emptyMessage = null;
            switch (requestType)
            {
                case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT:
                    emptyMessage = Config.BaseConfiguration.TextYourNextAppointmentIsNotAvailable[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES:
                case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES:
                    emptyMessage = Config.BaseConfiguration.TextEducationalMessagesAreNotAvailable[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH:
                    emptyMessage = Config.BaseConfiguration.TextBenefitsAreNotAvailable[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS:
                    emptyMessage = Config.BaseConfiguration.TextBenefitsAreNotAvailable[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSMONTHS:
                    emptyMessage = Config.BaseConfiguration.TextFutureBenefitMonthsAreNotAvailable[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN:
                    emptyMessage = Config.BaseConfiguration.TextNotEligibleItem[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER:
                    // Joins the localized please, enter and valid-user-details texts with single
                    // spaces.
                    emptyMessage = Config.BaseConfiguration.TextPlease[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.Textenter[Config.BaseConfiguration.LangNum] + " " + Config.BaseConfiguration.TextValidUserDetails[Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.CHANGEPASSWORD:
                    emptyMessage = Config.BaseConfiguration.TextChangePasswordIsUnsuccessful[Config.BaseConfiguration.LangNum];
                    break;
            }
			return emptyMessage;
		}

		/// <summary>
		/// Shows the stored error with try-again and cancel buttons, then reruns the matching
		/// virtual hook when the result is true. Being async void, it returns to the calling catch
		/// block at its first await. The caller's finally and return therefore run while the dialog
		/// is still open, and exceptions in here do not reach the caller.
		/// </summary>
		public async void ShowError(Enums.WebServiceRequestType requestType, Enums.ExceptionType type)
		{
			if (_error == null)
			{
				return;
			}

			// Two requests fail with WCCInternetException: the first sets the flag and opens the
			// dialog, the second finds the flag set and returns, so one dialog appears.
			if (IsShowingErrorForType[type.Value])
			{
				return;
			}
			IsShowingErrorForType[type.Value] = true;

			// The error message becomes the dialog title with an empty body; try-again is the
			// first button text and cancel the second.
			var result = await _dialogProvider.DisplayAlert(_error.Message,
						"", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
			// The flag and _error are reset only after the dialog closes. A retry therefore starts
			// clean and can show a new dialog if it fails again.
			IsShowingErrorForType[type.Value] = false;
			_error = null;

			// Types without a case here, such as UPCSTATUS or ALLACCOUNT, just close the dialog.
			// The hooks are empty in this class, so a retry only does work in a subclass that
			// overrides the matching method.
			if (result)
			{
				switch (requestType)
				{
					case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT:
						GetNextAppointment();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH:
						GetMonthBenefits();
						break;
					// Both benefit request types retry through the same hook.
					case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS:
						GetMonthBenefits();
						break;

                    case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES:
						GetEducationalMessages();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN:
						UPCLookUp();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES:
						GetBroadcastMessages();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER:
						ValidateUser();
						break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETANALYTICSSTATUSES:
						GetAnalyticsStatuses();
                        break;

                    case var _ when requestType == Enums.WebServiceRequestType.UPCSUBMIT:
						UPCSubmit();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETLESSIONS:
						GetLessons();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.GETSLIDE:
						GetSlide();
						break;

					case var _ when requestType == Enums.WebServiceRequestType.GETNERESOURCES:
						GetNEResources();
						break;


					case var _ when requestType == Enums.WebServiceRequestType.SUBMITFEEDBACK:
						SubmitFeedback();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.GETLESSON:
						GetLesson();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.ADDACCOUNT:
						AddAccount();
						break;


                    case var _ when requestType == Enums.WebServiceRequestType.VALIDATEOTP:
						VerifyOTP();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.RESOURCELINKS:
						GetResourceLinks();
						break;


                    case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENTINFO:
						GetNextAppointmentInfo();
						break;


                    case var _ when requestType == Enums.WebServiceRequestType.GETSIGNATURES:
						GetSignatures();
						break;

					case var _ when requestType == Enums.WebServiceRequestType.GETSIGNATURE:
						GetSignature();
						break;

					case var _ when requestType == Enums.WebServiceRequestType.SUBMITSIGNATURE:
						SubmitSignature();
						break;

					case var _ when requestType == Enums.WebServiceRequestType.GETUPCCATEGORIES:
						GetUPCCategoriesTypes();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.GETDOCUMENTS:
						GetDocuments();
						break;

					case var _ when requestType == Enums.WebServiceRequestType.GETDOCUMENT:
						GetDocument();
						break;
					case var _ when requestType == Enums.WebServiceRequestType.GETUPLOADDOCTYPE:
						GetUploadDocType();
						break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETWILLOWTOKEN:
						// Called with the default empty baseURL.
						GetWillowToken();
                        break;

				}


			}

		}
        /// <summary>
        /// Shows the stored error with the same buttons as ShowError, but with no per-type guard
        /// and no retry whichever button is chosen, then clears _error.
        /// </summary>
        public async void FacebookShowError()
        {

            if (_error == null)
            {
                return;
            }
           var result = await _dialogProvider.DisplayAlert(_error.Message,
                        "", Config.BaseConfiguration.TextTryAgain[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextCancel[Config.BaseConfiguration.LangNum]);
            _error = null;

        }
        /// <summary>
        /// Shows the message under the localized error title with a single OK button; a null
        /// message shows nothing. It clears _error afterwards, so an error still pending from a
        /// request is dropped.
        /// </summary>
        public async void ShowValidationError(string message)
		{
			if (message == null)
			{
				return;
			}

			await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
			_error = null;
		}
		/// <summary>
		/// Shows the session message, then after dismissal clears _error, resets
		/// IsLogoutDialogueShown so a later session dialog can appear, and logs out through
		/// OnSessionExpire. The request methods always pass a concatenated, non-null message after
		/// setting that flag.
		/// </summary>
		public async void ShowSessionError(string message)
		{
			if (message == null)
			{
				return;
			}

			await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
			_error = null;
			IsLogoutDialogueShown = false;
            OnSessionExpire();
        }
        /// <summary>
        /// Shows an alert titled by type. Each type has one OK-style button except UPDATE, which
        /// has two. Unmatched types show nothing.
        /// </summary>
        public async void ShowAlert(string message, Enums.AlertType type)
        {
			bool result = true;
			switch (type)
            {
                case var _ when type == Enums.AlertType.INFO:
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextInfo[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.ERROR:
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextError[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.SUCCESS:
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextSuccess[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.FAILURE:
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextFailure[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.UPDATE:
                    // Remind-me-later is passed as the first button and update as the second, so a
                    // false result means update was chosen. result starts true, so every other
                    // type leaves it true.
                    result = await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextNewVersionAvailable[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextRemindMeLater[Config.BaseConfiguration.LangNum], Config.BaseConfiguration.TextUpdate[Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.FORCEUPDATE:
                    await _dialogProvider.DisplayAlert(Config.BaseConfiguration.TextNotSupportedAppVersionTitle[Config.BaseConfiguration.LangNum], message, Config.BaseConfiguration.TextUpdate[Config.BaseConfiguration.LangNum]);
                    break;

            }
            // Opens the store for UPDATE when update was chosen, and always after FORCEUPDATE. A
            // forced update first clears the login flag, so the user must sign in again.
            if ((Enums.AlertType.UPDATE == type && !result ) || Enums.AlertType.FORCEUPDATE == type)
			{
				if (_iAppContext.IsLoggedIn == true && Enums.AlertType.FORCEUPDATE == type)
                {
					_iAppContext.IsLoggedIn = false;
                }
				OnUpdateButtonClick();
            }
			}
		/// <summary>
		/// Logs an analytics event, then opens the configured store address for iOS or Android;
		/// other platforms open nothing. The single-placeholder format only turns the configured
		/// value into a string before it is parsed as a Uri.
		/// </summary>
		private void OnUpdateButtonClick()
        {
			_iAnalyticsReport.LogMethodEvent(Config.BaseConfiguration.TextAppointments[0], "OnUpdateAppVersionClick");
			Interfaces.IConfiguration config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();

			switch (Xamarin.Forms.Device.OS)
			{
				case Xamarin.Forms.TargetPlatform.iOS:
					Xamarin.Forms.Device.OpenUri(new Uri(string.Format("{0}",config.iTunesAppStoreURL)));
					break;

				case Xamarin.Forms.TargetPlatform.Android:
					Xamarin.Forms.Device.OpenUri(new Uri(string.Format("{0}", config.GooglePlayStoreURL)));
					break;
			}
		}
		#region Commands

		/// <summary>
		/// A new Command is created on every get, so each binding read gets its own instance.
		/// </summary>
		public ICommand PasswordHintCommand
		{
			get
			{
				return new Xamarin.Forms.Command(() => OnPasswordHintPress());
			}
		}

		#endregion

		#region EventHandlers

		/// <summary>
		/// Shows the password-rule text for the current language as an info alert;
		/// PasswordHintCommand runs it.
		/// </summary>
		public void OnPasswordHintPress()
		{
			ShowAlert(Config.BaseConfiguration.TextYourPasswordMustHave[Config.BaseConfiguration.LangNum], Enums.AlertType.INFO);
		}

		#endregion
		/// <summary>
		/// The empty hooks from here down do nothing in this class. ShowError calls many of them to
		/// retry a failed request; the rest have no caller in this class.
		/// </summary>
		public virtual void GetNextAppointment()
		{
		}
		public virtual void GetFutureAppointment()
		{
		}

		public virtual void GetEducationalMessages()
		{
		}

		public virtual void GetMonthBenefits()
		{
		}

		public virtual void GetBenefitMonths()
		{
		}

		public virtual void GetProfileInfo(bool isActive = false)
		{
		}
		public virtual void UPCLookUp()
		{
		}
		public virtual void ValidateUser()
		{
		}
		public virtual void ChangePassword()
		{
		}


		public virtual void GetBroadcastMessages()
		{
		}

		public virtual void GetLessons()
		{
		}


		public virtual void GetSlide()
		{
		}


		public virtual void GetNEResources()
		{
		}


		public virtual void GetSignatures()
		{
		}


		public virtual void GetSignature()
		{
		}


		public virtual void SubmitSignature()
		{
		}

		public virtual void GetDocuments()
		{
		}
		public virtual void GetUnreadNotificationNumber()
		{
		}

		public virtual void UpdatePushAndDeviceInfo()
		{
		}

		public virtual void GetNotifications()
		{
		}
		public virtual void GetAnalyticsStatuses()
        {
        }
		public virtual void UPCSubmit()
        {
        }

		public virtual void SubmitFeedback()
        {
        }

		public virtual void GetLesson()
        {
        }


		public virtual void AddAccount()
        {
        }


		public virtual void VerifyOTP()
        {
        }

		public virtual void GetEBTCards()
        {
        }
		public virtual void VerifyAccount()
        {
        }

		public virtual void SaveAccount()
        {
        }

		public virtual void Save()
        {
        }

		public virtual void GetResourceLinks()
        {
        }

		public virtual void GetNextAppointmentInfo()
        {
        }

		/// <summary>
		/// Receives the server's message for invalid-response failures of the four account flows;
		/// the base version shows nothing.
		/// </summary>
		protected virtual void ShowError(string message)
		{
		}

		public virtual void GetUPCCategoriesTypes()
        {
        }
		public virtual void GetDocument()
		{}

		public virtual void GetUploadDocType() { }
		public virtual void GetGetUserIDS() { }
		/// <summary>
		/// The default empty baseURL lets ShowError call it without arguments.
		/// </summary>
		public virtual void GetWillowToken(string baseURL="") { }
		/// <summary>
		/// Fetches version parameters without setting IsBusy, copies them into IConfiguration, then
		/// prompts for an update if needed. A null result from any handled failure skips
		/// everything, including the last-checked time. The cast needs the service to return an
		/// array whose runtime type is MobileSParams[], or an InvalidCastException is thrown.
		/// </summary>
		public async System.Threading.Tasks.Task VersionRefreshAsync()
		{
			var data = (Core.MobileSParams[])await ProcessWebServiceRequest(
				Enums.WebServiceRequestType.GETAPPVERSION);
			if (data != null)
			{
				Interfaces.IConfiguration config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();
				foreach (var d in data)
				{
					// Names outside these five are ignored; a repeated name overwrites the earlier
					// value.
					switch (d.SParamName)
					{
						case "MobileAppVersionMinimumSupp":
							//Set the web service MinimumSupported as recieved in response.
							config.WebServiceMinimumSupportedAppVersion = d.SParamValue;
							break;
						case "MobileAppVersionLatestAvail":
							//Set the web service Latest version as recieved in response.
							config.WebServiceLatestSupportedAppVersion = d.SParamValue;
							break;
						case "MobileAppVersionEnableUpdate":
							// Only the exact string "1" enables the flag; any other value,
							// including "true", disables it.
							config.EnableAppVersionUpdate = d.SParamValue.Equals("1");
							break;
						case "MobileAppVersionEnableRating":
							config.EnableAppReview = d.SParamValue.Equals("1");
							break;
						case "MobileAppVersionWillowID":
							// Stored in the application properties and saved at once, so the value
							// persists across launches and is not held only in configuration.
							Xamarin.Forms.Application.Current.Properties["MobileAppVersionWillowID"] = d.SParamValue;
							await Xamarin.Forms.Application.Current.SavePropertiesAsync();
							break;

					}
				}
				//Set the last checked dtetime as now as response is recieved.
				config.LastCheckedApplicationVersionDate = DateTime.Now;

				//Check for minimum supported validation.

				//check for update validation
				if (!DraviRia.Extensions.ApplicationVerionValidator.IsMinimumSupported())
				{
					//App is not supported so show alert and ask to download update.
					ShowAlert(Config.BaseConfiguration.TextNotSupportedAppVersionMessage[Config.BaseConfiguration.LangNum], Enums.AlertType.FORCEUPDATE);
				}
				else if (DraviRia.Extensions.ApplicationVerionValidator.IsLatestVersionAvailable())
				{
					// The minimum-version check runs first, so an app below the minimum gets only
					// the forced prompt, never both.
					ShowAlert(Config.BaseConfiguration.TextThereIsNewVersionAvailable[Config.BaseConfiguration.LangNum], Enums.AlertType.UPDATE);

				}
			}
		}

		/// <summary>
		/// On navigation. Refresh the properties and menu based on the validation required.
		/// 
		/// </summary>
		public virtual void refresh()
		{
			Interfaces.IConfiguration config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();
			// Builds the masked label only when the session has a card number. Nickname Home and
			// number 1234567890123456 give Home(************3456); without a nickname the label
			// starts with the bracket. The number needs at least 12 characters, or Substring
			// throws ArgumentOutOfRangeException.
			if(!string.IsNullOrEmpty(DraviRia.Extensions.CurrentUserSingleton.sessionActiveEBTCard))
			{
				ActiveEBTCard = (string.IsNullOrEmpty(DraviRia.Extensions.CurrentUserSingleton.sessionActiveEBTCardNickName) ? "" : DraviRia.Extensions.CurrentUserSingleton.sessionActiveEBTCardNickName) + "(************" + DraviRia.Extensions.CurrentUserSingleton.sessionActiveEBTCard.Substring(12) + ")";
			}

			// VersionRefreshAsync is started without await, so refresh returns before the version
			// check finishes and does not observe its exceptions.
			if (DraviRia.Extensions.ApplicationVerionValidator.isVersionCheck())
			{
				VersionRefreshAsync();
			}
			if (_iAnalyticsReport.AnalyticsCrashReportStatus)
			{
				var x = _iAnalyticsReport.AnalyticsScreenReportStatus;
			}
		}

		/// <summary>
		/// The bound page appeared (BaseGradientContentPage.OnAppearing): refresh it.
		/// </summary>
		public override void NavigatedTo()
		{
			// Runs refresh each time the view is shown, so a subclass that overrides refresh
			// changes this behavior too.
			refresh();
		}

		public ICommand ShowInfoTextCommand
		{
			get
			{
				// The configuration object is resolved when the command is read, but the password
				// text is fetched only when the command executes.
				var config = Xamarin.Forms.DependencyService.Get<Interfaces.IConfiguration>();
				return new Xamarin.Forms.Command(() => ShowAlert(config.GetTextYourPasswordMustHave()[Config.BaseConfiguration.LangNum], Enums.AlertType.INFO));
			}
		}
		/// <summary>
		/// Being async void, it gives callers nothing to await, so they cannot wait for the
		/// navigation or catch its exceptions.
		/// </summary>
		protected async void DefaultMenuNavigation()
		{
			await _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
		}
		/// <summary>
		/// BiometricAuthCapabilityType fills the title's placeholder once and the message's
		/// placeholders twice. The alert task is not awaited, so this returns while the dialog is
		/// still shown.
		/// </summary>
		protected void DisplayBiometricsNotConfiguredAlert()
        {
			_dialogProvider.DisplayAlert(string.Format(Config.BaseConfiguration.TextEnableBiometricsNotConfiguredTitle[Config.BaseConfiguration.LangNum], BiometricAuthCapabilityType), string.Format(Config.BaseConfiguration.TextEnableBiometricsNotConfiguredMessage[Config.BaseConfiguration.LangNum], BiometricAuthCapabilityType, BiometricAuthCapabilityType), Config.BaseConfiguration.TextOK[Config.BaseConfiguration.LangNum]);

		}
		#endregion
	}
}
