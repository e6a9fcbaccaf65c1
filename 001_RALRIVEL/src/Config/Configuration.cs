/*
 * Supplies one app variant's settings and its bilingual display text, with each text array holding
 * an English entry at index 0 and a Spanish entry at index 1. The constructor fills inherited
 * settings fields: feature switches, sign-in client identifiers, map default, session timeout and
 * image file names. Getter methods hand the text arrays to callers. The base URL and basic-auth
 * credentials go through static properties that resolve ISecureStorage and IEncrypt from the
 * Xamarin.Forms DependencyService on every access, so both services must be registered before any
 * of those properties is read.
 */
using WCCData;
using Xamarin.Forms.Maps;
using Xamarin.Forms;
using Interfaces;
using DraviRia;
using System.Resources;
using Config;

namespace RALRIVEL.Config
{
    /// <summary>
    /// Store all Custom Variables as Interface will be passed via Constructor Injection
    /// </summary>
    public class Configuration : BaseConfiguration,  Interfaces.IConfiguration
    {
        /// <summary>
        /// The getters below return these arrays themselves, not copies, so an element written
        /// through a returned array is seen by every later caller; readonly on other fields fixes
        /// only the array reference, not its elements.
        /// </summary>
        public string[] TextChangePasswordIsFailed = { "Your changed password has failed. Please try again.", "Tu contraseña cambiada ha fallado. Inténtalo de nuevo." };
        /// <summary>
        /// The embedded newlines make each rule render on its own line; this is display text only,
        /// and nothing in this class checks a password against these rules.
        /// </summary>
        public string[] TextYourPasswordMustHave = { "Your password must:\n- Be between 8 to 20 characters\n- Contain at least 1 lowercase letter and 1 uppercase letter\n- Contain at least one number (0-9)", "Su contraseña debe:\n- Tener entre 8 y 20 caracteres\n- Contener al menos 1 letra minúscula y 1 letra mayúscula\n- Contener al menos un número (0-9)" };
        public string[] TextValidNewPassword = { "a valid new password", "una nueva contraseña válida" };
        /// <summary>
        /// Static readonly, so the array reference is shared by all instances and cannot be
        /// reassigned; the newline puts the two numbers on separate lines.
        /// </summary>
        public static readonly string[] HelpdeskPhone = { "1-800-555-0100\nor 1-800-555-0101", "1-800-555-0100\no 1-800-555-0101" };
        public static readonly string[] HelpdeskEmail = { "helpdesk@cardprocessor.example", "helpdesk@cardprocessor.example" };

