/*
 * Supplies one state's settings: two-language text and link tables, feature switches, social-login
 * and store identifiers, and the server address and basic-auth credentials. The constructor fills
 * BaseConfiguration's protected fields. Each explicitly implemented IConfiguration property then
 * forwards to the base property of the same name, so values set here are what callers reading
 * through IConfiguration see. Text arrays hold English in slot 0 and Spanish in slot 1, and the
 * Get methods return those arrays themselves. The base URL and the two credentials skip the base
 * class and are read from and written to secure storage, resolved through DependencyService on
 * each access.
 */
using System;
using Xamarin.Forms.Maps;
using Interfaces;
using Config;
using RALRIVEL.Extensions;
using System.Collections.Generic;
using RALRIVEL.Models.Core;

[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Config.Configuration))]
namespace RALRIVEL.Config
{

    /// <summary>
    /// The assembly-level Dependency attribute registers this type, so
    /// DependencyService.Get&lt;IConfiguration&gt;() resolves to it, as Menu does. By default that
    /// call hands back one shared global instance, so the non-static text fields below act as
    /// app-wide state rather than per-caller copies.
    /// </summary>
    public class Configuration : BaseConfiguration, IConfiguration
    {
        /// <summary>
        /// Row i of this table titles row i of ResourcesLink, so both tables must keep the same row
        /// count (seven each) and the same order. Index it as [row, language], with column 0
        /// English and column 1 Spanish.
        /// </summary>
        public static readonly string[,] TextResourcesTitle =
        {
            {"Welcome to RALRIVEL", "Bienvenido a RALRIVEL" },
            {"RALRIVEL Eligibility Information", "Información de Elegibilidad de RALRIVEL"},
            {"How to Apply", "Cómo Aplicar"},
            {"Cardholder Internet Portal", "Portal de Internet del titular de la tarjeta"},
            {"Breastfeeding Services", "Servicios de Lactancia Materna"},
            {"RALRIVELSmart Nutrition Education","RALRIVELSmart Nutrition Education"},
            {"Privacy Policy", "Política de Privacidad"}
        };

        /// <summary>
        /// Rows line up with TextResourcesTitle. Both columns are equal in every row except the
        /// first, which has a separate English and Spanish video. The nutrition-education row is
        /// chosen once, when the static fields are initialized: on Android it holds the Google Play
        /// listing, and on any other platform the App Store listing. The choice cannot change while
        /// the process runs.
        /// </summary>
        public static readonly string[,] ResourcesLink =
        {
            {"https://www.youtube.com/watch?v=FKusl0uFONU", "https://www.youtube.com/watch?v=h3hcrAxNuhQ"},
            {"https://ralrivel.health.example/ralrivel/Pages/ralrivel-eligible.aspx", "https://ralrivel.health.example/ralrivel/Pages/ralrivel-eligible.aspx"},
            {"https://ralrivel.health.example/ralrivel/Pages/ralrivel-apply.aspx", "https://ralrivel.health.example/ralrivel/Pages/ralrivel-apply.aspx"},
            {"https://www.mybnft.com","https://www.mybnft.com" },
            {"https://ralrivel.health.example/ralrivel/Pages/breastfeeding-services.aspx", "https://ralrivel.health.example/ralrivel/Pages/breastfeeding-services.aspx"},
            {(Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android ? "https://play.google.com/store/apps/details?id=com.jpma.wicsmart&hl=en_US" : "https://itunes.apple.com/us/app/wicsmart/id904005619?mt=8").ToString() ,
            (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android ? "https://play.google.com/store/apps/details?id=com.jpma.wicsmart&hl=en_US" : "https://itunes.apple.com/us/app/wicsmart/id904005619?mt=8").ToString()},
            {"http://appvendor.example/privacypolicy.htm", "http://appvendor.example/privacypolicy.htm"},
        };

        /// <summary>
        /// The three messages for an entered card number, ZIP code or cardholder birth date that
        /// does not match the records, each with English at index 0 and Spanish at index 1.
        /// </summary>
        public static readonly string[] EBTValidation = { "The EBT Card Number entered does not match the data system.  Please contact your RALRIVEL clinic to resolve.",
            "El número de tarjeta EBT ingresado no coincide con el sistema de datos. Comuníquese con su clínica de RALRIVEL para resolverlo." };

        public static readonly string[] ZIPValidation = { "The Zip Code entered does not match the data system. Please contact your RALRIVEL clinic to resolve.", "El código postal introducido no coincide con el sistema de datos. Por favor, póngase en contacto con su clínica RALRIVEL para resolver." };
        public static readonly string[] DOBValidation = { "The Cardholder Date of Birth entered does not match the data system.  Please contact your RALRIVEL clinic to resolve.",
            "La fecha de nacimiento del titular de la tarjeta ingresada no coincide con el sistema de datos. Por favor, póngase en contacto con su clínica RALRIVEL para resolver." };

        /// <summary>
        /// Messages for bad email input and for an email already in use. They sit apart from their
        /// code arrays below, which callers pick by name.
        /// </summary>
        public static readonly string[] EmailValidation = { "Entered Invalid Email information.", "Se ha introducido información de correo electrónico no válida." };
        public static readonly string[] EmailAccountAlreadyExists = { "Email account already exists.", "La cuenta de correo electrónico ya existe." };

