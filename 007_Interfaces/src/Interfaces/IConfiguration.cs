/*
 * Declares the configuration an implementation must supply: service addresses and keys,
 * social-login client settings, feature switches, version and review tracking, display scaling
 * values, text getters and HTML helpers. Nearly every value is a read-write property, so any
 * holder of the interface can change it at run time; AzureRegConnectionString, DefaultMapLocation
 * and TextTypeTextOrHtml are get-only. Text comes back as string arrays, and link, title,
 * environment and connection-string tables as two-dimensional arrays.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Enums;

namespace Interfaces
{
    public interface IConfiguration
    {
        string ApplicationBaseURL { get; set; }
        /// <summary>
        /// Address of the Willow chat page; settable from the settings page.
        /// </summary>
        string WillowURL { get; set; }
        /// <summary>
        /// Base address of the wichealth.org service; method names are appended to it.
        /// </summary>
        string RALRIVELHealthOrgURL { get; set; }
        /// <summary>
        /// The current push notification token, kept under "user.PushToken" in the application
        /// properties; OldPushToken is the one sent before it changed.
        /// </summary>
        string PushToken { get; set; }
        string OldPushToken { get; set; }
        /// <summary>
        /// Get-only, unlike the settable addresses and keys around it;
        /// GetListAzureRegConnectionStrings returns a whole table of such strings as a
        /// two-dimensional array.
        /// </summary>
        string AzureRegConnectionString { get; }
        string FacebookAccessTokenURL { get; set; }
        string WebServiceAPIKey { get; set; }
        string FacebookClientID { get; set; }
        string GoogleiOSClientID { get; set; }
        string GoogleAndroidClientID { get; set; }
        string GoogleAndroidRedirectUri { get; set; }
        string GoogleDiscoveryEndPoint { get; set; }
        string TwitterConsumerKey { get; set; }
        string TwitterConsumerSecret { get; set; }
        string TwitterCallBackURL { get; set; }
        string AppleCallBackURLScheme { get; set; }
        /// <summary>
        /// A Xamarin.Forms.Maps Position holding latitude and longitude in degrees; get-only, so
        /// callers can read the default location but cannot replace it through this interface.
        /// </summary>
        Position DefaultMapLocation { get; }
        string AnalyticsiOSAPIKey { get; set; }
        string AnalyticsAndroidAPIKey { get; set; }
        string ApplicationName { get; set; }

        /// <summary>
        /// Returns a two-dimensional table; Length counts every cell, so a 3 by 2 table reports 6,
        /// and rows and columns must be read with GetLength(0) and GetLength(1).
        /// </summary>
        string[,] GetResourcesLinks();
        string[,] GetResourcesTitles();
        /// <summary>
        /// Text getters return arrays rather than single strings; indexing past the end of a
        /// returned array throws IndexOutOfRangeException, so a caller choosing an entry should
        /// check Length first.
        /// </summary>
        string[] GetHelpDeskEmail();
        string[] GetHelpDeskPhone();
        string[] GetTextSolutraneRALRIVELServicesHelpdesk();
        string[] GetUPCNotRALRIVELApprovedLink();
        string[] GetUPCNotRALRIVELApprovedLinkSubject1();
        string[] GetUPCNotRALRIVELApprovedLinkSubject2();
        string[] GetUPCNotRALRIVELApprovedLinkBody();
        string[] GetTextUPCNotRALRIVELApproved3();
        string[] GetTextUPCApprovedButNoBenefits();
        string[] GetTextRALRIVELApproved();
        string[] GetTextNotRALRIVELApproved();
        string[] GetTextContactAgencyInfo();
        string[] GetTextRedeemBy();
        string[] GetStateRALRIVEL();
        string[] GetStateRALRIVELLogo();
        string[] UPCNotRALRIVELApproved2();
        string BasicAuthUserName { get; set; }
        string BasicAuthPassword { get; set; }
        string EBTDigits17 { get; set; }
        string PublicKey { get; set; }
        string PublicKeyURL { get; set; }
        /// <summary>
        /// Two independent settable flags; nothing in the interface links them, so whoever sets the
        /// in-progress flag must also clear it.
        /// </summary>
        bool PublicKeyAuthenticationIsRequired { get; set; }
        bool PublicKeyAuthenticationInProgress { get; set; }
        /// <summary>
        /// Versions are plain strings, not System.Version, so ordinal comparison misorders them:
        /// "10.0" sorts before "9.0" because '1' precedes '9'. Parse them, for example with
        /// Version.TryParse, before comparing.
        /// </summary>
        string AppVersion { get; set; }
        string CurrentAppVersion { get; set; }
        string CurrentAppBuildNumber { get; set; }
        string WebServiceMinimumSupportedAppVersion { get; set; }
        string WebServiceLatestSupportedAppVersion { get; set; }
        bool DisableSSLVerify { get; set; }
        bool EnableAppVersionUpdate { get; set; }
        bool EnableAppReview { get; set; }
        bool EnableLanguageToggle { get; set; }
        int NumberOfMinutesBetweenVersionCheck { get; set; }
        DateTime LastCheckedApplicationVersionDate { get; set; }
        /// <summary>
        /// Image bytes as raw arrays; a byte[] property may hold null, so readers should check
        /// before turning the data into an image source.
        /// </summary>
        byte[] UPCProductImageByteArray { get; set; }
        byte[] UPCNutrionInfoImageByteArray { get; set; }
        byte[] UPCPackageSizeImageByteArray { get; set; }
        byte[] UPCIngredientsImageByteArray { get; set; }
        string iTunesAppStoreURL { get; set; }
        string GooglePlayStoreURL { get; set; }
        string[] GetTexteRALRIVELCustomerService();
        string[] GetTexteRALRIVELCardNumber();
        string[] GetThisinstitutionisanequalopportunityprovider();
        bool EnableUPCSubmit { get; set; }
        bool EnableUploadDocumentSubmit { get; set; }
        bool EnableUploadSignDocumentSubmit { get; set; }
        bool EnableUPCSubmit4Q { get; set; }
        bool EnableAppointmentMethod { get; set; }
        bool EnableCircleImage { get; set; }
        string[] GetTextUPCNotRALRIVELApproved1();
        string[] GetTextUPCSubmitPhotos();
        string[] GetTextUPCNotApprovedDisclaimer();
        string[] GetTextBenefitEndDate();
        string[] GetTextUPCSubmitUnderReview();
        string[] GetTextSubmitInfoTitle1();
        string[] GetTextSubmitInfoTitle2();
        string[] GetTextSubmitInfoTitle3();
        string[] GetTextUPCSubmitApproved();
        string[] GetTextYourPasswordMustHave();
        /// <summary>
        /// C# names are case-sensitive, so this member and the next are separate members and an
        /// implementation must supply both.
        /// </summary>
        string[] GetTextValidNewPassword();
        string[] GetTextvalidnewpassword();
        string[] GetTextRemainingQuantity();
        string[] GetTextFreshFruitAndVeggieRedeemed();
        string[] GetTextPleasewaitwhilewecheckthatproductcode();
        bool EnableNutritionEducation { get; set; }
        bool EnableIBCLC { get; set; }
        bool EnablePushNotification { get; set; }
        PushNotificationType PushNotification { get; set; }
        bool RegisteredPushNotification { get; set; }
        bool EnableCountForStoreTypes { get; set; }
        bool EnableHelpForStoreTypes { get; set; }
        bool EnableSocialLogins { get; set; }
        bool EnableLoginUPCScan { get; set; }
        /// <summary>
        /// Counts are stored as strings, so updating one needs a parse and format round trip;
        /// int.Parse throws on null or on text that is not a number, where int.TryParse returns
        /// false instead.
        /// </summary>
        string ApplicationLoginCount { get; set; }
        DateTime AppReviewStartDate { get; set; }
        string AppReviewDialogueCount { get; set; }
        bool DisableAppointmentsWhatToBringInfo { get; set; }
        bool DisableUPCScanAnimation { get; set; }
        bool EnableZeroRemainingBenefitBalence { get; set; }
        bool EnableSortZeroBenefitBalance { get; set; }
        bool EnableBenefitsSplitScreen { get; set; }
        bool EnableGreyedOutBenefitTiles { get; set; }
        bool EnableAppointmentCellAdjust { get; set; }
        bool EnableCustomBenefitUPCScanNavigation { get; set; }
        bool EnableExternalBrowserForHTTPContent { get; set; }
        bool EnableExternalBrowserForPDFContent { get; set; }
        bool EnableAutoNavigateForExternalContent { get; set; }
        bool DisablePDFUpload { get; set; }
        string ParticipantTribePrefix { get; set; }
        string[] GetTextEnter();
        string[] GetTextEnter1();
        string[] GetTextEnterRALRIVEL();
        string[] GetTextEnterDOB();
        string[] GetTextEnterCPass();
        string[] GetTextEmail();
        string[] GetTextPassword();
        string[] GetTextConfirmPassword();
        /// <summary>
        /// Differs from the next member only by letter case, so the two are distinct and both must
        /// be implemented.
        /// </summary>
        string[] GetTextMailingAddressZipCode();
        string[] GetTextmailingaddresszipcode();
        string[] GetTextRegistrationSuccessful();
        string[] GetTextHome();
        string[] GetTextUPCScan();
        string[] GetTextAddressZipForSearch();
        string[] GetTextaddresszip();
        string[] GetTextSlideToZoomInOut();
        string[] GetTextCardholderBirthDate();
        string[] GetTextRALRIVELStoresinmyarea();
        string[] GetTextRALRIVELClinicsInMyArea();
        string[] GetTextFamilyID();
        string[] GetUserID();
        string[] GetStateVendorMailID();
        string[] GetTextEntryisNULL();
        string[] GetTextEntry_ToLowerisNULL();
        string[] GetTextEmail_IsMatchvalue_ToLowerTest();
        string[] GetTextCannothavespaces();
        string[] GetTextSpliton_AT();
        string[] GetTextNo_AT_found();
        string[] GetTextMultiple_AT_s();
        string[] GetTextSpliton_P();
        string[] GetTextNo_P_foundintextafterthe_AT();
        string[] GetText_P_P_found();
        string[] GetText_U_U_found();
        string[] GetText_D_D_found();
        string[] GetTextCannotstartwitha_P();
        string[] GetText_P_notvalidrightbeforethe_AT();
        string[] GetText_0_atposition_1_notvalid();
        string[] GetTextErrorduringcharactervalidateloop1_C_pos_0_C_1();
        string[] GetTextNocharactersbetween_AT_and_P();
        string[] GetTextCannotendwitha_P();
        string[] GetText_D_Cannotberightafterthe_AT();
        string[] GetTextCannotendwitha_D();
        string[] GetText_P_D_isnotvalidafterthe_AT();
        string[] GetText_D_P_isnotvalidafterthe_AT();
        string[] GetTextErrorduringcharactervalidateloop2_C_pos_0_C_1();
        string[] GetTextErrorduringtestfor_0_C_1();
        string[] GetTextErrorinEmailInvalidReasons_C_0();
        string[] GetTextperson();
        string[] Getextphone();
        string[] GetTextonline();
        string[] GetTextvideo();
        int GetLangNum();
        string[] GetShowIcon();
        string[] GetHideIcon();
        /// <summary>
        /// Tile sizes come back as int and scale factors as float, so a product such as 100 * 1.5f
        /// is 150f and needs an explicit cast wherever an int is required.
        /// </summary>
        int GetTileSpacing();
        int GetTileMinimumSpacing();
        int GetTileDefaultSize();
        float GetScaleWidth();
        float GetFontScale();
        float GetReverseScale();
        float GetDMDensity();
        float GetDMScaledDensity();
        /// <summary>
        /// A float pair; nothing here requires the minimum to be at most the maximum, and if they
        /// are reversed, clamping with Math.Min(Math.Max(x, min), max) returns the maximum for
        /// every x.
        /// </summary>
        float GetScaleLimitMin();
        float GetScaleLimitMax();
        bool EnableOnBoardingPermissions { get; set; }
        bool EnableOnBoardingReleaseNote { get; set; }
        string[] GetTextUPCNotRALRIVELApproved4();
        string[] GetRemenbertoBring();
        string[] GetChangePasswordIsFailed();
        string[] GetVendorHotLine();
        /// <summary>
        /// Both return two-dimensional tables, read with GetLength as for the resource tables
        /// above.
        /// </summary>
        string[,] GetListEnvironmentURLs();
        string[,] GetListAzureRegConnectionStrings();
        bool EnableGroupResources { get; set; }
        bool IsAppEnteringFromBackground { get; set; }
        string PendingCleanupPage { get; set; }
        string PreviousAppVersion { get; set; }
        string PreviousAppBuildNumber { get; set; }
        string MinRelease { get; set; }

        /// <summary>
        /// Get-only enum value; TextNL below takes the same TextType, so this property can be
        /// passed straight to it.
        /// </summary>
        TextType TextTypeTextOrHtml { get; }
        // Html Methods
        string AddHtmlHead(String text = "");
        /// <summary>
        /// Font size is passed as text with "14" as its default, so callers write "18" rather than
        /// the int 18.
        /// </summary>
        string AddHtmlBody_NL(String txt = "", String size = "14", String color = "");
        string AddHtmlBody(String txt = "", String size = "14", String color = "");
        string AddHtmlSpan_NL(String txt = "", String size = "14", String color = "");
        string AddHtmlSpan(String txt = "", String size = "14", String color = "");
        /// <summary>
        /// Adds a tag parameter, defaulting to "td", ahead of size; a positional call
        /// AddHtmlTable(x, "16") therefore sets the tag, not the size, so name the argument as
        /// size: "16".
        /// </summary>
        string AddHtmlTable(String txt = "", String tag = "td", String size = "14", String color = "");
        string RemoveHtml_NL(String txt = "");
        string RemoveHtml_NL2(String txt = "");
        string RemoveHtml(String txt = "");
        string TextNL(TextType type);
        /// <summary>
        /// Returns an HtmlWebViewSource, whose Html and BaseUrl properties a Xamarin.Forms WebView
        /// uses as its Source.
        /// </summary>
        HtmlWebViewSource FormHtmlSource(String text = "");
    }
}