        public string[] TextPelralixeRALRIVELServicesHelpdesk = { "", "" };
        public string[] RemenbertoBring = { "* Please have each person's listed items ready for RALRIVEL staff. ", "* Por favor, tenga los artículos enumerados de cada persona listo para el personal de RALRIVEL. " };
        public string[] TextThisinstitutionisanequalopportunityprovider = { "This institution is an equal opportunity provider.", "Esta institución es un proveedor de igualdad de oportunidades." };
        public static readonly string[] TextUPCNotRALRIVELApprovedLink = { "", "" };
        public static readonly string[] TextUPCNotRALRIVELApproved2 = { "", "" };
        public static readonly string[] TextStateRALRIVEL = { "California RALRIVEL App", "California RALRIVEL App" };
        public static readonly string[] TextStateRALRIVELLogo = { "California RALRIVEL App logo", "California RALRIVEL App logo" };
        public static readonly string[] TextCovidUpdate = { "COVID-19 Update: Most RALRIVEL local agencies provide services by phone for appointments. On-site services may not be available. Please contact your RALRIVEL local agency if you have any questions.", "Actualización de COVID-19: La mayoría de las agencias locales de RALRIVEL proveer los servicios por telefono para citas. Es posible que los servicios in situ no estén disponibles. Contactar su agencia local de RALRIVEL si tiene alguna pregunta." };
        /// <summary>
        /// Unlike its static neighbours this field is not readonly, so the whole array can be
        /// replaced at run time, and GetTextUPCNotRALRIVELApproved3 returns whatever array it holds
        /// then.
        /// </summary>
        public static string[] TextUPCNotRALRIVELApproved3 = { "", "" };
        /// <summary>
        /// The text ends in a space with no address, so the caller has to append the destination
        /// for the sentence to be complete.
        /// </summary>
        public string[] TextUPCNotRALRIVELApproved1 = { "If you think the food should be RALRIVEL approved, you can take a picture of the food item label (back and front) and send it to ", "Si cree que la comida debe ser aprobada por RALRIVEL, puede tomar una fotografía de la etiqueta del alimento (anverso y reverso) y enviarla a " };
        public static readonly string[] TextVendorMail = { "ralrivel@stateagency.example", "ralrivel@stateagency.example" };
        /// <summary>
        /// An instance readonly field rather than static, so each Configuration holds its own
        /// array, returned by GetTextUPCNotApprovedDisclaimer.
        /// </summary>
        public readonly string[] TextUPCDisclaimer = { "There is no need to scan bar codes for pre-packaged fresh fruits and vegetables. All of them are allowed with your Vegetable and Fruit benefit. The app does not contain UPC codes for these items.",  "No es necesario escanear códigos de barras para frutas y verduras frescas preempaquetadas. Todos ellos están permitidos con su beneficio de Vegetales y Frutas. La aplicación no contiene códigos UPC para estos artículos." };
        public static readonly string[] TextSubmitInfoTitle = { "To submit a UPC for review by the California State RALRIVEL Office, please follow these simple steps:", "Para enviar un UPC para su revisión por parte de la Oficina de RALRIVEL del Estado de California, siga estos simples pasos:" };
        public static readonly string[] TextSubmitInfoTitle1 = { "", "" };
        public static readonly string[] TextSubmitInfoTitle2 = { "", "" };
        public static readonly string[] TextSubmitInfoTitle3 = { "", "" };
        public static readonly string[] TextUPCSubmitUnderReview = { "This UPC has been submitted and is currently under review by the California State RALRIVEL Office.", "Este UPC ha sido enviado y actualmente está siendo revisado por la Oficina de RALRIVEL del Estado de California." };
        public static readonly string[] TextScanNewItem = { "Scan a New Item", "Escanear un artículo nuevo" };
        public static readonly string[] TextScanCode = { "Scan", "Escanear" };
        public static readonly string[] TextUPCSubmitApproved = { "Scanned UPC has been approved by California RALRIVEL.", "UPC escaneado ha sido aprobado por California RALRIVEL." };
        public static readonly string[] TextFoodBalance = { "Food Balance", "Balance de Alimentos" };
        public static readonly string[] TextFutureFoodBalance = { "Future Food Balance", "Balance Alimentario Futuro" };
        public static readonly string[] TextNotRALRIVELAuthorized = { "Not RALRIVEL Approved", "No aprobado por RALRIVEL" };
        public static readonly string[] TextRALRIVELFoodScan = { "RALRIVEL Food Scan", "Escaneo de Alimentos" };
        public static readonly string[] TextRALRIVELAuthorized = { "RALRIVEL Approved", "Aprobado por RALRIVEL" };
        public static readonly string[] TextUPCApprovedButNoBenefitsFamily = { "Your Family Was Not Issued Benefits for This Product", "Su familia no recibió beneficios para este producto" };
        public static readonly string[] TextRALRIVELLocationsInMyArea = { "RALRIVEL Locations In My Area", "Ubicaciones de RALRIVEL en Mi Area" };
        public static readonly string[] TextRALRIVELGrocersInMyArea = { "RALRIVEL Grocers In My Area", "Comestibles de RALRIVEL en Mi Area" };
        public static readonly string[] TextRALRIVELCardCustomerService = { "RALRIVEL Card Customer Service", "Servicio al Cliente de la Tarjeta RALRIVEL" };
        public static readonly string[] TextRALRIVELLocations = { "RALRIVEL Locations", "Ubicaciones de RALRIVEL" };
        public static readonly string[] TextRALRIVELGrocers = { "RALRIVEL Grocers", "Tiendas de Comestibles RALRIVEL" };
        public static readonly string[] TextUPCNotRALRIVELApprovedLinkSubject1 = { "", "" };
        public static readonly string[] TextUPCNotRALRIVELApprovedLinkSubject2 = { "", "" };
        public static readonly string[] TextUPCNotRALRIVELApprovedLinkBody = { "", "" };