        /// <summary>
        /// Each code array repeats one value in both language slots, so indexing by the language
        /// number always yields the same code. The six code arrays in this class use the distinct
        /// values 1000 through 1005.
        /// </summary>
        public static readonly string[] EmailValidationCode = { "1000", "1000" };
        public static readonly string[] EmailAccountAlreadyExistsCode = { "1001", "1001" };

        public static readonly string[] EBTValidationCode = { "1002", "1002" };
        public static readonly string[] ZIPValidationCode = { "1003", "1003" };
        public static readonly string[] DOBValidationCode = { "1004", "1004" };

        /// <summary>
        /// Both slots of the helpdesk phone and email are the same, so the same contact appears
        /// whichever language is active.
        /// </summary>
        public static readonly string[] HelpdeskPhone = { "1-800-555-0100", "1-800-555-0100" };
        public static readonly string[] HelpdeskEmail = { "helpdesk@ewic.example", "helpdesk@ewic.example" };
        public static readonly string[] TextUPCNotRALRIVELApprovedLink = { "https://ralrivel.health.example/ralrivel/Pages/eRALRIVEL.aspx", "https://ralrivel.health.example/ralrivel/Pages/eRALRIVEL.aspx" };
        /// <summary>
        /// Builds bracket-wrapped copies of the link text by reading TextUPCNotRALRIVELApprovedLink
        /// during static initialization. Static field initializers run in textual order, so the
        /// link array must stay declared above this line. If it were moved below, it would still be
        /// null here and type initialization would throw.
        /// </summary>
        public static readonly string[] TextUPCNotRALRIVELApproved2 = { "["+TextUPCNotRALRIVELApprovedLink[0]+"]", "["+TextUPCNotRALRIVELApprovedLink[1]+"]"};

        public static readonly string[] TextStateRALRIVEL = { "NL RALRIVEL", "NL RALRIVEL" };
        public static readonly string[] TextStateRALRIVELLogo = { "Northland RALRIVEL logo", "Northland RALRIVEL logo" };
        public static readonly string[] TextSubmitInfoTitle = { "To submit a UPC for review by the Northland State RALRIVEL Office, please follow these simple steps:", "Para enviar un UPC para su revisión por parte de la Oficina de RALRIVEL del Estado de Northland, siga estos simples pasos:" };
        /// <summary>
        /// Unlike the static readonly arrays around it, this field and the next three are instance
        /// fields with no readonly. They can be reassigned, and a change applies only to the
        /// instance that holds it, which in normal use is the shared DependencyService instance.
        /// </summary>
        public string[] TextSolutraneRALRIVELServicesHelpdesk = { "Solutran eRALRIVEL Services Helpdesk", "Solutran eRALRIVEL Servicios Helpdesk"};
        public string[] TextThisinstitutionisanequalopportunity = { "This institution is an equal opportunity provider.", "Esta institución es un proveedor de igualdad de oportunidades." };
        public string[] TextUPCNotRALRIVELApproved1 = { "If you think this is a product that should be added to the Northland RALRIVEL Approved Products List (APL), click the Submit button below and follow the instructions.",
            "Si considera que se trata de un producto que debe agregarse a la Lista de Productos Aprobados (APL) de RALRIVEL de Northland, haga clic en el botón Enviar a continuación y siga las instrucciones." };
        public string[] TextUPCDisclaimer = { "Not all RALRIVEL approved fresh Fruits and Vegetables scan as approved in the Northland RALRIVEL App.  Please check with cashier before making this RALRIVEL purchase.",
            "No todas las frutas y verduras frescas aprobadas por RALRIVEL son aprobadas en la aplicación RALRIVEL de Northland. Verifique con el cajero antes de hacer esta compra de RALRIVEL." };

        /// <summary>
        /// Status texts for a submitted UPC that is still under review and for one that has been
        /// approved. GetTextUPCSubmitUnderReview and GetTextUPCSubmitApproved return them.
        /// </summary>
        public static readonly string[] TextUPCSubmitUnderReview = { "This UPC has been submitted and is currently under review by the Northland State RALRIVEL Office.", "Este UPC ha sido enviado y actualmente está siendo revisado por la Oficina de RALRIVEL del Estado de Northland." };

        public static readonly string[] TextUPCSubmitApproved = { "Scanned UPC has been approved by Northland RALRIVEL.", "Scanned UPC ha sido aprobado por Northland RALRIVEL." };



        /// <summary>
        /// Instance fields like the group above, returned unchanged by
        /// GetUPCNotRALRIVELApprovedLinkSubject1, GetUPCNotRALRIVELApprovedLinkSubject2 and
        /// GetUPCNotRALRIVELApprovedLinkBody.
        /// </summary>
        public string[] UPCNotRALRIVELApprovedLinkSubject1 = { "", "" };
        public string[] UPCNotRALRIVELApprovedLinkSubject2 = { "", "" };
        public string[] UPCNotRALRIVELApprovedLinkBody = { "", "" };

