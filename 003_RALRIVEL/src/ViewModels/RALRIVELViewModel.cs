/*
 * Serves as the shared base view model for the app's Xamarin.Forms pages. It exposes theme colors,
 * fonts and layout sizes as bindable read-only properties, taken from the injected theme manager
 * and the static configuration. It also runs web service calls and turns their failures into
 * dialogs. ProcessWebServiceRequest and its two sibling methods ask the subclass for a payload
 * through AppendPayLoad, dispatch by request type to the service agent, and convert exceptions
 * into dialogs. A retry choice in ShowError re-enters the subclass through its virtual request
 * hooks. IsBusy brackets each call, _error carries the caught exception to the dialog methods, and
 * IsLogoutDialogueShown keeps concurrent failures from stacking session-expired dialogs.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Autofac.Core;
using ViewModels;
using DraviRia.Extensions;
using SoldaRex.Exceptions;
using SoldaRex.Models;
using Xamarin.Forms;
using Core;

namespace RALRIVEL.ViewModels
{
    /// <summary>
    /// Subclasses derive from this type and override AppendPayLoad plus the virtual request hooks
    /// at the bottom. The service fields are filled only by the seven-argument constructor, and
    /// every theme property and request method reads them.
    /// </summary>
    public class RALRIVELViewModel : CoreViewModel
    {
        #region Fields

        /// <summary>
        /// This is the backing field for IsBusy. Write it through the property so the dependent
        /// button colors and NotIsBusy are re-notified.
        /// </summary>
        protected bool _isBusy;
        protected bool _isNavigating;
        protected Services.INavigator _navigation;
        protected Factories.IViewFactory _viewFactory;
        protected Service.RALRIVELMobileServiceAgent.IWICService _webservice;
        /// <summary>
        /// Holds the last exception caught by a request method. ShowError and FacebookShowError
        /// take their dialog text from its Message and return at once when it is null. Each dialog
        /// method clears it after its dialog closes, so a second failure arriving meanwhile
        /// overwrites it.
        /// </summary>
        protected Exception _error;
        /// <summary>
        /// The dialog provider is used for every alert in this class. Its DisplayAlert result is
        /// read as true for the first, accept-style button.
        /// </summary>
        protected global::Interfaces.IDialogProvider _dialogProvider;
        protected global::Interfaces.IThemeManager _themeManager;
        /// <summary>
        /// Unlike the other services, this is not injected but resolved from DependencyService in
        /// the constructor. It supplies the session-expired text.
        /// </summary>
        protected global::Interfaces.IMessages _iMessages;
        protected DalsaNor.Interfaces.IAnalyticsReport _iAnalyticsReport;
        protected global::Interfaces.IAppContext _iAppContext;
        /// <summary>
        /// This is the backing field for IsLogoutDialogueShown. It is set before a session dialog
        /// is shown and cleared only by ShowSessionError after the user dismisses it.
        /// </summary>
        private bool _isLogoutDialogueShown = false;
        /// <summary>
        /// Holds one flag per ExceptionType, indexed by type.Value, so ExceptionType values must
        /// fall in 0 to Count()-1. While a dialog for a type is open its flag is true, and further
        /// errors of the same type are dropped instead of stacking a second dialog.
        /// </summary>
        protected bool[] IsShowingErrorForType = new bool[Enums.ExceptionType.Count()];
        #endregion

        /// <summary>
        /// These getters read the theme manager on every access instead of caching. Nothing here
        /// raises PropertyChanged for them, so a binding sees a new theme value only when it
        /// re-reads the property.
        /// </summary>
        public Color NavigationBarBackground => _themeManager.NavigationBarBackgroundColor;
        public Color NavigationBarTextColor => _themeManager.NavigationBarTextColor;
        public Color GreetingTextColor => _themeManager.GreetingTextColor;
        public Color GradientColorTop => _themeManager.GradientTopColor;
        public Color GradientColorBottom => _themeManager.GradientBottomColor;
        public Color MenuGradientColorTop => _themeManager.GradientMenuTopColor;
        public Color MenuGradientColorBottom => _themeManager.GradientBottomColor;
        public Color MenuButtonColorBackground => _themeManager.MenuButtonBackgroundColor;
        public Color MenuButtonColorBorder => _themeManager.MenuButtonBorderColor;

        public Color EntryColorBackground => _themeManager.TextFieldEntryBackgroundColor;
        public Color EntryTextColor => _themeManager.TextFieldEntryTextColor;
        public Color PlaceholderTextColor => _themeManager.PlaceholderTextColor;
        public Color BorderColor => _themeManager.BorderColor;

        public string FontFamily => _themeManager.FontFamily;
        public string FontFamilyMedium => _themeManager.FontFamilyMedium;
        public string FontFamilyBold => _themeManager.FontFamilyBold;

        public Color ButtonBackgroundColorDisabled => _themeManager.ButtonDisabledBackgroundColor;
        public Color DarkButtonBackgroundColorEnabled => _themeManager.DarkButtonEnabledBackgroundColor;
        public Color LightButtonBackgroundColorEnabled => _themeManager.LightButtonEnabledBackgroundColor;
        public Color DarkButtonTextColor => _themeManager.DarkButtonTextColor;
        public Color LightButtonTextColor => _themeManager.LightButtonTextColor;
        /// <summary>
        /// While IsBusy is true, both button colors switch to the disabled color. The IsBusy setter
        /// raises PropertyChanged for these two names so bound buttons recolor at once.
        /// </summary>
        public Color DarkButtonBackgroundColor => IsBusy ? _themeManager.ButtonDisabledBackgroundColor : _themeManager.DarkButtonEnabledBackgroundColor;
        public Color LightButtonBackgroundColor => IsBusy ? _themeManager.ButtonDisabledBackgroundColor : _themeManager.LightButtonEnabledBackgroundColor;

        public Color BodyMenuItemsBackgroundColor => _themeManager.BodyMenuItemsBackgroundColor;

        public Color HyperLinkColor => _themeManager.HyperLinkColor;
        public Color NonHyperLinkColor => _themeManager.NonHyperLinkColor;
        public Color SocialNetworkAuthenticateColor => _themeManager.SocialNetworkAuthenticateColor;
        public Color DisclaimerColor => _themeManager.DisclaimerColor;
        public Color UIColors_Link_Label_Text => _themeManager.UIColors_Link_Label_Text;

        public Color LessonCellBackgroundColor => _themeManager.LessonCellColor;
        public Color FrameBackgroundColor => _themeManager.FrameBackgroundColor;

        /// <summary>
        /// The text field font is two units larger than the normal font. For example, FontNormalD =
        /// 14 gives 16 here.
        /// </summary>
        public int FontSizeTextField => global::Config.BaseThemeManager.FontNormalD + 2;
        public int FontSize => global::Config.BaseThemeManager.FontNormalD;
        public int FontSizeXSmall => global::Config.BaseThemeManager.FontXSmallD;
        public int FontSizeSmall => global::Config.BaseThemeManager.FontSmallD;
        public int FontSizeMedium => global::Config.BaseThemeManager.FontMediumD;
        public int FontSizeLarge => global::Config.BaseThemeManager.FontLargeD;
        public int FontSizeXLarge => global::Config.BaseThemeManager.FontXLargeD;
        public int FontSizeXXLarge => global::Config.BaseThemeManager.FontXXLargeD;
        public int FontSizeTitle => global::Config.BaseThemeManager.FontTitleD;
        public int FontSizeCard => global::Config.BaseThemeManager.FontCardD;
        public int FontSizeButton => global::Config.BaseThemeManager.FontButtonD;
        public int ButtonHeight => global::Config.BaseThemeManager.ButtonHeightD;
        /// <summary>
        /// These GridLength values come straight from static configuration and are meant for
        /// binding to Grid row or column definitions.
        /// </summary>
        public GridLength DeviceNavHeight => global::Config.BaseThemeManager.DeviceNavHeightD;
        public GridLength DeviceNavHeight1 => global::Config.BaseThemeManager.DeviceNavHeight1D;
        public GridLength DeviceNavHeight2 => global::Config.BaseThemeManager.DeviceNavHeight2D;
        public GridLength DeviceStatusNavHeight => global::Config.BaseThemeManager.DeviceStatusNavHeightD;
        public GridLength ButtonRowHeight => global::Config.BaseThemeManager.ButtonRowHeightD;
        public int TextFieldHeight => global::Config.BaseThemeManager.TextFieldHeightD;
        public GridLength DeviceEntryBoxHeight => global::Config.BaseThemeManager.DeviceEntryBoxHeight;

        public double BorderWidthOfEntry => global::Config.BaseThemeManager.BorderWidthOfEntry;
        public double BorderWidthOfBox => global::Config.BaseThemeManager.BorderWidthOfBox;

        public int TextSize => global::Config.BaseThemeManager.TextSize;
        public int TextSize2 => global::Config.BaseThemeManager.TextSize2;
        public int TextSize3 => global::Config.BaseThemeManager.TextSize3;
        public int TextSize4 => global::Config.BaseThemeManager.TextSize4;
        public int GridHeight => global::Config.BaseThemeManager.GridHeight;

        /// <summary>
        /// These fixed GridLength sizes come from static configuration. The number in each name is
        /// only part of its identifier, and the actual length is whatever BaseThemeManager holds.
        /// </summary>
        public GridLength Size2D => global::Config.BaseThemeManager.Size2D;
        public GridLength Size5D => global::Config.BaseThemeManager.Size5D;
        public GridLength Size10D => global::Config.BaseThemeManager.Size10D;
        public GridLength Size13D => global::Config.BaseThemeManager.Size13D;
        public GridLength Size15D => global::Config.BaseThemeManager.Size15D;
        public GridLength Size17D => global::Config.BaseThemeManager.Size17D;
        public GridLength Size20D => global::Config.BaseThemeManager.Size20D;
        public GridLength Size25D => global::Config.BaseThemeManager.Size25D;
        public GridLength Size30D => global::Config.BaseThemeManager.Size30D;
        public GridLength Size40D => global::Config.BaseThemeManager.Size40D;
        public GridLength Size45D => global::Config.BaseThemeManager.Size45D;
        public GridLength Size48D => global::Config.BaseThemeManager.Size48D;
        public GridLength Size50D => global::Config.BaseThemeManager.Size50D;
        public GridLength Size70D => global::Config.BaseThemeManager.Size70D;
        public GridLength Size80D => global::Config.BaseThemeManager.Size80D;
        public GridLength Size90D => global::Config.BaseThemeManager.Size90D;
        public GridLength Size100D => global::Config.BaseThemeManager.Size100D;
        public GridLength Size110D => global::Config.BaseThemeManager.Size110D;
        public GridLength Size120D => global::Config.BaseThemeManager.Size120D;
        public GridLength Size150D => global::Config.BaseThemeManager.Size150D;

        /// <summary>
        /// Device metrics are exposed as text by calling ToString on each configured value every
        /// time they are read.
        /// </summary>
        public string DevHeight => global::Config.BaseConfiguration.DevHeight.ToString();
        public string DevWidth => global::Config.BaseConfiguration.DevWidth.ToString();
        public string DMDensity => global::Config.BaseConfiguration.DMDensity.ToString();
        public string DMScaledDensity => global::Config.BaseConfiguration.DMScaledDensity.ToString();
        public string ScaleHeight => global::Config.BaseConfiguration.ScaleHeight.ToString();
        public string ScaleWidth => global::Config.BaseConfiguration.ScaleWidth.ToString();

        public bool IsNavigating
        {
            get { return _isNavigating; }
            set
            {
                _isNavigating = value;
                OnPropertyChanged("IsNavigating");
            }
        }

        /// <summary>
        /// The setter raises four notifications because NotIsBusy and both button background colors
        /// are computed from _isBusy. Any new property derived from busy state must have its name
        /// added here, or its bindings will go stale.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
                OnPropertyChanged("NotIsBusy");
                OnPropertyChanged("DarkButtonBackgroundColor");
                OnPropertyChanged("LightButtonBackgroundColor");
            }
        }

        /// <summary>
        /// This is computed from _isBusy and has no backing field. An override stays refreshed only
        /// because the IsBusy setter raises "NotIsBusy".
        /// </summary>
        public virtual bool NotIsBusy => !_isBusy;

        /// <summary>
        /// The request catch blocks check this flag before showing the session-expired dialog, so
        /// failures of several requests at once produce one dialog. ShowSessionError resets it to
        /// false after the dialog closes.
        /// </summary>
        public bool IsLogoutDialogueShown
        {
            get { return _isLogoutDialogueShown; }
            set
            {
                _isLogoutDialogueShown = value;
                OnPropertyChanged("IsLogoutDialogueShown");
            }
        }

        private int _imageHeight;
        /// <summary>
        /// Set once by the constructor to half the configured logo height. It notifies on change so
        /// a subclass can resize it later.
        /// </summary>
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

        private int _backgroundImageHeight;
        /// <summary>
        /// The constructor sets this to twice the text field height plus 30.
        /// </summary>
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

        private string _activeEBTCard;
        /// <summary>
        /// Holds the masked card label built by refresh, combining a nickname with a starred card
        /// number.
        /// </summary>
        public string ActiveEBTCard
        {
            get { return _activeEBTCard; }
            set { _activeEBTCard = value; OnPropertyChanged("ActiveEBTCard"); }
        }

        /// <summary>
        /// Stores the injected services and resolves IMessages from DependencyService. It then
        /// derives the image heights, with worked numbers on the two assignments below.
        /// </summary>
        public RALRIVELViewModel(Services.INavigator navigator, Service.RALRIVELMobileServiceAgent.IWICService service, global::Interfaces.IDialogProvider dialogProvider, Factories.IViewFactory viewFactory, global::Interfaces.IThemeManager themeManager, DalsaNor.Interfaces.IAnalyticsReport analyticsReport, global::Interfaces.IAppContext appContext)
        {
            _navigation = navigator;
            _webservice = service;
            _themeManager = themeManager;
            _iAnalyticsReport = analyticsReport;
            _iAppContext = appContext;
            _dialogProvider = dialogProvider;

            _iMessages = DependencyService.Get<global::Interfaces.IMessages>();
            // This is integer division, so an odd height rounds down. For example, LogoImageHeight
            // = 125 gives 62.
            ImageHeight = global::Config.BaseConfiguration.LogoImageHeight / 2;
            // This uses the TextFieldHeight property, so it reads configuration rather than
            // instance state. For example, a height of 40 gives 40 * 2 + 30 = 110.
            BackgroundImageHeight = TextFieldHeight * 2 + 30;
        }

        /// <summary>
        /// This constructor leaves every service field null. Any theme property getter or request
        /// method called on such an instance throws NullReferenceException.
        /// </summary>
        public RALRIVELViewModel()
        {

        }

        /// <summary>
        /// Logs the event, marks the app context as logged out and, when a root page exists,
        /// navigates to the default menu. The navigation task is not awaited, so this returns
        /// before navigation finishes.
        /// </summary>
        public void OnSessionExpire()
        {
            _iAnalyticsReport.LogMethodEvent(FaTitle, "OnSessionExpire");
            _iAppContext.IsLoggedIn = false;
            if (_iAppContext.RootPage != null)
            {
                _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
            }
        }

        /// <summary>
        /// This is the payload hook that each request method calls once, before dispatching.
        /// Subclasses override it to fill RequestParams for the given request type, and the base
        /// returns an empty instance. GetResponse may still add keys for a few types.
        /// </summary>
        public virtual RequestParams AppendPayLoad(Enums.WebServiceRequestType requestType) { return new RequestParams(); }

        /// <summary>
        /// Returns the response array, or null whenever GetResponse yields nothing for an exempt
        /// type or any exception is caught. Callers can test for null and need no try block of
        /// their own. AppendPayLoad runs before the try, so exceptions it raises are not handled
        /// here.
        /// </summary>
        public async Task<object[]> ProcessWebServiceRequest(Enums.WebServiceRequestType requestType)
        {
            // The analytics-status and app-version checks run without setting IsBusy, so bound
            // buttons keep their enabled colors while they run.
            if (requestType != Enums.WebServiceRequestType.GETANALYTICSSTATUSES && requestType != Enums.WebServiceRequestType.GETAPPVERSION)
            {
                IsBusy = true; // For now, this happen for all GetWebServiceInformation called
            }

            RequestParams param = AppendPayLoad(requestType);
            object[] response = null;
            try
            {
                // GetResponse returns null both for an empty service result and for request types
                // it has no case for. The check below treats the two alike.
                response = await GetResponse(requestType, param);
                
                // An empty response is turned into TELMEVONotAvailableException only for request types
                // not listed here, so it is caught below and shown with a retry prompt. The listed
                // types return null to the caller without a dialog, and each screen decides how to
                // show "no data". A new request type that must not raise an error on an empty
                // result has to be added to this list.
                if (response == null && requestType != Enums.WebServiceRequestType.CURRENTMONTHBENEFITS && requestType != Enums.WebServiceRequestType.GETANALYTICSSTATUSES && requestType != Enums.WebServiceRequestType.GETBROADCASTMESSAGES && requestType != Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES
                  && requestType != Enums.WebServiceRequestType.MYBENEFITSBYMONTH && requestType != Enums.WebServiceRequestType.MYBENEFITSMONTHS && requestType != Enums.WebServiceRequestType.MYNEXTAPPOINTMENT && requestType != Enums.WebServiceRequestType.UPCSCAN
                    && requestType != Enums.WebServiceRequestType.UPCSTATUS && requestType != Enums.WebServiceRequestType.UPCSUBMIT && requestType != Enums.WebServiceRequestType.GETAPPVERSION && requestType != Enums.WebServiceRequestType.GETFILTERPARAMS && requestType != Enums.WebServiceRequestType.GETLESSIONS && requestType != Enums.WebServiceRequestType.GETSLIDE && requestType != Enums.WebServiceRequestType.GETNERESOURCES
                    && requestType != Enums.WebServiceRequestType.VALIDATEUSER && requestType != Enums.WebServiceRequestType.SUBMITFEEDBACK && requestType != Enums.WebServiceRequestType.GETLESSON && requestType != Enums.WebServiceRequestType.VALIDATEOTP && requestType != Enums.WebServiceRequestType.RESENDOTP && requestType != Enums.WebServiceRequestType.ADDACCOUNT && requestType != Enums.WebServiceRequestType.ALLACCOUNT && requestType != Enums.WebServiceRequestType.MANAGEACCOUNT && requestType != Enums.WebServiceRequestType.VERIFYACCOUNT && requestType != Enums.WebServiceRequestType.SELECTACCOUNT && requestType != Enums.WebServiceRequestType.RESOURCELINKS
                    && requestType != Enums.WebServiceRequestType.GETREPORTISSUESUBMIT && requestType != Enums.WebServiceRequestType.GETISSUESTYPES && requestType != Enums.WebServiceRequestType.GetVersionInformation)
                    throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));                

                // The finally block still runs on this early return, so IsBusy is reset on success
                // too.
                return response;
            }
            catch (TELMEVOLoginException ex)
            {
                // The exception is kept for the dialog methods. Educational-message requests fail
                // silently here, and any other type shows the localized "session expired. Please
                // try again" text. ShowSessionError then logs the user out once that text is
                // dismissed.
                _error = ex;
                if (Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
                    IsLogoutDialogueShown = true;
                    // The text is assembled from three localized parts selected by LangNum: the
                    // session-expired text, "Please" and "Try again", joined by ". " and a space.
                    ShowSessionError(this._iMessages.TextForLoginSessionExpired + ". " + global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum]);
                }
            }
            catch (TELMEVOInvalidResponseException ex)
            {
                _error = ex;
                // For the add-account, OTP-validation and verify-account flows, the message goes
                // to the protected ShowError(string) overload, which does nothing in the base
                // class. A subclass must override it for these errors to be seen. Other types,
                // except sign-up, are handled as an expired session.
                if (Enums.WebServiceRequestType.ADDACCOUNT == requestType || Enums.WebServiceRequestType.VALIDATEOTP == requestType || Enums.WebServiceRequestType.VERIFYACCOUNT == requestType)
                {
                    ShowError(ex.Message);
                }
                else if (Enums.WebServiceRequestType.SIGNUP != requestType && IsLogoutDialogueShown == false)
                {
                    IsLogoutDialogueShown = true;
                    ShowSessionError(this._iMessages.TextForLoginSessionExpired + ". " + global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum]);
                }
            }
            catch (TELMEVOSessionException ex)
            {
                _error = ex;
                // A session exception ends the session only when the user is logged in and the
                // call was neither sign-up nor the background analytics check. Otherwise it is
                // stored in _error without any dialog.
                if (Enums.WebServiceRequestType.SIGNUP != requestType && this._iAppContext.IsLoggedIn && requestType != Enums.WebServiceRequestType.GETANALYTICSSTATUSES && IsLogoutDialogueShown == false)
                {
                    IsLogoutDialogueShown = true;
                    ShowSessionError(this._iMessages.TextForLoginSessionExpired + ". " + global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum]);
                }
            }
            catch (TELMEVOInternetException ex)
            {
                _error = ex;
                // Internet and not-available failures both go to ShowError with their own
                // ExceptionType. Each type therefore has a separate dialog guard and offers a
                // retry.
                ShowError(requestType, Enums.ExceptionType.WCCInternetException);
            }
            catch (TELMEVONotAvailableException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
            }
            catch (System.FormatException ex)
            {
                // A FormatException is stored but shows no dialog, and the method returns null.
                // The exception stays in _error until a later dialog method clears it.
                _error = ex;
            }
            catch (TELMEVOServiceException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCServiceException);
            }
            catch (Exception ex)
            {
                // Any other exception is also stored without a dialog. Callers see only the null
                // result.
                _error = ex;
            }
            finally
            {
                // Runs on every path through the try, including the successful return, so the busy
                // state cannot stay set after a handled failure.
                IsBusy = false;
            }

            IsBusy = false;
            // This is reached only after a caught exception. Response is still null here, because
            // the only throw after its assignment happens when it is null.
            return response;
        } // End ProcessWebServiceRequest()

        /// <summary>
        /// Follows the same pattern as ProcessWebServiceRequest for calls that return a MobileUser,
        /// with three differences. IsBusy is set for every type, and only VALIDATEUSER may come
        /// back null without an error. Internet, invalid-response and session exceptions have no
        /// catch of their own, so they fall into the generic catch with no dialog.
        /// </summary>
        public async Task<MobileUser> ProcessUserWebServiceRequest(Enums.WebServiceRequestType requestType)
        {
            IsBusy = true; // For now, this happen for all GetWebServiceInformation called
            RequestParams param = AppendPayLoad(requestType);
            MobileUser response = null;

            try
            {
                response = await GetUserResponse(requestType, param);

                if (response == null && requestType != Enums.WebServiceRequestType.VALIDATEUSER)
                    throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));

                return response;
            }
            catch (TELMEVOLoginException ex)
            {
                _error = ex;
                if (Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
                    IsLogoutDialogueShown = true;
                    ShowSessionError(this._iMessages.TextForLoginSessionExpired + ". " + global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum]);
                }
            }
            catch (TELMEVONotAvailableException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
            }
            catch (System.FormatException ex)
            {
                _error = ex;
            }
            catch (TELMEVOServiceException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCServiceException);
            }
            catch (Exception ex)
            {
                _error = ex;
            }
            finally
            {
                IsBusy = false;
            }

            IsBusy = false;
            return response;
        } // End ProcessUserWebServiceRequest()

        /// <summary>
        /// Follows the same pattern for calls that return a WebServiceResponse. Here a null result
        /// is always treated as an error for every request type and becomes a not-available dialog
        /// with retry.
        /// </summary>
        public async Task<WebServiceResponse> ProcessUpdateWebServiceRequest(Enums.WebServiceRequestType requestType)
        {
            IsBusy = true; // For now, this happen for all GetWebServiceInformation called
            RequestParams param = AppendPayLoad(requestType);
            WebServiceResponse response = null;
            try
            {
                response = await GetUpdateResponse(requestType, param);

                if (response == null)
                    throw new TELMEVONotAvailableException(EmptyResponseMessage(requestType));

                return response;
            }
            catch (TELMEVOLoginException ex)
            {
                _error = ex;
                if (Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES != requestType && IsLogoutDialogueShown == false)
                {
                    IsLogoutDialogueShown = true;
                    ShowSessionError(this._iMessages.TextForLoginSessionExpired + ". " + global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum]);
                }
            }
            catch (TELMEVONotAvailableException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCNotAvailableException);
            }
            catch (System.FormatException ex)
            {
                _error = ex;
            }
            catch (TELMEVOServiceException ex)
            {
                _error = ex;
                ShowError(requestType, Enums.ExceptionType.WCCServiceException);
            }
            catch (Exception ex)
            {
                _error = ex;
            }
            finally
            {
                IsBusy = false;
            }

            IsBusy = false;
            return response;
        } // End ProcessUpdateWebServiceRequest()

        /// <summary>
        /// Maps the three user-returning request types to their agent calls and leaves the result
        /// null for any other type. The case guards compare with == in order, which works even when
        /// the request types are not compile-time constants.
        /// </summary>
        async Task<MobileUser> GetUserResponse(Enums.WebServiceRequestType requestType, RequestParams param)
        {
            MobileUser response = null;
            switch (requestType)
            {
                case var _ when requestType == Enums.WebServiceRequestType.CHANGEPASSWORD:
                    // The second argument is a name string handed to the agent. Here nameof ties
                    // it to the C# method name, so renaming the agent method changes the string
                    // sent.
                    response = await _webservice.ChangePassword(param, nameof(_webservice.ChangePassword));
                    break;

                case var _ when requestType == Enums.WebServiceRequestType.VERIFYACCOUNT: response = await _webservice.VerifyAccount(param, nameof(_webservice.VerifyAccount));
                    break;

                case var _ when requestType == Enums.WebServiceRequestType.SIGNUP: response = await _webservice.Signup(param, nameof(_webservice.Signup));
                    break;
            }
            return response;
        }
        async Task<WebServiceResponse> GetUpdateResponse(Enums.WebServiceRequestType requestType, RequestParams param)
        {
            WebServiceResponse response = null;
            return response;
        }
        /// <summary>
        /// This is the dispatch table for array-returning requests. Each type calls one agent
        /// method, and a type with no case leaves response null. Several cases pass literal name
        /// strings that differ from the C# method name, and renaming those methods leaves the
        /// literal strings unchanged.
        /// </summary>
        async Task<object[]> GetResponse(Enums.WebServiceRequestType requestType, RequestParams param)
        {
            object[] response = null;

            switch (requestType)
            {
                case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT: response = await _webservice.GetNextAppointment(param, nameof(_webservice.GetNextAppointment));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES:
                    // Broadcast and educational messages call the same agent method with the same
                    // name string. They differ only in the payload AppendPayLoad builds and in how
                    // failures are handled above.
                    response = await _webservice.GetBroadcastMessages(param, "GetBroadcastMsgs");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH:
                    response = await _webservice.GetBenefitsForMonth(param, "GetFutureBenefits");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS:
                    response = await _webservice.GetCurrentMonthBenefits(param, "GetCurrentBenefits");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSMONTHS:
                    response = await _webservice.GetBenefitMonths(param, "GetFutureBenefitList");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN:
                    response = await _webservice.GetBenefitForUPC(param, "UPCLookup");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER:
                    response = await _webservice.ValidateUser(param, nameof(_webservice.ValidateUser));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETPROFILEINFO:
                    response = await _webservice.GetFamilyInformation(param, "GetBasicFamilyInfo");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES:
                    response = await _webservice.GetBroadcastMessages(param, "GetBroadcastMsgs");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETANALYTICSSTATUSES:
                    // Adds a fixed ParamName key to the payload before the call. Unlike the
                    // app-version case, this assumes AppendPayLoad did not return null.
                    param.Add("ParamName", "Analytics%");
                    response = await _webservice.GetApplicationConfigurationParameters(param, "GetSParamValue");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSTATUS:
                    response = await _webservice.GetUPCStatus(param, "UPCLookupStatus");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSUBMIT:
                    response = await _webservice.UPCSubmit(param, nameof(_webservice.UPCSubmit));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETAPPVERSION:
                    // A null payload from an override is replaced with an empty one, so the key
                    // can still be added.
                    if (param == null) param = new RequestParams();
                    param.Add("ParamName", "MobileAppVersion%");
                    response = await _webservice.GetAppVersion(param, nameof(_webservice.GetAppVersion));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETFILTERPARAMS:
                    if (param == null) param = new RequestParams();
                    // Sends the current language code, taken from LangCodeList at index LangNum,
                    // along with the filter request.
                    param.Add("Language", global::Config.BaseConfiguration.LangCodeList[global::Config.BaseConfiguration.LangNum]);
                    response = await _webservice.GetFilterParams(param, nameof(_webservice.GetFilterParams));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETLESSIONS:
                    response = await _webservice.GetLessons(param, "GetAllLessons");
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETSLIDE:
                    response = await _webservice.GetSlide(param, nameof(_webservice.GetSlide));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETNERESOURCES:
                    response = await _webservice.GetNEResources(param, nameof(_webservice.GetNEResources));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.SUBMITFEEDBACK:
                    response = await _webservice.SubmitFeedback(param, nameof(_webservice.SubmitFeedback));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETLESSON:
                    response = await _webservice.GetLesson(param, nameof(_webservice.GetLesson));
                    break;              
                case var _ when requestType == Enums.WebServiceRequestType.ADDACCOUNT:
                    response = await _webservice.AddAccount(param, nameof(_webservice.AddAccount));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.ALLACCOUNT:
                    response = await _webservice.AllAccounts(param, nameof(_webservice.AllAccounts));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEOTP:
                    response = await _webservice.ValidateOTP(param, nameof(_webservice.ValidateOTP));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.RESENDOTP:
                    response = await _webservice.ResendOTP(param, nameof(_webservice.ResendOTP));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MANAGEACCOUNT:
                    response = await _webservice.ManageAccount(param, nameof(_webservice.ManageAccount));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.SELECTACCOUNT:
                    response = await _webservice.SelectAccount(param, nameof(_webservice.SelectAccount));
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.RESOURCELINKS:
                    response = await _webservice.GetResourceLinks(param, nameof(_webservice.GetResourceLinks));
                    break;
            }
            // Request types with no case above return null. ProcessWebServiceRequest then uses its
            // exemption list to decide whether that becomes a not-available error or a silent
            // null.
            return response;
        } // End GetResponse()

        /// <summary>
        /// Picks the localized "not available" text for the request type from configuration arrays
        /// indexed by LangNum. Types without a case get null, which becomes the message of the
        /// TELMEVONotAvailableException built from it.
        /// </summary>
        string EmptyResponseMessage(Enums.WebServiceRequestType requestType)
        {
            string response = null;
            switch (requestType)
            {
                case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT:
                    response = global::Config.BaseConfiguration.TextYourNextAppointmentIsNotAvailable[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES:
                    response = global::Config.BaseConfiguration.TextEducationalMessagesAreNotAvailable[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH:
                    response = global::Config.BaseConfiguration.TextBenefitsAreNotAvailable[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS:
                    response = global::Config.BaseConfiguration.TextBenefitsAreNotAvailable[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSMONTHS:
                    response = global::Config.BaseConfiguration.TextFutureBenefitMonthsAreNotAvailable[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN:
                    response = global::Config.BaseConfiguration.TextNotEligibleItem[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER:
                    // Builds the message from three localized fragments, "Please", "enter" and the
                    // valid-user-details text, joined with single spaces.
                    response = global::Config.BaseConfiguration.TextPlease[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.Textenter[global::Config.BaseConfiguration.LangNum] + " " + global::Config.BaseConfiguration.TextValidUserDetails[global::Config.BaseConfiguration.LangNum];
                    break;
                case var _ when requestType == Enums.WebServiceRequestType.CHANGEPASSWORD:
                    response = global::Config.BaseConfiguration.TextChangePasswordIsUnsuccessful[global::Config.BaseConfiguration.LangNum];
                    break;
            }
            return response;

        } // End EmptyResponseMessage()

        /// <summary>
        /// Shows the stored exception message as the dialog title with Try Again and Cancel
        /// buttons. If the user chooses Try Again, it re-runs the request through the matching
        /// virtual hook. Being async void, it returns to the catch block at the first await, so the
        /// request method finishes before the user answers.
        /// </summary>
        public async void ShowError(Enums.WebServiceRequestType requestType, Enums.ExceptionType type)
        {
            if (_error == null) return;
            // This per-type guard drops a second dialog of the same ExceptionType while one is
            // open. The later exception still overwrites _error, which the open dialog then
            // clears.
            if (IsShowingErrorForType[type.Value]) return;

            IsShowingErrorForType[type.Value] = true;
            var retry = await _dialogProvider.DisplayAlert(_error.Message, "", global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextCancel[global::Config.BaseConfiguration.LangNum]);
            // The flag is cleared and _error reset before any retry starts. A failure during the
            // retry can therefore open a fresh dialog.
            IsShowingErrorForType[type.Value] = false;
            _error = null;

            if (retry)
            {
                // Retry calls a virtual hook that is empty in the base, so Try Again does nothing
                // unless the subclass overrides the hook. Both benefit types share
                // GetMonthBenefits. Types without a case, such as the account-listing ones, only
                // close the dialog.
                switch (requestType)
                {
                    case var _ when requestType == Enums.WebServiceRequestType.MYNEXTAPPOINTMENT: GetNextAppointment();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.MYBENEFITSBYMONTH: GetMonthBenefits();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.CURRENTMONTHBENEFITS: GetMonthBenefits();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETEDUCATIONALMESSAGES: GetEducationalMessages();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.UPCSCAN: UPCLookUp();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETBROADCASTMESSAGES: GetBroadcastMessages();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.VALIDATEUSER: ValidateUser();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETANALYTICSSTATUSES: GetAnalyticsStatuses();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.UPCSUBMIT: UPCSubmit();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETLESSIONS: GetLessons();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETSLIDE: GetSlide();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETNERESOURCES: GetNEResources();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.SUBMITFEEDBACK: SubmitFeedback();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETLESSON: GetLesson();
                        break;                  
                    case var _ when requestType == Enums.WebServiceRequestType.ADDACCOUNT: AddAccount();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.VALIDATEOTP: VerifyOTP();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.RESOURCELINKS: GetResourceLinks();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETREPORTISSUESUBMIT: GetReportIssueSubmit();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GETISSUESTYPES: GetIssuesTypes();
                        break;
                    case var _ when requestType == Enums.WebServiceRequestType.GetVersionInformation: GetVersionInformation();
                        break;
                    default:
                        break;
                }
            }
        } // End ShowError()

        /// <summary>
        /// Shows the stored exception like ShowError, but with no per-type guard and no retry. The
        /// button chosen is ignored, and _error is cleared afterwards.
        /// </summary>
        public async void FacebookShowError()
        {
            if (_error == null) return;
            await _dialogProvider.DisplayAlert(_error.Message, "", global::Config.BaseConfiguration.TextTryAgain[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextCancel[global::Config.BaseConfiguration.LangNum]);
            _error = null;
        }

        /// <summary>
        /// Shows the given message under the localized Error title with an OK button and ignores a
        /// null message. It also clears _error, discarding any pending exception.
        /// </summary>
        public async void ShowValidationError(string message)
        {
            if (message == null) return;
            await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextError[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
            _error = null;
        }

        /// <summary>
        /// Logout waits for the user: the flag is reset and OnSessionExpire runs only after OK is
        /// pressed. Until then, further session failures are suppressed by IsLogoutDialogueShown.
        /// </summary>
        public async void ShowSessionError(string message)
        {
            if (message == null) return;
            await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextError[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
            _error = null;
            IsLogoutDialogueShown = false;
            OnSessionExpire();
        }

        /// <summary>
        /// Shows a dialog titled by alert type and, for update alerts, may open the app store.
        /// Result starts true, so only UPDATE can make it false. For UPDATE the first button is
        /// Remind Me Later, so false means Update was chosen and the store opens. FORCEUPDATE has
        /// one button and always opens the store after dismissal.
        /// </summary>
        public async void ShowAlert(string message, Enums.AlertType type)
        {
            bool result = true;
            switch (type)
            {
                case var _ when type == Enums.AlertType.INFO: await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextInfo[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.ERROR: await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextError[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.SUCCESS: await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextSuccess[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.FAILURE: await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextFailure[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextOK[global::Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.UPDATE: result = await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextNewVersionAvailable[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextRemindMeLater[global::Config.BaseConfiguration.LangNum], global::Config.BaseConfiguration.TextUpdate[global::Config.BaseConfiguration.LangNum]);
                    break;
                case var _ when type == Enums.AlertType.FORCEUPDATE: await _dialogProvider.DisplayAlert(global::Config.BaseConfiguration.TextNotSupportedAppVersionTitle[global::Config.BaseConfiguration.LangNum], message, global::Config.BaseConfiguration.TextUpdate[global::Config.BaseConfiguration.LangNum]);
                    break;
            }
            if ((type == Enums.AlertType.UPDATE && !result) || type == Enums.AlertType.FORCEUPDATE)
            {
                // A forced update also marks a logged-in user as logged out before the store page
                // opens.
                if (_iAppContext.IsLoggedIn && type == Enums.AlertType.FORCEUPDATE)
                {
                    _iAppContext.IsLoggedIn = false;
                }
                OnUpdateButtonClick();
            }
        } // End ShowAlert()

        /// <summary>
        /// Logs the click and opens the store URL from IConfiguration for iOS or Android. Other
        /// platforms do nothing. string.Format with "{0}" only converts the URL to text, and a null
        /// or malformed URL makes the Uri constructor throw.
        /// </summary>
        void OnUpdateButtonClick()
        {
            _iAnalyticsReport.LogMethodEvent(global::Config.BaseConfiguration.TextAppointments[0], "OnUpdateAppVersionClick");
            var configuration = DependencyService.Get<global::Interfaces.IConfiguration>();
            switch (Xamarin.Forms.Device.RuntimePlatform)
            {
                case Xamarin.Forms.Device.iOS: Device.OpenUri(new Uri(string.Format("{0}", configuration.iTunesAppStoreURL))); break;
                case Xamarin.Forms.Device.Android: Device.OpenUri(new Uri(string.Format("{0}", configuration.GooglePlayStoreURL))); break;
            }
        }

        /// <summary>
        /// These are the request hooks. Each is empty here and is overridden by page view models to
        /// build a payload, call the matching Process method and use the result. ShowError's retry
        /// dispatches into many of them.
        /// </summary>
        public virtual void GetNextAppointment() { }
        public virtual void GetFutureAppointment() { }
        public virtual void GetEducationalMessages() { }
        public virtual void GetMonthBenefits() { }
        public virtual void GetBenefitMonths() { }
        public virtual void GetProfileInfo() { }
        public virtual void UPCLookUp() { }
        public virtual void ValidateUser() { }
        public virtual void ChangePassword() { }
        public virtual void GetBroadcastMessages() { }
        public virtual void GetLessons() { }
        public virtual void GetSlide() { }
        public virtual void GetNEResources() { }
        public virtual void GetUnreadNotificationNumber() { }
        public virtual void GetResourceLinks() { }
        public virtual void UpdatePushAndDeviceInfo() { }
        public virtual void GetNotifications() { }
        public virtual void GetAnalyticsStatuses() { }
        public virtual void UPCSubmit() { }
        public virtual void SubmitFeedback() { }
        public virtual void GetLesson() { }
        /// <summary>
        /// The base implementation returns an empty string. Overrides supply the image for the
        /// given lesson.
        /// </summary>
        public virtual async Task<string> GetLessonImage(Models.Core.LessonModel lessonModel) { return ""; }

        public virtual void AddAccount() { }
        public virtual void VerifyOTP() { }
        public virtual void GetEBTCards() { }
        public virtual void VerifyAccount() { }
        public virtual void Save() { }

        public virtual void GetReportIssueSubmit() { }
        public virtual void GetIssuesTypes() { }
        public virtual void GetVersionInformation() { }
        /// <summary>
        /// This message-only overload is called for invalid responses in the account and OTP flows.
        /// It is empty in the base class, so those errors are shown only where a subclass overrides
        /// it.
        /// </summary>
        protected virtual void ShowError(string message) { }
        /// <summary>
        /// Fetches version parameters and copies the recognised ones into IConfiguration, then
        /// records the check time. It then prompts for a forced or optional update. The cast
        /// requires the agent's result to be an actual MobileSParams array, otherwise it throws
        /// InvalidCastException outside ProcessWebServiceRequest's handling.
        /// </summary>
        public async Task VersionRefreshAsync()
        {
            Core.MobileSParams[] response = (Core.MobileSParams[])await ProcessWebServiceRequest(Enums.WebServiceRequestType.GETAPPVERSION);
            if (response != null)
            {
                foreach (Core.MobileSParams param in response)
                {
                    // Only these four exact names are applied, and other parameters are ignored.
                    // The two flags become true only when the value is exactly "1", so "true" or "
                    // 1" turn them off.
                    switch (param.SParamName)
                    {
                        case "MobileAppVersionMinimumSupp":
                            var config = DependencyService.Get<global::Interfaces.IConfiguration>();
                            config.WebServiceMinimumSupportedAppVersion = param.SParamValue;
                            break;
                        case "MobileAppVersionLatestAvail":
                            var config2 = DependencyService.Get<global::Interfaces.IConfiguration>();
                            config2.WebServiceLatestSupportedAppVersion = param.SParamValue;
                            break;
                        case "MobileAppVersionEnableUpdate":
                            var config3 = DependencyService.Get<global::Interfaces.IConfiguration>();
                            config3.EnableAppVersionUpdate = (param.SParamValue.Equals("1"));
                            break;
                        case "MobileAppVersionEnableRating":
                            var config4 = DependencyService.Get<global::Interfaces.IConfiguration>();
                            config4.EnableAppReview = (param.SParamValue.Equals("1"));
                            break;
                    }
                }

                // After successfully get the version information from Web Service set the last checked date to today
                var config5 = DependencyService.Get<global::Interfaces.IConfiguration>();
                // The check date is updated only after a non-null response. A failed request
                // leaves the previous date in place.
                config5.LastCheckedApplicationVersionDate = DateTime.Now;
                // The minimum-supported test comes first, so a forced update takes precedence. The
                // optional update prompt appears only when the installed version is still
                // supported.
                if (!ApplicationVerionValidator.IsMinimumSupported())
                { ShowAlert(global::Config.BaseConfiguration.TextNotSupportedAppVersionMessage[global::Config.BaseConfiguration.LangNum], Enums.AlertType.FORCEUPDATE); }
                else
                {
                    if (ApplicationVerionValidator.IsLatestVersionAvailable())
                    { ShowAlert(global::Config.BaseConfiguration.TextThereIsNewVersionAvailable[global::Config.BaseConfiguration.LangNum], Enums.AlertType.UPDATE); }
                }
            }
        } // End VersionRefreshAsync()

        /// <summary>
        /// Refreshes the masked card label and starts the version check when the validator and
        /// configuration allow it. Overrides that replace this method lose both steps unless they
        /// call the base.
        /// </summary>
        public virtual void refresh()
        {
            var config = DependencyService.Get<global::Interfaces.IConfiguration>();

            if (!string.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCard))
            {
                // Builds the nickname (or nothing), then "(", twelve stars and the card text from
                // index 12 on, then ")". For example, nickname "Main" and card "1234567890123456"
                // give "Main(************3456)". The card string needs at least 12 characters, or
                // Substring throws.
                ActiveEBTCard = String.Format("{0}", (string.IsNullOrEmpty(CurrentUserSingleton.sessionActiveEBTCardNickName) ? "" : CurrentUserSingleton.sessionActiveEBTCardNickName)) + "(************" + CurrentUserSingleton.sessionActiveEBTCard.Substring(12) + ")";
            }

            // Invoke Application Version Refresh when the App Version Check is enabled
            if (ApplicationVerionValidator.isVersionCheck() && config.EnableAppVersionUpdate == true)
            {
                // The version check is started without being awaited, so refresh returns before
                // any update dialog appears.
                VersionRefreshAsync();
            }
            if (_iAnalyticsReport.AnalyticsCrashReportStatus)
            { var analyticsStatus = _iAnalyticsReport.AnalyticsScreenReportStatus; }
        }

        /// <summary>
        /// Each read of this property creates a new Command. The command shows the localized
        /// password-rules text as an INFO alert.
        /// </summary>
        public ICommand ShowInfoTextCommand => new Command(() => { ShowAlert(global::Config.BaseConfiguration.TextYourPasswordMustHave[global::Config.BaseConfiguration.LangNum], Enums.AlertType.INFO); });
        /// <summary>
        /// Awaits navigation to the default menu. Unlike OnSessionExpire, this does not check
        /// RootPage for null first.
        /// </summary>
        protected async void DefaultMenuNavigation()
        {
            await _iAppContext.RootPage.NavigateToMenuPageAsync(_iAppContext.DefaultMenuType);
        }
    }
}