        /// <summary>
        /// Assigns values to inherited fields and properties; none of the fields set here are
        /// declared in this class.
        /// </summary>
        public Configuration()
        {
            _applicationName = "California RALRIVEL App";
            _ebtDigits17 = "636104";
            _analyticsiOSAPIKey = "<ANALYTICS_IOS_API_KEY>";
            _analyticsAndroidAPIKey = "<ANALYTICS_ANDROID_API_KEY>";
            _facebookClientID = "<FACEBOOK_APP_ID>";
            // The address ends in an empty access_token query parameter, so the token is
            // concatenated onto the end to complete the request.
            _facebookAccessTokenURL = "https://graph.facebook.com/v2.7/me/?fields=name,email,first_name,last_name&access_token=";

            _googleiOSClientID = "<GOOGLE_IOS_CLIENT_ID>.apps.googleusercontent.com ";
            _googleAndroidClientID = "<GOOGLE_ANDROID_CLIENT_ID>.apps.googleusercontent.com";
            _googleAndroidRedirectUri = "com.googleusercontent.apps.<GOOGLE_ANDROID_CLIENT_ID>";
            _googleDiscoveryEndPoint = "https://accounts.google.com/.well-known/openid-configuration";

            _twitterConsumerKey = "";
            _twitterConsumerSecret = "";

            // Xamarin.Forms.Maps Position takes latitude first, then longitude.
            _defaultMapLocation = new Position(42.651934, -73.754770);

            // In minutes, so 7200 works out to 120 hours, or five days, between version checks.
            _numberOfMinutesBetweenVersionCheck = 7200;
            _iTunesAppStoreURL = "https://apps.apple.com/us/app/example-ralrivel-app/id0000000000?mt=8";
            _googlePlayStoreURL = "https://play.google.com/store/apps/details?id=example.ralrivel.app";
            // Of the ten feature switches set here, only group resources and zero remaining
            // benefit balance are turned on; every other one is off.
            _enableUPCSubmit = false;
            _enableCountForStoreTypes = false;
            _enablePushNotification = false;
            _enableHelpForStoreTypes = false;
            _enableNutritionEducation = false;
            _enableAppVersionUpdate = false;
            _enableGroupResources = true;
            _enableSocialLogins = false;
            _enableLoginUPCScan = false;
            _enableZeroRemainingBenefitBalence = true;
            // Session timeout in minutes, set through a property rather than a backing field.
            TimeoutMinutes = 60;

            // Every image name in this block carries the same suffix, which keeps this variant's
            // artwork distinct from other variants' assets.
            LinksImageURL = "web_ca.png";
            HomePageMenu1ImageURL = "Appointments_ca.png";
            HomePageMenu2ImageURL = "menu_benefits_ca.png";
            HomePageMenu3ImageURL = "UPCScan_ca.png";
            HomePageMenu4ImageURL = "Clinics_ca.png";
            HomePageMenu5ImageURL = "Stores_ca.png";
            HomePageMenu6ImageURL = "Logout_ca.png";
            // Unlike its neighbours, this value has no file extension, while the next line names
            // the same asset with ".png".
            PushnotificationFilename = "menu_pushnotification_ca";
            PushnotificationImageURL = "menu_pushnotification_ca.png";
            SideMenuStoresImageURL = "menu_stores_ca.png";
            SideMenuClinicsImageURL = "menu_clinics_ca.png";
            SideMenuAppointmentsImageURL = "menu_calender_ca.png";
            SideMenuHomeImageURL = "menu_home_ca.png";
            SideMenuBenefitsImageURL = "menu_benefits_ca.png";
            SideMenuPushNotificationImageURL = "menu_pushnotification2_ca.png";
            SideMenuChangePasswordImageURL = "menu_changepassword_ca.png";
            SideMenuLinksImageURL = "menu_web_ca.png";
            SideMenuLogoutImageURL = "menu_logout_ca.png";
            LogoutImageURL = "Logout_ca.png";
            // Set per instance here; its Spanish entry differs from the static
            // TextRALRIVELFoodScan, so which field a screen reads changes the shown text.
            TextUPCScan = new string[] { "RALRIVEL Food Scan", "Escaneo de Alimentos de RALRIVEL" };
        }