        public static readonly string[] TextInprogress = { "In - Progress", "En curso" };
        public static readonly string[] TextCovidUpdate = { "COVID-19 Update: Most RALRIVEL local agencies provide services by phone for appointments. On-site services may not be available. Please contact your RALRIVEL local agency if you have any questions.", "Actualización de COVID-19: La mayoría de las agencias locales de RALRIVEL proveer los servicios por telefono para citas. Es posible que los servicios in situ no estén disponibles. Contactar su agencia local de RALRIVEL si tiene alguna pregunta." };
        /// <summary>
        /// Returned by the GetStateVendorMailID override. Both slots hold one address.
        /// </summary>
        public static readonly string[] TextVendorMail = { "ralrivel@stateagency.example", "ralrivel@stateagency.example" };
        public static readonly string[] TextScanNewItem = { "Scan a New Item", "Escanear un artículo nuevo" };
        public static readonly string[] TextFoodBalance = { "Food Balance", "Balance de Alimentos" };
        public static readonly string[] TextFutureFoodBalance = { "Future Food Balance", "Balance Alimentario Futuro" };
        public static readonly string[] TextUPCApprovedButNoBenefitsFamily = { "Your Family Was Not Issued Benefits for This Product", "Su familia no recibió beneficios para este producto" };
        public static readonly string[] TextRALRIVELLocations = { "RALRIVEL Locations", "Ubicaciones de RALRIVEL" };
        public static readonly string[] TextRALRIVELGrocers = { "RALRIVEL Grocers", "Tiendas de Comestibles RALRIVEL" };

        /// <summary>
        /// Message for an email address that has not been verified. It has the same value pattern
        /// as the other messages, and EmailNotVerifiedCode below carries the value 1005.
        /// </summary>
        public static readonly string[] EmailNotVerified = { "Email address is not verified.", "El correo electrónico no está verificado." };
        public static readonly string[] EmailNotVerifiedCode = { "1005", "1005" };
        public static readonly string[] EmailOPTCodeisNoVerified = { "Your e-mail is not verified yet. Please verify it with the confirmation code sent to your e-mail.", "Su correo electrónico aún no está verificado. Verifíquelo con el código de confirmación enviado a su correo electrónico." };
        public static readonly string[] ForgotPasswordPlaceholder = { "E-mail Address", "Dirección de correo electrónico" };
        /// <summary>
        /// Contains the composite-format placeholder {0}, which string.Format replaces with its
        /// first argument. Formatting it with no arguments throws FormatException, and showing it
        /// unformatted displays the braces literally.
        /// </summary>
        public static readonly string[] TextForgotUserIDSuccess = { "Your user ID is {0}", "Su ID de usuario es {0}" };
        public static readonly string[] TextEnterEmail = { "Enter your e-mail address", "Ingrese su dirección de correo electrónico" };
        public static readonly string[] TextAddressZipForSearch = { "Enter address or ZIP code", "Ingrese la dirección o el código postal" };
        /// <summary>
        /// Title and body for a missed appointment. SeeDetails is the label for opening more
        /// information.
        /// </summary>
        public static readonly string[] MissedApt = { "Missed Appointment", "Cita perdida" };
        public static readonly string[] MissedAptText = { "You missed this appointment. Please call your RALRIVEL clinic to reschedule.", "Usted faltó a esta cita. Llame a su clínica RALRIVEL para reprogramarla." };
        public static readonly string[] SeeDetails = { "See Details", "Ver detalles" };
        /// <summary>
        /// ReportInfoText1 ends mid-sentence and ReportInfoLinkText supplies its object, so the two
        /// read as one sentence only when placed in that order.
        /// </summary>
        public static readonly string[] ReportInfoText1 = { "Tell us about the problem you had. For questions about your benefits, please call your clinic or visit", "Cuéntenos sobre el problema que tuvo. Para preguntas sobre sus beneficios, llame a su clínica o visite" };
        public static readonly string[] ReportInfoLinkText = { "the RALRIVEL website", "el sitio web de RALRIVEL" };
        public static readonly string[] ReportInfoText2 = { "Add a screenshot if it helps to show the problem.", "Agregue una captura de pantalla si ayuda a mostrar el problema." };
        /// <summary>
        /// Each Resources_PharaseN group is one sentence cut into pieces: Text1, Text2 and Text3 in
        /// that order, with Text33 closing phrases 2 and 3 after whatever is placed between. None
        /// of the pieces carry leading or trailing spaces, so whatever joins them must add the
        /// separators. The Spanish pieces follow the same split, so a change in one language must
        /// keep the break points aligned.
        /// </summary>
        public static readonly string[] Resources_Pharase1_Text1 = { "Find helpful links about", "Encuentre enlaces útiles sobre" };
        public static readonly string[] Resources_Pharase1_Text2 = { "RALRIVEL", "RALRIVEL" };
        public static readonly string[] Resources_Pharase1_Text3 = { "below.", "a continuación." };
        public static readonly string[] Resources_Pharase2_Text1 = { "Questions? Call your", "¿Preguntas? Llame a su" };
        public static readonly string[] Resources_Pharase2_Text2 = { "RALRIVEL clinic", "clínica RALRIVEL" };
        public static readonly string[] Resources_Pharase2_Text3 = { "at", "al" };
        public static readonly string[] Resources_Pharase2_Text33 = { "or visit the clinic.", "o visite la clínica." };
        public static readonly string[] Resources_Pharase3_Text1 = { "For card questions, call", "Para preguntas sobre la tarjeta, llame al" };
        public static readonly string[] Resources_Pharase3_Text2 = { "eRALRIVEL Customer Service", "Servicio al cliente de eRALRIVEL" };
        public static readonly string[] Resources_Pharase3_Text3 = { "at", "al" };
        public static readonly string[] Resources_Pharase3_Text33 = { "any time.", "a cualquier hora." };
        /// <summary>
        /// App links that open the state's companion app (Android and iOS); this state has none,
        /// so they are empty.
        /// </summary>
        public static readonly string BelteLioAndroidURLScheme = "";
        public static readonly string INGoviOSURLScheme = "";
        /// <summary>
        /// A single array instance returned by both GetTextContactAgencyInfo and
        /// GetTextUPCSubmitPhotos. Writing into one of its elements through either caller changes
        /// what both methods return.
        /// </summary>
        public static readonly string[] TextEmpty = { "", "" };

        /// <summary>
        /// Assigns the protected backing fields of BaseConfiguration, which the explicit
        /// IConfiguration properties below read back through base. Any base field not assigned here
        /// keeps the value BaseConfiguration gives it.
        /// </summary>
        public Configuration()
        {

            _applicationName = "NL RALRIVEL";
            _ebtDigits17 = "636104";
            _analyticsiOSAPIKey = "YOUR_IOS_ANALYTICS_API_KEY";
            _analyticsAndroidAPIKey = "YOUR_ANDROID_ANALYTICS_API_KEY";
            _facebookClientID = "YOUR_FACEBOOK_APP_ID";
            // The query string ends with access_token=, so the token must be appended directly to
            // the end of this string to form a complete request.
            _facebookAccessTokenURL = "https://graph.facebook.com/v2.7/me/?fields=name,email,first_name,last_name&access_token=";
            _googleiOSClientID = "YOUR_GOOGLE_IOS_CLIENT_ID.apps.googleusercontent.com";
            _googleAndroidClientID = "YOUR_GOOGLE_ANDROID_CLIENT_ID.apps.googleusercontent.com";
            // Follows Google's native-app convention: the redirect scheme is the Android client ID
            // in reversed-domain form. Changing _googleAndroidClientID therefore requires changing
            // this value to match.
            _googleAndroidRedirectUri = "com.googleusercontent.apps.YOUR_GOOGLE_ANDROID_CLIENT_ID:/oauth2redirect";
            _googleDiscoveryEndPoint = "https://accounts.google.com/.well-known/openid-configuration";
            _twitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
            _twitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
            // Xamarin.Forms.Maps Position takes latitude first and then longitude, in degrees.
            // Swapping the two arguments moves the default map centre.
            _defaultMapLocation = new Position(39.301935, -76.621234);
            _numberOfMinutesBetweenVersionCheck = 7200; // 5 days
            _appleCallBackURLScheme = "flwicsapplesignin";
            _iTunesAppStoreURL = "https://apps.apple.com/us/app/northland-ralrivel/id0000000000?mt=8";
            _googlePlayStoreURL = "https://play.google.com/store/apps/details?id=com.appvendor.nlwic";
            _twitterCallBackURL = "https://wicapp.appvendor.example/MobileService/loginsuccess.html";
            // The nutrition-app store URLs are set to the same listings as _iTunesAppStoreURL and
            // _googlePlayStoreURL above.
            _iTunesRALRIVELSmartAppStoreURL = "https://apps.apple.com/us/app/northland-ralrivel/id0000000000?mt=8";
            _googleRALRIVELSmartPlayStoreURL = "https://play.google.com/store/apps/details?id=com.appvendor.nlwic";
            // Feature switches that the matching IConfiguration Enable and Disable properties read
            // back. Setting one of those properties at run time overwrites the value chosen here.
            _enableUPCSubmit = true;
            _enableAppVersionUpdate = true;
            _enablePushNotification = true;
            _enableCountForStoreTypes = true;
            _enableNutritionEducation = false;
            _enableHelpForStoreTypes = false;
            _enableAppReview = true;
            _enableIBCLC = false;
            _disableAppointmentsWhatToBringInfo = false;
            _enableCircleImage = false;
            _enableAppointmentmethod = true;
            _enableUploadDocumentSubmit = true;
            _enableGroupResources = true;
            _enableNutritionEducation = true;

            _enableUPCSubmit4Q = false;

        }

        /// <summary>
        /// Returns the static table itself. readonly only stops the field from being reassigned,
        /// not its cells from being written. A caller that writes into the result changes it for
        /// every later caller, and the same holds for each array-returning method below.
        /// </summary>
        public string[,] GetResourcesLinks()
        {
            return ResourcesLink;
        }

        /// <summary>
        /// Index the result as [row, language]. Row i matches row i of GetResourcesLinks.
        /// </summary>
        public string[,] GetResourcesTitles()
        {
            return TextResourcesTitle;
        }

        public string[] GetHelpDeskEmail()
        {
            return HelpdeskEmail;
        }

        public string[] GetHelpDeskPhone()
        {
            return HelpdeskPhone;
        }

        public string[] GetTextSolutraneRALRIVELServicesHelpdesk()
        {
            return TextSolutraneRALRIVELServicesHelpdesk;
        }

        public string[] GetUPCNotRALRIVELApprovedLink()
        {
            return TextUPCNotRALRIVELApprovedLink;
        }

        public string[] GetStateRALRIVEL()
        {
            return TextStateRALRIVEL;
        }

        public string[] GetStateRALRIVELLogo()
        {
            return TextStateRALRIVELLogo;
        }

        /// <summary>
        /// Returns the bracket-wrapped text built from TextUPCNotRALRIVELApprovedLink, not the
        /// plain link. Unlike its neighbours this method has no Get prefix.
        /// </summary>
        public string[] UPCNotRALRIVELApproved2()
        {
            return TextUPCNotRALRIVELApproved2;
        }

        public string[] GetThisinstitutionisanequalopportunity()
        {
            return TextThisinstitutionisanequalopportunity;
        }

        public string[] GetTextUPCNotRALRIVELApproved1()
        {
            return TextUPCNotRALRIVELApproved1;
        }