        /// <summary>
        /// Static and not readonly, and not set by the constructor, so any code can reassign it for
        /// all instances.
        /// </summary>
        public static string SideMenuRALRIVELHealthImageURL = "menu_wichealthorg.png";
        /// <summary>
        /// Backs ApplicationBaseURL and is shared by every instance because it is static.
        /// </summary>
        private static string _applicationBaseURL
        {
            get
            {
                // Services are resolved on each access and never cached, so the registered
                // implementation is looked up every time.
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();
                IEncrypt Encrypt = DependencyService.Get<IEncrypt>();

                string appBaseURL = "https://mobile.wicservice.example/WCCMobilePublicService.svc/json/";
                // Every read rewrites the fixed address into secure storage and returns it without
                // reading storage first, so a value stored through the setter lasts only until the
                // next read.
                SecureStorage.SetValue("ApplicationBaseURL", appBaseURL);
                return appBaseURL;
            }
            set
            {
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();

                // Only writes storage; the getter above never reads this key back.
                SecureStorage.SetValue("ApplicationBaseURL", value);
            }
        }

        /// <summary>
        /// US3.3c45 Basic Auth Username
        /// </summary>
        private static string _basicAuthUserName
        {
            // Lazily seeds secure storage: the first read decrypts a built-in value and stores it,
            // and later reads return the stored value.
            get
            {
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();
                IEncrypt Encrypt = DependencyService.Get<IEncrypt>();
  
                // IsNullOrEmpty treats a missing key and an empty string alike, so setting the
                // property to an empty string makes the next read fall back to the decrypted
                // built-in value.
                if (string.IsNullOrEmpty(SecureStorage.GetValue("BasicAuthUserName")))
                {
                    // The decrypted result is written to storage before it is returned, so the
                    // next read takes the stored branch without decrypting again.
                    string basicAuthUserName = Encrypt.DecryptText("t129m67e");
                    SecureStorage.SetValue("BasicAuthUserName", basicAuthUserName);
                    return basicAuthUserName;
                }
                else
                    return SecureStorage.GetValue("BasicAuthUserName");
            }
            // A non-empty value set here is what later reads return, because the getter prefers
            // the stored entry.
            set
            {
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();
                SecureStorage.SetValue("BasicAuthUserName", value);
            }
        }

        /// <summary>
        /// US3.3c46 Basic Auth Password
        /// </summary>
        private static string _basicAuthPassword
        {
            // Unlike the user name, this getter never consults storage: each read decrypts the
            // built-in value and overwrites the stored entry.
            get
            {
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();
                IEncrypt Encrypt = DependencyService.Get<IEncrypt>();
                string basicAuthPassword =Encrypt.DecryptText("Appl1caT10n");
                // Because of this write, a password given through the setter is replaced on the
                // next read.
                SecureStorage.SetValue("BasicAuthPassword", basicAuthPassword);
                return basicAuthPassword;
            }
            set
            {
                ISecureStorage SecureStorage = DependencyService.Get<ISecureStorage>();
                SecureStorage.SetValue("BasicAuthPassword", value);
            }
        }

        /// <summary>
        /// Application Base URL
        /// </summary>
        public string ApplicationBaseURL
        {
            get
            {
                return _applicationBaseURL;
            }
            set
            {
                _applicationBaseURL = value;
            }
        }

        /// <summary>
        /// US3.3c45 Basic Auth Username
        /// </summary>
        public string BasicAuthUserName
        {
            get
            {
                return _basicAuthUserName;
            }
            set
            {
                _basicAuthUserName = value;
            }
        }

        /// <summary>
        /// US3.3c46 Basic Auth Password
        /// </summary>
        public string BasicAuthPassword
        {
            get
            {
                return _basicAuthPassword;
            }
            set
            {
                _basicAuthPassword = value;
            }
        }

        /// <summary>
        /// Overrides from the base class return this variant's arrays in place of the base
        /// versions.
        /// </summary>
        public override string[] GetRemenbertoBring()
        {
            return RemenbertoBring;
        }