        public string[] GetTextUPCNotApprovedDisclaimer()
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

        public string[] GetTextUPCSubmitApproved()
        {
            return TextUPCSubmitApproved;
        }
        /// <summary>
        /// Returns the same array as GetThisinstitutionisanequalopportunity, so both names always
        /// yield identical text.
        /// </summary>
        public string[] GetThisinstitutionisanequalopportunityprovider()
        {
            return TextThisinstitutionisanequalopportunity;
        }

        public string[] GetUPCNotRALRIVELApprovedLinkSubject1()
        {
            return UPCNotRALRIVELApprovedLinkSubject1;
        }
        public string[] GetUPCNotRALRIVELApprovedLinkSubject2()
        {
            return UPCNotRALRIVELApprovedLinkSubject2;
        }
        public string[] GetUPCNotRALRIVELApprovedLinkBody()
        {
            return UPCNotRALRIVELApprovedLinkBody;
        }
        /// <summary>
        /// TextUPCNotRALRIVELApproved3 is not declared in this class and resolves to the inherited
        /// BaseConfiguration member. The same is true of the fields returned by the next three
        /// methods.
        /// </summary>
        public string[] GetTextUPCNotRALRIVELApproved3()
        {
            return TextUPCNotRALRIVELApproved3;
        }

        /// <summary>
        /// Returns the inherited TextUPCApprovedButNoBenefits, not the
        /// TextUPCApprovedButNoBenefitsFamily array declared in this class.
        /// </summary>
        public string[] GetTextUPCApprovedButNoBenefits()
        {
            return TextUPCApprovedButNoBenefits;
        }

        public string[] GetTexteRALRIVELCustomerService()
        {
            return TexteRALRIVELCustomerService;
        }
        /// <summary>
        /// As an override, this result is also what callers get through a BaseConfiguration
        /// reference.
        /// </summary>
        public override string[] GetTexteRALRIVELCardNumber()
        {
            return TexteRALRIVELCardNumber;
        }
        /// <summary>
        /// Both this method and GetTextUPCSubmitPhotos return the shared TextEmpty array rather
        /// than arrays of their own.
        /// </summary>
        public string[] GetTextContactAgencyInfo()
        {
            return TextEmpty;
        }

        public string[] GetTextUPCSubmitPhotos()
        {
            return TextEmpty;
        }

        public string[] GetTextFreshFruitAndVeggieRedeemed()
        {
            return TextFreshFruitAndVeggieRedeemed;
        }

        /// <summary>
        /// Overrides the base method so that a BaseConfiguration reference also gets this state's
        /// TextVendorMail.
        /// </summary>
        public override string[] GetStateVendorMailID()
        {
            return TextVendorMail;
        }

        /// <summary>
        /// Stored in secure storage under the ApplicationBaseURL key rather than in a field. Each
        /// read and each write resolves ISecureStorage through DependencyService, so a platform
        /// implementation must be registered before first access. Unlike the two credential
        /// properties below, the getter has no fallback and returns whatever storage yields for a
        /// key never written.
        /// </summary>
        private static string _applicationBaseURL
        {
            get
            {
                ISecureStorage storage = Xamarin.Forms.DependencyService.Get<ISecureStorage>();
                IEncrypt encrypt = Xamarin.Forms.DependencyService.Get<IEncrypt>();

                return storage.GetValue("ApplicationBaseURL");
            }
            set
            {
                Xamarin.Forms.DependencyService.Get<ISecureStorage>().SetValue("ApplicationBaseURL", value);
            }
        }
        /// <summary>
        /// Seeds secure storage lazily. The first read that finds no stored value (null) decrypts
        /// the built-in text with IEncrypt, stores the result and returns it. Later reads return
        /// the stored value, and a set overwrites it, so a set made before the first read means the
        /// built-in value is never decrypted. Because the property is static, every instance shares
        /// the one stored value.
        /// </summary>
        public static string _basicAuthUserName
        {
            get
            {
                ISecureStorage storage = Xamarin.Forms.DependencyService.Get<ISecureStorage>();
                IEncrypt encrypt = Xamarin.Forms.DependencyService.Get<IEncrypt>();
                if (storage.GetValue("BasicAuthUserName") == null)
                {
                    string userName = encrypt.DecryptText("");
                    storage.SetValue("BasicAuthUserName", userName);
                    return userName;
                }
                return storage.GetValue("BasicAuthUserName");
            }
            set
            {
                Xamarin.Forms.DependencyService.Get<ISecureStorage>().SetValue("BasicAuthUserName", value);
            }
        }

        /// <summary>
        /// Uses the same lazy seeding as _basicAuthUserName, under the BasicAuthPassword key and
        /// from its own built-in ciphertext. A stored value, once present, always wins over that
        /// ciphertext.
        /// </summary>
        public static string _basicAuthPassword
        {
            get
            {
                ISecureStorage storage = Xamarin.Forms.DependencyService.Get<ISecureStorage>();
                IEncrypt encrypt = Xamarin.Forms.DependencyService.Get<IEncrypt>();
                if (storage.GetValue("BasicAuthPassword") == null)
                {
                    string password = encrypt.DecryptText("YOUR_ENCRYPTED_BASIC_AUTH_PASSWORD");
                    storage.SetValue("BasicAuthPassword", password);
                    return password;
                }
                return storage.GetValue("BasicAuthPassword");
            }
            set
            {
                Xamarin.Forms.DependencyService.Get<ISecureStorage>().SetValue("BasicAuthPassword", value);
            }
        }

        #region IConfiguration

        /// <summary>
        /// The explicit members in this region store nothing themselves and are reachable only
        /// through an IConfiguration reference. Code that holds a Configuration or
        /// BaseConfiguration reference reads the same base values directly, so both paths stay in
        /// step.
        /// </summary>
        string IConfiguration.FacebookAccessTokenURL
        {
            get
            {
                return base.FacebookAccessTokenURL;
            }
            set
            {
                base.FacebookAccessTokenURL = value;
            }
        }

        string IConfiguration.WebServiceAPIKey
        {
            get
            {
                return base.WebServiceAPIKey;
            }
            set
            {
                base.WebServiceAPIKey = value;
            }
        }

        string IConfiguration.FacebookClientID
        {
            get
            {
                return base.FacebookClientID;
            }
            set
            {
                base.FacebookClientID = value;
            }
        }

        /// <summary>
        /// A public implicit implementation that goes to the static secure-storage property, not to
        /// the base class. All instances therefore share one stored user name.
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
        /// Reading this property can trigger the one-time decrypt-and-store done by
        /// _basicAuthPassword.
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

        string IConfiguration.GoogleiOSClientID
        {
            get
            {
                return base.GoogleiOSClientID;
            }
            set
            {
                base.GoogleiOSClientID = value;
            }
        }

        string IConfiguration.GoogleAndroidClientID
        {
            get
            {
                return base.GoogleAndroidClientID;
            }
            set
            {
                base.GoogleAndroidClientID = value;
            }
        }

        string IConfiguration.GoogleAndroidRedirectUri
        {
            get
            {
                return base.GoogleAndroidRedirectUri;
            }
            set
            {
                base.GoogleAndroidRedirectUri = value;
            }
        }

        string IConfiguration.GoogleDiscoveryEndPoint
        {
            get
            {
                return base.GoogleDiscoveryEndPoint;
            }
            set
            {
                base.GoogleDiscoveryEndPoint = value;
            }
        }

        string IConfiguration.TwitterConsumerKey
        {
            get
            {
                return base.TwitterConsumerKey;
            }
            set
            {
                base.TwitterConsumerKey = value;
            }
        }

        string IConfiguration.TwitterConsumerSecret
        {
            get
            {
                return base.TwitterConsumerSecret;
            }
            set
            {
                base.TwitterConsumerSecret = value;
            }
        }

        string IConfiguration.TwitterCallBackURL
        {
            get
            {
                return base.TwitterCallBackURL;
            }
            set
            {
                base.TwitterCallBackURL = value;
            }
        }

        string IConfiguration.AppleCallBackURLScheme
        {
            get
            {
                return base.AppleCallBackURLScheme;
            }
            set
            {
                base.AppleCallBackURLScheme = value;
            }
        }

        /// <summary>
        /// Getter only. The map centre set in the constructor cannot be changed through
        /// IConfiguration.
        /// </summary>
        Position IConfiguration.DefaultMapLocation
        {
            get
            {
                return base.DefaultMapLocation;
            }
        }

        /// <summary>
        /// Public and static-backed: setting it writes the ApplicationBaseURL key in secure
        /// storage, and the value is shared by all instances.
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

        string IConfiguration.AnalyticsiOSAPIKey
        {
            get
            {
                return base.AnalyticsiOSAPIKey;
            }
            set
            {
                base.AnalyticsiOSAPIKey = value;
            }
        }

        string IConfiguration.AnalyticsAndroidAPIKey
        {
            get
            {
                return base.AnalyticsAndroidAPIKey;
            }
            set
            {
                base.AnalyticsAndroidAPIKey = value;
            }
        }

        string IConfiguration.ApplicationName
        {
            get
            {
                return base.ApplicationName;
            }
            set
            {
                base.ApplicationName = value;
            }
        }

        string IConfiguration.EBTDigits17
        {
            get
            {
                return base.EBTDigits17;
            }
            set
            {
                base.EBTDigits17 = value;
            }
        }

        string IConfiguration.PublicKey
        {
            get
            {
                return base.PublicKey;
            }
            set
            {
                base.PublicKey = value;
            }
        }

        /// <summary>
        /// Server API to fetch device/client certificate public key
        /// </summary>
        string IConfiguration.PublicKeyURL
        {
            get
            {
                return base.PublicKeyURL;
            }
            set
            {
                base.PublicKeyURL = value;
            }
        }

        /// <summary>
        /// TRUE if pinned public key authentication is required
        /// </summary>
        bool IConfiguration.PublicKeyAuthenticationIsRequired
        {
            get
            {
                return base.PublicKeyAuthenticationIsRequired;
            }
            set
            {
                base.PublicKeyAuthenticationIsRequired = value;
            }
        }

        /// <summary>
        /// TRUE if pinned public key authentication is in progress
        /// </summary>
        bool IConfiguration.PublicKeyAuthenticationInProgress
        {
            get
            {
                return base.PublicKeyAuthenticationInProgress;
            }
            set
            {
                base.PublicKeyAuthenticationInProgress = value;
            }
        }

        string IConfiguration.AppVersion
        {
            get
            {
                return base.AppVersion;
            }
            set
            {
                base.AppVersion = value;
            }
        }

        string IConfiguration.CurrentAppVersion
        {
            get
            {
                return base.CurrentAppVersion;
            }
            set
            {
                base.CurrentAppVersion = value;
            }
        }