        /// <summary>
        /// Returns the static array, so callers on every instance share one array.
        /// </summary>
        public string[] GetHelpDeskEmail()
        {
            return HelpdeskEmail;
        }

        public string[] GetHelpDeskPhone()
        {
            return HelpdeskPhone;
        }

        public override string[] GetTextPelralixeRALRIVELServicesHelpdesk()
        {
            return TextPelralixeRALRIVELServicesHelpdesk;
        }

        public string[] GetUPCNotRALRIVELApprovedLink()
        {
            return TextUPCNotRALRIVELApprovedLink;
        }

        public string[] GetStateRALRIVEL()
        {
            return TextStateRALRIVEL;
        }

        public override string[] GetStateRALRIVELLogo()
        {
            return TextStateRALRIVELLogo;
        }

        public string[] UPCNotRALRIVELApproved2()
        {
            return TextUPCNotRALRIVELApproved2;
        }

        public override string[] GetThisinstitutionisanequalopportunityprovider()
        {
            return TextThisinstitutionisanequalopportunityprovider;
        }

        public override string[] GetTextUPCNotRALRIVELApproved1()
        {
            return TextUPCNotRALRIVELApproved1;
        }

        public override string[] GetTextUPCNotApprovedDisclaimer()
        {
            return TextUPCDisclaimer;
        }

        public string[] GetTextUPCSubmitUnderReview()
        {
            return TextUPCSubmitUnderReview;
        }

        public string[] GetTextSubmitInfoTitle()
        {
            return TextSubmitInfoTitle;
        }

        public string[] GetTextSubmitInfoTitle1()
        {
            return TextSubmitInfoTitle1;
        }

        public string[] GetTextSubmitInfoTitle2()
        {
            return TextSubmitInfoTitle2;
        }

        public string[] GetTextSubmitInfoTitle3()
        {
            return TextSubmitInfoTitle3;
        }

        public string[] GetTextUPCSubmitApproved()
        {
            return TextUPCSubmitApproved;
        }

        public override string[] GetTextUPCNotRALRIVELApproved3()
        {
            return TextUPCNotRALRIVELApproved3;
        }

        /// <summary>
        /// Maps the "Approved" request onto the field named Authorized; the names differ but the
        /// text is the approval label.
        /// </summary>
        public override string[] GetTextRALRIVELApproved()
        {
            return TextRALRIVELAuthorized;
        }

        /// <summary>
        /// Likewise maps "Not Approved" onto the NotRALRIVELAuthorized array.
        /// </summary>
        public override string[] GetTextNotRALRIVELApproved()
        {
            return TextNotRALRIVELAuthorized;
        }

        public string[] GetUPCNotRALRIVELApprovedLinkSubject1()
        {
            return TextUPCNotRALRIVELApprovedLinkSubject1;
        }

        public string[] GetUPCNotRALRIVELApprovedLinkSubject2()
        {
            return TextUPCNotRALRIVELApprovedLinkSubject2;
        }

        public string[] GetUPCNotRALRIVELApprovedLinkBody()
        {
            return TextUPCNotRALRIVELApprovedLinkSubject2;
        }

        /// <summary>
        /// The method name's spelling differs from the field it returns; the array holds the card
        /// customer service heading.
        /// </summary>
        public override string[] GetTexteRALRIVELCustomerService()
        {
            return TextRALRIVELCardCustomerService;
        }

        /// <summary>
        /// Returns an inherited array rather than one declared in this class, so its text comes
        /// from the base configuration.
        /// </summary>
        public override string[] GetTexteRALRIVELCardNumber()
        {
            return TexteRALRIVELCardNumber;
        }

        /// <summary>
        /// Returns the instance array declared first in the class; reassigning that public field
        /// changes what this returns.
        /// </summary>
        public override string[] GetChangePasswordIsFailed()
        {
            return TextChangePasswordIsFailed;
        }

        public override string[] GetTextYourPasswordMustHave()
        {
            return TextYourPasswordMustHave;
        }

        /// <summary>
        /// Returns a fragment phrased for insertion into a longer sentence; it is not a complete
        /// message on its own.
        /// </summary>
        public override string[] GetTextValidNewPassword()
        {
            return TextValidNewPassword;
        }
    }
}