        string IConfiguration.CurrentAppBuildNumber
        {
            get
            {
                return base.CurrentAppBuildNumber;
            }
            set
            {
                base.CurrentAppBuildNumber = value;
            }
        }

        string IConfiguration.WebServiceMinimumSupportedAppVersion
        {
            get
            {
                return base.WebServiceMinimumSupportedAppVersion;
            }
            set
            {
                base.WebServiceMinimumSupportedAppVersion = value;
            }
        }

        string IConfiguration.WebServiceLatestSupportedAppVersion
        {
            get
            {
                return base.WebServiceLatestSupportedAppVersion;
            }
            set
            {
                base.WebServiceLatestSupportedAppVersion = value;
            }
        }

        bool IConfiguration.EnableAppVersionUpdate
        {
            get
            {
                return base.EnableAppVersionUpdate;
            }
            set
            {
                base.EnableAppVersionUpdate = value;
            }
        }
        bool IConfiguration.EnableAppReview
        {
            get
            {
                return base.EnableAppReview;
            }
            set
            {
                base.EnableAppReview = value;
            }
        }

        /// <summary>
        /// No field for this flag is assigned in the constructor, so its value comes from
        /// BaseConfiguration unless it is set later through this property. The same holds for
        /// EnableSocialLogins, EnableLoginUPCScan, DisableUPCScanAnimation,
        /// EnableZeroRemainingBenefitBalence, EnableAppointmentCellAdjust and
        /// EnableCustomBenefitUPCScanNavigation.
        /// </summary>
        bool IConfiguration.EnableLanguageToggle
        {
            get
            {
                return base.EnableLanguageToggle;
            }
            set
            {
                base.EnableLanguageToggle = value;
            }
        }

        /// <summary>
        /// The interval is in whole minutes. For example, the constructor's 7200 divided by 60 and
        /// then by 24 gives 5 days.
        /// </summary>
        int IConfiguration.NumberOfMinutesBetweenVersionCheck
        {
            get
            {
                return base.NumberOfMinutesBetweenVersionCheck;
            }
            set
            {
                base.NumberOfMinutesBetweenVersionCheck = value;
            }
        }

        /// <summary>
        /// A DateTime keeps whatever Kind the setter passes. Comparing it with a clock reading of a
        /// different Kind (local versus UTC) shifts the result by the time-zone offset.
        /// </summary>
        DateTime IConfiguration.LastCheckedApplicationVersionDate
        {
            get
            {
                return base.LastCheckedApplicationVersionDate;
            }
            set
            {
                base.LastCheckedApplicationVersionDate = value;
            }
        }

        byte[] IConfiguration.UPCProductImageByteArray
        {
            get
            {
                return base.UPCProductImageByteArray;
            }
            set
            {
                base.UPCProductImageByteArray = value;
            }
        }

        byte[] IConfiguration.UPCNutrionInfoImageByteArray
        {
            get
            {
                return base.UPCNutrionInfoImageByteArray;
            }
            set
            {
                base.UPCNutrionInfoImageByteArray = value;
            }
        }

        byte[] IConfiguration.UPCPackageSizeImageByteArray
        {
            get
            {
                return base.UPCPackageSizeImageByteArray;
            }
            set
            {
                base.UPCPackageSizeImageByteArray = value;
            }
        }

        byte[] IConfiguration.UPCIngredientsImageByteArray
        {
            get
            {
                return base.UPCIngredientsImageByteArray;
            }
            set
            {
                base.UPCIngredientsImageByteArray = value;
            }
        }
        string IConfiguration.iTunesAppStoreURL
        {
            get
            {
                return base.iTunesAppStoreURL;
            }
            set
            {
                base.iTunesAppStoreURL = value;
            }
        }
        string IConfiguration.GooglePlayStoreURL
        {
            get
            {
                return base.GooglePlayStoreURL;
            }
            set
            {
                base.GooglePlayStoreURL = value;
            }
        }

        /// <summary>
        /// Notification Token id
        /// </summary>
        string IConfiguration.PushToken
        {
            get
            {
                return base.PushToken;
            }
            set
            {
                base.PushToken = value;
            }
        }

        /// <summary>
        /// Notification Token id
        /// </summary>
        string IConfiguration.OldPushToken
        {
            get
            {
                return base.OldPushToken;
            }
            set
            {
                base.OldPushToken = value;
            }
        }


        /// <summary>
        ///  Scan customer need to submit upc
        /// </summary>
        bool IConfiguration.EnableUPCSubmit
        {
            get
            {
                return base.EnableUPCSubmit;
            }
            set
            {
                base.EnableUPCSubmit = value;
            }
        }

        /// <summary>
        /// Set false in the constructor while EnableUPCSubmit is set true, so the two UPC submit
        /// switches are independent values.
        /// </summary>
        bool IConfiguration.EnableUPCSubmit4Q
        {
            get
            {
                return base.EnableUPCSubmit4Q;
            }
            set
            {
                base.EnableUPCSubmit4Q = value;
            }
        }

        /// <summary>
        ///  for Appointment Method
        /// </summary>
        bool IConfiguration.EnableAppointmentMethod
        {
            get
            {
                return base.EnableAppointmentMethod;
            }
            set
            {
                base.EnableAppointmentMethod = value;
            }
        }
        /// <summary>
        ///  Summary appointment screen requires centered image
        /// </summary>
        bool IConfiguration.EnableCircleImage
        {
            get
            {
                return base.EnableCircleImage;
            }
            set
            {
                base.EnableCircleImage = value;
            }
        }

        /// <summary>
        ///  Enables the upload document icon and submit navigation button
        /// </summary>
        bool IConfiguration.EnableUploadDocumentSubmit
        {
            get
            {
                return base.EnableUploadDocumentSubmit;
            }
            set
            {
                base.EnableUploadDocumentSubmit = value;
            }
        }

        /// <summary>
        ///  Enables the Nutrition Education  Service.
        /// </summary>
        bool IConfiguration.EnableNutritionEducation
        {
            get
            {
                return base.EnableNutritionEducation;
            }
            set
            {
                base.EnableNutritionEducation = value;
            }
        }

        bool IConfiguration.EnableIBCLC
        {
            get
            {
                return base.EnableIBCLC;
            }
            set
            {
                base.EnableIBCLC = value;
            }
        }

        bool IConfiguration.EnablePushNotification
        {
            get
            {
                return base.EnablePushNotification;
            }
            set
            {
                base.EnablePushNotification = value;
            }
        }

        bool IConfiguration.EnableCountForStoreTypes
        {
            get
            {
                return base.EnableCountForStoreTypes;
            }
            set
            {
                base.EnableCountForStoreTypes = value;
            }
        }

        /// <summary>
        ///  Enables the Help Service.
        /// </summary>
        bool IConfiguration.EnableHelpForStoreTypes
        {
            get
            {
                return base.EnableHelpForStoreTypes;
            }
            set
            {
                base.EnableHelpForStoreTypes = value;
            }
        }

        /// <summary>
        ///  Show the social options on Login screen.
        /// </summary>
        bool IConfiguration.EnableSocialLogins
        {
            get
            {
                return base.EnableSocialLogins;
            }
            set
            {
                base.EnableSocialLogins = value;
            }
        }

        bool IConfiguration.EnableLoginUPCScan
        {
            get
            {
                return base.EnableLoginUPCScan;
            }
            set
            {
                base.EnableLoginUPCScan = value;
            }
        }

        /// <summary>
        /// The login count is typed as a string, not a number, so callers must parse it before
        /// comparing or incrementing it. AppReviewDialogueCount below has the same type.
        /// </summary>
        string IConfiguration.ApplicationLoginCount
        {
            get
            {
                return base.ApplicationLoginCount;
            }
            set
            {
                base.ApplicationLoginCount = value;
            }
        }

        /// <summary>
        /// Read together with the app-review switch, which the constructor sets true. As a
        /// DateTime, it follows the same Kind rule as LastCheckedApplicationVersionDate.
        /// </summary>
        DateTime IConfiguration.AppReviewStartDate
        {
            get
            {
                return base.AppReviewStartDate;
            }
            set
            {
                base.AppReviewStartDate = value;
            }
        }

        string IConfiguration.AppReviewDialogueCount
        {
            get
            {
                return base.AppReviewDialogueCount;
            }
            set
            {
                base.AppReviewDialogueCount = value;
            }
        }

        bool IConfiguration.DisableAppointmentsWhatToBringInfo
        {
            get
            {
                return base.DisableAppointmentsWhatToBringInfo;
            }
            set
            {
                base.DisableAppointmentsWhatToBringInfo = value;
            }
        }
        /// <summary>
        /// Disable the animation on scanners/.
        /// </summary>
        bool IConfiguration.DisableUPCScanAnimation
        {
            get
            {
                return base.DisableUPCScanAnimation;
            }
            set
            {
                base.DisableUPCScanAnimation = value;
            }
        }

        bool IConfiguration.EnableZeroRemainingBenefitBalence
        {
            get
            {
                return base.EnableZeroRemainingBenefitBalence;
            }
            set
            {
                base.EnableZeroRemainingBenefitBalence = value;
            }
        }

        /// <summary>
        /// Enable the cell adjustment on Appointment screen
        /// /// </summary>
        bool IConfiguration.EnableAppointmentCellAdjust
        {
            get
            {
                return base.EnableAppointmentCellAdjust;
            }
            set
            {
                base.EnableAppointmentCellAdjust = value;
            }
        }

        /// <summary>
        /// Enable the BenefitAndUPCScanning screen to navigate to Participant Record Screen.
        /// </summary>
        bool IConfiguration.EnableCustomBenefitUPCScanNavigation
        {
            get
            {
                return base.EnableCustomBenefitUPCScanNavigation;
            }
            set
            {
                base.EnableCustomBenefitUPCScanNavigation = value;
            }
        }

        /// <summary>
        /// Prefix to be used on Participant Record screen and not to be used in API calls
        /// /// </summary>
        string IConfiguration.ParticipantTribePrefix
        {
            get
            {
                return base.ParticipantTribePrefix;
            }
            set
            {
                base.ParticipantTribePrefix = value;
            }
        }

        /// <summary>
        /// Enable the Resource Links Translation Web Service
        /// </summary>
        bool IConfiguration.EnableGroupResources
        {
            get
            {
                return base.EnableGroupResources;
            }
            set
            {
                base.EnableGroupResources = value;
            }
        }

        bool IConfiguration.IsAppEnteringFromBackground
        {
            get
            {
                return base.IsAppEnteringFromBackground;
            }
            set
            {
                base.IsAppEnteringFromBackground = value;
            }
        }

        string IConfiguration.PendingCleanupPage
        {
            get
            {
                return base.PendingCleanupPage;
            }
            set
            {
                base.PendingCleanupPage = value;
            }
        }

        #endregion
    }
}
