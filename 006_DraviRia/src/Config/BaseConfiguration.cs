/*
 * Keeps the app's shared settings in two layers. Static members hold the language choice, the
 * screen metrics, the upload and map state, the image file names and the two-language text arrays,
 * and the LangNum getter decides which slot of a text array is read. Instance members are virtual,
 * so a derived Configuration can replace any setting or text getter while callers keep using this
 * type. Settings kept across runs go through GetStoredValue and SetStoredValue, which reach
 * ISecureStorage through DependencyService on every access; the push token goes through
 * Application.Current.Properties instead. The HTML helpers build markup strings for web views and
 * strip it back to text.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Enums;
using Interfaces;
using SoldaRex.Services;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace Config
{
    /// <summary>
    /// Settings shared by every state's app. The static part holds the language, the device
    /// metrics and the localized texts: each text is an array indexed by LangNum, 0 English and
    /// 1 Spanish. The instance part holds the IConfiguration values; the app's Configuration
    /// derives from it, sets the protected fields in its constructor and overrides what differs.
    /// </summary>
    public class BaseConfiguration
    {
        #region Language

        /// <summary>
        /// Language codes the texts are written in; "xx" marks a slot with no language, which the
        /// language pickers leave out.
        /// </summary>
        public static readonly string[] LangCodeList = { "en", "es", "xx" };
        /// <summary>
        /// Parallel to LangCodeList: entry i is the display name for code i, and the empty last
        /// entry pairs with the "xx" slot. Every text array below has only two entries, so only
        /// indexes 0 and 1 carry wording.
        /// </summary>
        public static readonly string[] LangList = { "English", "Español", "" };

        /// <summary>
        /// Language the user picked; -1 means "use the device language".
        /// </summary>
        public static int _langNum = -1;

        /// <summary>
        /// Index into the text arrays. Reads the picked language, or the device language when none
        /// is picked; setting it stores the pick.
        /// </summary>
        public static int LangNum
        {
            // Falls back to DevLangNum in three cases: nothing picked (-1 or any other negative),
            // an index past the end of LangCodeList, or the "xx" slot. For example, _langNum 1
            // returns 1, while _langNum 2 or 7 returns the device language. Neither branch can
            // yield the "xx" index, so the result is always 0 or 1 and stays inside the two-entry
            // text arrays.
            get
            {
                if (_langNum < 0 || _langNum >= LangCodeList.Length || LangCodeList[_langNum].StartsWith("xx"))
                {
                    return DevLangNum;
                }
                return _langNum;
            }
            // Stores the value unchecked. The getter does the range test on every read, so writing
            // -1 brings back the device language and an out-of-range value acts the same way.
            set
            {
                _langNum = value;
            }
        }

        /// <summary>
        /// Device locale as the platform reports it, e.g. "en_US".
        /// </summary>
        public static string DevLang = CultureInfo.CurrentUICulture.Name;

        /// <summary>
        /// Index of the device language in LangCodeList; English when the device language has no
        /// texts.
        /// </summary>
        public static int DevLangNum
        {
            // Worked out again on each read. It walks LangCodeList in order, skips "xx", and the
            // first code that DevLang starts with wins: a culture name starting with "es" gives 1,
            // and one starting with "fr" matches nothing and gives 0. StartsWith here compares
            // case-sensitively, so a code in upper case would not match. DevLang is a static
            // initializer, read once when the class is first used, so a culture change later in
            // the run is not seen.
            get
            {
                for (int i = 0; i < LangCodeList.Length; i++)
                {
                    if (!LangCodeList[i].StartsWith("xx") && !string.IsNullOrEmpty(DevLang) && DevLang.StartsWith(LangCodeList[i]))
                    {
                        return i;
                    }
                }
                // Also reached when DevLang is null or empty, because the IsNullOrEmpty test then
                // fails for every index.
                return 0;
            }
        }

        #endregion

        #region Device metrics

        /// <summary>
        /// Screen size in pixels and the platform's density factors, set by the platform at start.
        /// </summary>
        public static int DevHeight = 1920;
        /// <summary>
        /// The defaults describe a 1080 x 1920 screen at density 3, which is 360 x 640 units. That
        /// matches the DeviceWidth and DeviceHeight defaults below, so the two groups agree until
        /// the platform writes real values.
        /// </summary>
        public static int DevWidth = 1080;
        /// <summary>
        /// DMScaledDensity is kept apart from DMDensity and starts equal to it; GetDMDensity and
        /// GetDMScaledDensity hand each one out unchanged.
        /// </summary>
        public static float DMDensity = 3f;
        public static float DMScaledDensity = 3f;

        /// <summary>
        /// Reference screen that the scale factors are measured against.
        /// </summary>
        public static int StdHeightA = 2560;
        public static int StdWidthA = 1440;
        /// <summary>
        /// ScaleHeight and ScaleWidth start at 1. Until the platform changes them, GetFontScale and
        /// GetReverseScale both give 1 and no size is altered.
        /// </summary>
        public static float ScaleHeight = 1f;
        public static float ScaleWidth = 1f;

        /// <summary>
        /// Screen size in device-independent units.
        /// </summary>
        public static int DeviceHeight = 640;
        /// <summary>
        /// DeviceWidth feeds GetTileDefaultSize: with the default 360, a tile is (360 - 30) / 2 =
        /// 165 units wide.
        /// </summary>
        public static int DeviceWidth = 360;
        public static int LogoImageHeight = 76;

        #endregion

        #region Web service keys and state

        /// <summary>
        /// Values that IEncrypt is initialized with; the platform replaces pass phrase and salt at
        /// start.
        /// </summary>
        public static string WebServiceAPIPassPhrase = "";
        public static string WebServiceAPISaltValue = "";
        public static string WebServiceAPIHashAlgorithm = "SHA1";
        public static int WebServiceAPIPasswordIterations = 2;
        public static string WebServiceAPIInitVector = "@1B2c3D4e5F6g7H8";
        public static int WebServiceAPIKeySize = 256;

        /// <summary>
        /// One environment serves the whole process; it stays PRODUCTION until something assigns
        /// another ServiceEnvironment value.
        /// </summary>
        public static ServiceEnvironment CurrentServiceEnvironment = ServiceEnvironment.PRODUCTION;

        /// <summary>
        /// Identifies this run of the app to the server.
        /// </summary>
        public static string AppSessionID = Guid.NewGuid().ToString();

        /// <summary>
        /// Effective date code sent with UPC look-ups; "0" asks for the list in effect today.
        /// </summary>
        public static string EffDateCode = "0";

        /// <summary>
        /// Folder of the local HTML content (the platform sets it at start).
        /// </summary>
        public static string Content_Base = "Content/";
        /// <summary>
        /// A bare folder name, unlike Content_Base, which already ends in a slash; appending a file
        /// name needs a separator here but not there.
        /// </summary>
        public static string PDFCacheDirectory = "PDFCache";

        #endregion

        #region Flags

        /// <summary>
        /// Two of the six flags in this group start true: ShowNonProdSettings and
        /// RememberLoginUserName. As statics, each holds one value shared by every page for the
        /// whole run.
        /// </summary>
        public static bool ShowNonProdSettings = true;
        /// <summary>
        /// What the user chose and what the device can do are kept as separate flags, and both
        /// start false.
        /// </summary>
        public static bool UserEnableBiometricAuthentication = false;
        public static bool IsBiometricCapable = false;
        public static bool RememberLoginUserName = true;
        public static bool RememberLoginPassword = false;
        public static bool IsPasswordVisible = false;

        /// <summary>
        /// State of the upload-document screens: where the document came from and which step is
        /// shown.
        /// </summary>
        public static bool IsCamera = false;
        /// <summary>
        /// Plain statics, so the upload screens share them: whatever one screen leaves behind is
        /// seen by the next until it is reassigned. The starting values put the flow on step 1 with
        /// the instructions shown and step 2 hidden.
        /// </summary>
        public static bool IsDevice = false;
        public static bool IsCancel = false;
        public static bool IsNextPage = false;
        public static bool IsStep1Show = true;
        public static bool IsStep2Show = false;
        public static bool Isinstruction = true;
        public static bool IsinstructionCache = true;

        /// <summary>
        /// The document being uploaded: its content as Base64, name, size text and file type.
        /// </summary>
        public static string UploadDocumentsBase64 = "";
        /// <summary>
        /// The file size is kept as text, not as a number, so comparing it with a limit needs
        /// parsing first.
        /// </summary>
        public static string UploadDocumentsFileName = "";
        public static string UploadDocumentsFileSize = "";
        public static string UploadDocumentsFileType = "";

        /// <summary>
        /// Screenshot attached to an issue report, as Base64.
        /// </summary>
        public static string ReportImage = "";
        /// <summary>
        /// Like the other statics here, it keeps its value until it is reassigned or the process
        /// ends.
        /// </summary>
        public static string PreLoginScannedUPCCode = "";

        #endregion

        #region Map

        /// <summary>
        /// Search radii in miles. The slider maps its 0..1 position to a radius with a power
        /// curve: position = (radius / max) ^ LogScaleFactor, radius = position ^ LogValueFactor * max.
        /// </summary>
        public static int DefaultClinicRadius = 10;
        /// <summary>
        /// Stores start with a smaller default radius (5) than clinics (10), and both share the cap
        /// of 50 miles.
        /// </summary>
        public static int DefaultStoreRadius = 5;
        public static int MaxClinicRadius = 50;
        public static int MaxStoreRadius = 50;
        public static bool DynamicDefaultRadius = true;
        /// <summary>
        /// Lower and upper bounds of a clinic count, 3 and 30.
        /// </summary>
        public static int MinClinics = 3;
        public static int MaxClinics = 30;
        /// <summary>
        /// With a max of 50 and a radius of 10: position = (10 / 50) ^ 0.5 ≈ 0.447, and back again
        /// 0.447 ^ 2 × 50 ≈ 10. The round trip returns the same radius only while LogValueFactor is
        /// the reciprocal of LogScaleFactor, so the two must change together. The curve gives short
        /// radii more of the slider: the default clinic radius already sits near the middle.
        /// </summary>
        public static double LogScaleFactor = 0.5;
        public static double LogValueFactor = 2.0;

        /// <summary>
        /// Filter group labels and pin images, indexed by filter group (clinic groups are 11 to
        /// 14); the map pages fill them from the server's filter parameters.
        /// </summary>
        public static string[] FilterLabel = new string[20];
        /// <summary>
        /// Each array has 20 slots, indexes 0 to 19, all null until filled; index 20 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string[] PinColor = new string[20];

        #endregion

        #region Images

        /// <summary>
        /// Two entries in text order, read with LangNum: 0 gives "home_logo.png" and 1 gives
        /// "home_logo_es.png". The image names after these two arrays are single strings used for
        /// both languages.
        /// </summary>
        public static readonly string[] HomeLogoImageURL = { "home_logo.png", "home_logo_es.png" };
        public static readonly string[] LoginLogoImageURL = { "login_logo.png", "login_logo_es.png" };
        public static string LinksImageURL = "web.png";
        public static string HomePageMenu1ImageURL = "Appointments.png";
        /// <summary>
        /// Same file as SideMenuBenefitsImageURL. The fields are separate, so changing one leaves
        /// the other on the old name.
        /// </summary>
        public static string HomePageMenu2ImageURL = "menu_benefits.png";
        public static string HomePageMenu3ImageURL = "UPCScan.png";
        public static string HomePageMenu4ImageURL = "Clinics.png";
        public static string HomePageMenu5ImageURL = "Stores.png";
        public static string LogoutImageURL = "Logout.png";
        public static string IBCLCImageURL = "ibclc.png";
        public static string NutritionEducationImageURL = "nutrition_education.png";
        public static string PushnotificationImageURL = "menu_pushnotification.png";
        public static string SideMenuHomeImageURL = "menu_home.png";
        public static string SideMenuAppointmentsImageURL = "menu_calender.png";
        public static string SideMenuBenefitsImageURL = "menu_benefits.png";
        public static string SideMenuPushNotificationImageURL = "menu_pushnotification2.png";
        public static string SideMenuClinicsImageURL = "menu_clinics.png";
        public static string SideMenuStoresImageURL = "menu_stores.png";
        public static string SideMenuChangePasswordImageURL = "menu_changepassword.png";
        public static string SideMenuLogoutImageURL = "menu_logout.png";
        public static string FacebookButtonImageURL = "facebook_button.png";
        public static string GoogleButtonImageURL = "google_button.png";
        public static string TwitterButtonImageURL = "twitter_button.png";
        public static string AppleButtonImageURL = "apple_button.png";
        public static string RegisterPageIcon = "register.png";
        public static string CallIcon = "call.png";
        /// <summary>
        /// CallIcon and CallImageURL name the same file, and so do MapIcon and MapImageURL; each
        /// field in a pair can be changed on its own.
        /// </summary>
        public static string CallImageURL = "call.png";
        public static string MapIcon = "map.png";
        public static string MapImageURL = "map.png";
        public static string DetailsIcon = "details.png";
        public static string DocIcon = "doc.png";
        public static string SuccessIcon = "success.png";
        public static string WarningIcon = "warning.png";
        public static string HappySmileyIcon = "happy_smiley.png";
        public static string SadSmileyIcon = "sad_smiley.png";
        public static string PersonIcon = "person.png";
        public static string PhoneRingIcon = "phone_ring.png";
        public static string VideoCameraIcon = "video_camera.png";
        /// <summary>
        /// Unlike the entries above, this names a .json file, not a picture.
        /// </summary>
        public static string RoundActivityAnimaton = "round_activity.json";

        #endregion

        #region Texts

        /// <summary>
        /// Every text array is read as Text[LangNum], English at 0 and Spanish at 1, so a new text
        /// needs both entries in that order; a one-entry array would throw when LangNum is 1.
        /// readonly fixes only the array reference: an element can still be overwritten, and that
        /// changes the text for every reader.
        /// </summary>
        public static readonly string[] ClinicsAreNotAvailable = { "Clinics are not available.", "Las clínicas no están disponibles." };
        public static readonly string[] InstructionHeader = { "Instructions", "Instrucciones" };
        public static readonly string[] LabelDescription = { "Description", "Descripción" };
        public static readonly string[] LabelDocumentSize = { "Document Size", "Tamaño del documento" };
        public static readonly string[] LableDocumentName = { "Document Name", "Nombre del documento" };
        public static readonly string[] LableDocumentType = { "Document Type", "Tipo de documento" };
        public static readonly string[] PlaceHolderText = { "Enter a description", "Escriba una descripción" };
        public static readonly string[] ReviewFileText = { "Review the selected file before you submit it.", "Revise el archivo seleccionado antes de enviarlo." };
        public static readonly string[] ReviewPictureText = { "Review the picture before you submit it.", "Revise la foto antes de enviarla." };
        public static readonly string[] SelectUploadDocumentOption = { "Select how to add your document", "Seleccione cómo agregar su documento" };
        public static readonly string[] SubmitDoumentPageText = { "Submit your document to your RALRIVEL clinic.", "Envíe su documento a su clínica RALRIVEL." };
        public static readonly string[] SuccessMessageText = { "Your document has been submitted successfully.", "Su documento se ha enviado correctamente." };
        public static readonly string[] TextAccount = { "Account", "Cuenta" };
        public static readonly string[] TextAddCard = { "Add Card", "Agregar tarjeta" };
        public static readonly string[] TextAddedSuccessfully = { "Card added successfully.", "Tarjeta agregada correctamente." };
        public static readonly string[] TextAddScreenshot = { "Add Screenshot", "Agregar captura de pantalla" };
        public static readonly string[] TextAgree = { "I Agree", "Acepto" };
        public static readonly string[] TextAlert = { "Alert", "Alerta" };
        public static readonly string[] TextAlertDocType = { "Please select a document type.", "Por favor, seleccione un tipo de documento." };
        public static readonly string[] TextAlreadyActiveEBT = { "This card is already the active card.", "Esta tarjeta ya es la tarjeta activa." };
        public static readonly string[] TextandNotVerified = { "and Not Verified", "y no verificada" };
        public static readonly string[] TextandVerified = { "and Verified", "y verificada" };
        public static readonly string[] TextApplyFilters = { "Apply Filters", "Aplicar filtros" };
        public static readonly string[] TextAppointmentDate = { "Appointment Date", "Fecha de la cita" };
        public static readonly string[] TextAppointmentDateTime = { "Appointment Date and Time", "Fecha y hora de la cita" };
        public static readonly string[] TextAppointmentRequests = { "Appointment Requests", "Solicitudes de cita" };
        public static readonly string[] TextAppointments = { "Appointments", "Citas" };
        public static readonly string[] TextAppUName = { "User Name", "Nombre de usuario" };
        public static readonly string[] TextAreyouSureMakeActive = { "Are you sure you want to make this card active?", "¿Está seguro de que desea activar esta tarjeta?" };
        public static readonly string[] TextAreyouSureMakeDefault = { "Are you sure you want to make this card the default?", "¿Está seguro de que desea que esta sea la tarjeta predeterminada?" };
        public static readonly string[] TextAreyouSureRemove = { "Are you sure you want to remove this card?", "¿Está seguro de que desea eliminar esta tarjeta?" };
        public static readonly string[] TextAuthenticate = { "Authenticate", "Autenticar" };
        public static readonly string[] TextAuthenticateToAccess = { "Authenticate to access the app", "Autentíquese para acceder a la aplicación" };
        public static readonly string[] TextAuthorizedRepresentative = { "Authorized Representative", "Representante autorizado" };
        public static readonly string[] TextBack = { "Back", "Atrás" };
        public static readonly string[] TextBenefitEndDate = { "Benefit End Date", "Fecha de fin de beneficios" };
        public static readonly string[] TextBenefitImage = { "Benefit image", "Imagen del beneficio" };
        public static readonly string[] TextBenefits = { "Benefits", "Beneficios" };
        public static readonly string[] TextBenefitsAreNotAvailable = { "Benefits are not available.", "Los beneficios no están disponibles." };
        public static readonly string[] TextBenefitStart = { "Benefit Start Date", "Fecha de inicio de beneficios" };
        public static readonly string[] TextBenefitValueLastMonth = { "Benefit Value Last Month", "Valor de beneficios del mes pasado" };
        public static readonly string[] TextBiometric = { "Biometric", "Biométrico" };
        public static readonly string[] TextBirthDate = { "Birth Date", "Fecha de nacimiento" };
        public static readonly string[] TextButton = { "Button", "Botón" };
        public static readonly string[] TextCalendar = { "Calendar", "Calendario" };
        public static readonly string[] TextCalendarAccessPermission = { "The app needs access to your calendar to save appointments.", "La aplicación necesita acceso a su calendario para guardar citas." };
        public static readonly string[] TextCall = { "Call", "Llamar" };
        public static readonly string[] TextCamera = { "Camera", "Cámara" };
        public static readonly string[] TextCameraAccessPermission = { "The app needs access to your camera to scan bar codes and take pictures.", "La aplicación necesita acceso a su cámara para escanear códigos de barras y tomar fotos." };
        public static readonly string[] TextCameraPermission = { "Camera Permission", "Permiso de cámara" };
        public static readonly string[] TextCameraPermissionDenied = { "Camera permission was denied. Please allow camera access in your phone settings.", "Se negó el permiso de cámara. Permita el acceso a la cámara en la configuración de su teléfono." };
        public static readonly string[] TextCancel = { "Cancel", "Cancelar" };
        public static readonly string[] TextCaption = { "Caption", "Leyenda" };
        public static readonly string[] TextCardholderBirthDate = { "Cardholder Birth Date", "Fecha de nacimiento del titular de la tarjeta" };
        public static readonly string[] TextCardNumber = { "Card Number", "Número de tarjeta" };
        public static readonly string[] TextChangePassword = { "Change Password", "Cambiar contraseña" };
        public static readonly string[] TextChangePasswordIsFailed = { "Your password change has failed. Please try again.", "El cambio de contraseña ha fallado. Inténtelo de nuevo." };
        public static readonly string[] TextChangePasswordIsUnsuccessful = { "Password change was unsuccessful.", "El cambio de contraseña no tuvo éxito." };
        /// <summary>
        /// Differs in English from TextFeedbackDescriptionRemainingAllowedText ("characters left"),
        /// but the two share the same Spanish words.
        /// </summary>
        public static readonly string[] TextCharactersRemaining = { "characters remaining", "caracteres restantes" };
        public static readonly string[] TextcheckYourFacebookAccount = { "Please check your Facebook account.", "Por favor, revise su cuenta de Facebook." };
        public static readonly string[] TextcheckYourGoogleAccount = { "Please check your Google account.", "Por favor, revise su cuenta de Google." };
        public static readonly string[] TextcheckYourTwitterAccount = { "Please check your Twitter account.", "Por favor, revise su cuenta de Twitter." };
        public static readonly string[] TextClass = { "Class", "Clase" };
        public static readonly string[] TextClasses = { "Classes", "Clases" };
        public static readonly string[] TextClear = { "Clear", "Borrar" };
        public static readonly string[] TextClearLog = { "Clear Log", "Borrar registro" };
        public static readonly string[] TextClickHereToExpand = { "Click here to expand", "Haga clic aquí para ampliar" };
        public static readonly string[] TextClientName = { "Client Name", "Nombre del cliente" };
        public static readonly string[] TextClinic = { "Clinic", "Clínica" };
        public static readonly string[] TextClinics = { "Clinics", "Clínicas" };
        public static readonly string[] TextClinicWithPhone = { "Clinic with Phone", "Clínica con teléfono" };
        public static readonly string[] TextCodeResent = { "A new confirmation code has been sent to your e-mail.", "Se ha enviado un nuevo código de confirmación a su correo electrónico." };
        public static readonly string[] TextConfirm = { "Confirm", "Confirmar" };
        public static readonly string[] TextConfirmationCode = { "Confirmation Code", "Código de confirmación" };
        public static readonly string[] TextConfirmationCodeRegistrationSuccessful = { "Your e-mail has been verified. Registration is complete.", "Su correo electrónico ha sido verificado. El registro está completo." };
        public static readonly string[] TextConfirmPassword = { "Confirm Password", "Confirmar contraseña" };
        public static readonly string[] TextCongratulations = { "Congratulations!", "¡Felicitaciones!" };
        public static readonly string[] TextContinue = { "Continue", "Continuar" };
        public static readonly string[] TextContinueToConnectToAProvider = { "Continue to connect to a provider", "Continúe para conectarse con un proveedor" };
        public static readonly string[] TextCurrent = { "Current", "Actual" };
        public static readonly string[] TextCurrentActiveAccount = { "Current Active Card", "Tarjeta activa actual" };
        public static readonly string[] TextDebug = { "Debug", "Depuración" };
        public static readonly string[] TextDefaultCard = { "Default", "Predeterminada" };
        public static readonly string[] TextDefaultSuccessful = { "Default card set successfully.", "Tarjeta predeterminada establecida correctamente." };
        public static readonly string[] TextDescription = { "Description", "Descripción" };
        public static readonly string[] TextDetails = { "Details", "Detalles" };
        public static readonly string[] TextDevice = { "Device", "Dispositivo" };
        public static readonly string[] TextDeviceNotSupportedForCamera = { "This device does not support the camera.", "Este dispositivo no admite la cámara." };
        public static readonly string[] TextDirections = { "Directions", "Direcciones" };
        public static readonly string[] TextDocumentformatisnotsupported = { "This document format is not supported.", "Este formato de documento no es compatible." };
        public static readonly string[] TextDocuments = { "Documents", "Documentos" };
        public static readonly string[] TextDocumentType = { "Document Type", "Tipo de documento" };
        /// <summary>
        /// Needs string.Format with one argument, which replaces "{0}". A file name "report.pdf"
        /// gives "report.pdf has been saved to your Downloads folder."; without Format the braces
        /// show as they are.
        /// </summary>
        public static readonly string[] TextDroidReportDownloadedSuccessfully = { "{0} has been saved to your Downloads folder.", "{0} se ha guardado en su carpeta de descargas." };
        public static readonly string[] TextEBTActive = { "Active", "Activa" };
        public static readonly string[] TextEBTNotVerify = { "This card is not verified.", "Esta tarjeta no está verificada." };
        public static readonly string[] TextEditCard = { "Edit Card", "Editar tarjeta" };
        public static readonly string[] TextEducationalMessagesAreNotAvailable = { "Educational messages are not available.", "Los mensajes educativos no están disponibles." };
        public static readonly string[] TextEducationalMessagesView = { "View", "Ver" };
        public static readonly string[] TextEffectiveDateCode = { "Effective Date Code", "Código de fecha efectiva" };
        public static readonly string[] TextEligibleImage = { "Eligible item image", "Imagen de artículo elegible" };
        public static readonly string[] TextEmail = { "E-mail", "Correo electrónico" };
        public static readonly string[] TextEmailAddress = { "E-mail Address", "Dirección de correo electrónico" };
        public static readonly string[] TextEmailAddressIsNotAvailable = { "E-mail address is not available.", "La dirección de correo electrónico no está disponible." };
        public static readonly string[] TextEmailConfirmationCodeVerification = { "E-mail Verification", "Verificación de correo electrónico" };
        public static readonly string[] TextEnable = { "Enable", "Activar" };
        /// <summary>
        /// This text and the title on the next line both take the name of the biometric method as
        /// {0}. With the English of TextFaceID, the title reads "Face ID Not Set Up", and the
        /// Spanish reads "Face ID no configurado".
        /// </summary>
        public static readonly string[] TextEnableBiometricsNotConfiguredMessage = { "{0} is not set up on this device. Please set it up in your phone settings.", "{0} no está configurado en este dispositivo. Configúrelo en los ajustes de su teléfono." };
        public static readonly string[] TextEnableBiometricsNotConfiguredTitle = { "{0} Not Set Up", "{0} no configurado" };
        public static readonly string[] Textenter = { "enter", "ingrese" };
        public static readonly string[] TextEnter = { "Enter", "Ingrese" };
        public static readonly string[] TextEnterConfirmationCode = { "Enter Confirmation Code", "Ingrese el código de confirmación" };
        public static readonly string[] TextEnvironment = { "Environment", "Entorno" };
        public static readonly string[] TexteRALRIVELCardNumber = { "eRALRIVEL Card Number", "Número de tarjeta eRALRIVEL" };
        public static readonly string[] TexteRALRIVELCustomerService = { "eRALRIVEL Customer Service", "Servicio al cliente de eRALRIVEL" };
        public static readonly string[] TextError = { "Error", "Error" };
        public static readonly string[] TextExistingRALRIVELParticipantsRegister = { "Existing RALRIVEL participants, register here", "Participantes actuales de RALRIVEL, regístrense aquí" };
        /// <summary>
        /// The same word sits in both slots, so the language choice does not change it.
        /// </summary>
        public static readonly string[] TextFaceID = { "Face ID", "Face ID" };
        public static readonly string[] TextFailed = { "Failed", "Falló" };
        public static readonly string[] TextFailedFeedbackSubmit = { "Your feedback could not be submitted.", "No se pudo enviar su comentario." };
        public static readonly string[] TextFailure = { "Failure", "Error" };
        /// <summary>
        /// One placeholder, in a different spot per language: English puts {0} first and Spanish
        /// puts it last. The argument is passed once and Format places it either way.
        /// </summary>
        public static readonly string[] TextFailureToSaveDocument = { "{0} could not be saved.", "No se pudo guardar {0}." };
        public static readonly string[] TextFamilyInformationChanged = { "Your family information has changed. Please sign in again.", "La información de su familia ha cambiado. Inicie sesión de nuevo." };
        public static readonly string[] TextFamilyorClientID = { "Family or Client ID", "ID de familia o de cliente" };
        public static readonly string[] TextFeedback = { "Feedback", "Comentarios" };
        public static readonly string[] TextFeedbackDescriptionLabelText = { "Tell us more", "Cuéntenos más" };
        /// <summary>
        /// The figure 500 is wording only; nothing in this class enforces it.
        /// </summary>
        public static readonly string[] TextFeedbackDescriptionMaximumAllowedText = { "Maximum 500 characters", "Máximo 500 caracteres" };
        public static readonly string[] TextFeedbackDescriptionRemainingAllowedText = { "characters left", "caracteres restantes" };
        public static readonly string[] TextFeedbackSelectType = { "Select Feedback Type", "Seleccione el tipo de comentario" };
        public static readonly string[] TextFeedbackSelectTypeLabelText = { "Feedback Type", "Tipo de comentario" };
        public static readonly string[] TextFeedbackSelectTypeValidation = { "Please select a feedback type.", "Por favor, seleccione un tipo de comentario." };
        /// <summary>
        /// TextFingerPrintID and TextFingerprintID differ only in case and hold the same words.
        /// They are two arrays, so a change goes only into the one it is made in.
        /// </summary>
        public static readonly string[] TextFingerPrintID = { "Fingerprint", "Huella digital" };
        public static readonly string[] TextFingerprintID = { "Fingerprint", "Huella digital" };
        public static readonly string[] TextFor = { "For", "Para" };
        public static readonly string[] TextForeRALRIVELTransactionDisputes = { "For eRALRIVEL transaction disputes", "Para disputas de transacciones de eRALRIVEL" };
        public static readonly string[] TextForgotPassword = { "Forgot Password", "Olvidé mi contraseña" };
        public static readonly string[] TextForgotUserID = { "Forgot User ID", "Olvidé mi ID de usuario" };
        public static readonly string[] TextForgotUserIDDisclaimer = { "Enter your card and household details to look up your user ID.", "Ingrese los datos de su tarjeta y hogar para buscar su ID de usuario." };
        public static readonly string[] TextFreshFruitAndVeggieRedeemed = { "Fresh Fruit and Vegetables Redeemed", "Frutas y verduras frescas canjeadas" };
        public static readonly string[] TextFutureAppointments = { "Future Appointments", "Citas futuras" };
        public static readonly string[] TextFutureBenefitMonthsAreNotAvailable = { "Future benefit months are not available.", "Los meses de beneficios futuros no están disponibles." };
        public static readonly string[] TextGetUserID = { "Get User ID", "Obtener ID de usuario" };
        public static readonly string[] TextgoToPhoneSettingsAndEnableLocationPermissionToIdentifyDeviceCurrentLocation = { "Go to your phone settings and allow location access so the app can find your current location.", "Vaya a la configuración de su teléfono y permita el acceso a la ubicación para que la aplicación encuentre su ubicación actual." };
        public static readonly string[] TextHeading = { "Heading", "Encabezado" };
        public static readonly string[] TextHello = { "Hello", "Hola" };
        public static readonly string[] TextHideFilters = { "Hide Filters", "Ocultar filtros" };
        public static readonly string[] TextHome = { "Home", "Inicio" };
        public static readonly string[] TextHospital = { "Hospital", "Hospital" };
        public static readonly string[] TextHospitalWithPhone = { "Hospital with Phone", "Hospital con teléfono" };
        public static readonly string[] TextIBCLC = { "Lactation Consultant (IBCLC)", "Consultora de lactancia (IBCLC)" };
        public static readonly string[] TextIfCapCheckFlagIsY1 = { "This benefit has a dollar limit", "Este beneficio tiene un límite en dólares" };
        public static readonly string[] TextIfCapCheckFlagIsY2 = { "check the remaining dollar amount before you shop", "revise el monto en dólares restante antes de comprar" };
        public static readonly string[] TextImage = { "Image", "Imagen" };
        public static readonly string[] TextInfo = { "Info", "Información" };
        /// <summary>
        /// Same wording as TextinMMDDYYFormat on the next line; they are separate arrays.
        /// </summary>
        public static readonly string[] TextinMMDDYYFLFormat = { "in MM/DD/YYYY format", "en formato MM/DD/AAAA" };
        public static readonly string[] TextinMMDDYYFormat = { "in MM/DD/YYYY format", "en formato MM/DD/AAAA" };
        public static readonly string[] TextInPersonAppointment = { "In-Person Appointment", "Cita en persona" };
        public static readonly string[] TextInvalidRALRIVELAccountInformation = { "Invalid RALRIVEL account information.", "Información de cuenta RALRIVEL no válida." };
        public static readonly string[] TextInvalidUPC = { "Invalid UPC", "UPC no válido" };
        public static readonly string[] TextIs = { "is", "es" };
        public static readonly string[] TextIssuedQuantity = { "Issued Quantity", "Cantidad emitida" };
        public static readonly string[] TextLanguage = { "Language", "Idioma" };
        public static readonly string[] TextLanguageCode = { "Language Code", "Código de idioma" };
        public static readonly string[] TextLoading = { "Loading...", "Cargando..." };
        public static readonly string[] TextLoadMore = { "Load More", "Cargar más" };
        public static readonly string[] TextLocation = { "Location", "Ubicación" };
        public static readonly string[] TextLocationAccess = { "Location", "Ubicación" };
        public static readonly string[] TextLocationAccessPermission = { "The app needs your location to find clinics and stores near you.", "La aplicación necesita su ubicación para encontrar clínicas y tiendas cercanas." };
        public static readonly string[] TextLoggedInWith = { "Logged in with", "Sesión iniciada con" };
        public static readonly string[] TextLogin = { "Login", "Iniciar sesión" };
        public static readonly string[] TextLoginType = { "Login Type", "Tipo de inicio de sesión" };
        public static readonly string[] TextLogout = { "Logout", "Cerrar sesión" };
        public static readonly string[] TextMailingAddressZipCode = { "Mailing Address ZIP Code", "Código postal de la dirección postal" };
        public static readonly string[] TextMakeDefault = { "Make Default", "Hacer predeterminada" };
        public static readonly string[] TextManageEBTAccount = { "Manage EBT Cards", "Administrar tarjetas EBT" };
        public static readonly string[] TextMap = { "Map", "Mapa" };
        /// <summary>
        /// Like the next line, this keeps the 5 MB limit in the wording only.
        /// </summary>
        public static readonly string[] TextMaxAllowed5MB = { "(Max Allowed 5 MB)", "(Máximo permitido 5 MB)" };
        public static readonly string[] TextMaxDocumentFileSize5MB = { "The document must be 5 MB or smaller.", "El documento debe ser de 5 MB o menos." };
        public static readonly string[] TextMaximum = { "Maximum", "Máximo" };
        public static readonly string[] TextMenu = { "Menu", "Menú" };
        public static readonly string[] TextMiles = { "miles", "millas" };
        public static readonly string[] TextMinimum = { "Minimum", "Mínimo" };
        public static readonly string[] TextNameOfTheParticipantTheCallsIsFor = { "Name of the participant the call is for", "Nombre del participante para quien es la llamada" };
        public static readonly string[] TextNewPassword = { "New Password", "Nueva contraseña" };
        public static readonly string[] TextNewVersionAvailable = { "New Version Available", "Nueva versión disponible" };
        public static readonly string[] TextNext = { "Next", "Siguiente" };
        public static readonly string[] TextNextAppointment = { "Next Appointment", "Próxima cita" };
        public static readonly string[] TextNickName = { "Nickname", "Apodo" };
        public static readonly string[] TextNo = { "No", "No" };
        public static readonly string[] TextNoClassesAreAvailable = { "No classes are available.", "No hay clases disponibles." };
        public static readonly string[] TextNoDocumentsAreAvailable = { "No documents are available.", "No hay documentos disponibles." };
        public static readonly string[] TextNoLessonsAreAvailable = { "No lessons are available.", "No hay lecciones disponibles." };
        public static readonly string[] TextNoNotificationsAreAvailable = { "No notifications are available.", "No hay notificaciones disponibles." };
        public static readonly string[] TextNophonenumberavailablefor = { "No phone number available for", "No hay número de teléfono disponible para" };
        public static readonly string[] TextNotAgree = { "I Do Not Agree", "No acepto" };
        public static readonly string[] TextnotAvail = { "not available", "no disponible" };
        public static readonly string[] TextNotEligibleImage = { "Not eligible item image", "Imagen de artículo no elegible" };
        public static readonly string[] TextNotEligibleItem = { "Not Eligible Item", "Artículo no elegible" };
        public static readonly string[] TextNotifications = { "Notifications", "Notificaciones" };
        public static readonly string[] TextNotificationsAccessPermission = { "The app needs permission to send you notifications about benefits and appointments.", "La aplicación necesita permiso para enviarle notificaciones sobre beneficios y citas." };
        public static readonly string[] TextNoTransactionsToDisplay = { "No transactions to display.", "No hay transacciones para mostrar." };
        public static readonly string[] TextNotSupportedAppVersionMessage = { "This version of the app is no longer supported. Please update the app.", "Esta versión de la aplicación ya no es compatible. Actualice la aplicación." };
        public static readonly string[] TextNotSupportedAppVersionTitle = { "Update Required", "Actualización necesaria" };
        public static readonly string[] TextNotVerified = { "Not Verified", "No verificada" };
        public static readonly string[] TextNutritionEducation = { "Nutrition Education", "Educación nutricional" };
        public static readonly string[] TextNutritionEducationAlertMessage = { "You have nutrition education lessons to complete.", "Tiene lecciones de educación nutricional por completar." };
        public static readonly string[] TextNutritionEducationUsingFamilyID = { "Nutrition education uses your Family ID.", "La educación nutricional usa su ID de familia." };
        public static readonly string[] TextOK = { "OK", "Aceptar" };
        public static readonly string[] TextOrSignInWith = { "Or sign in with", "O inicie sesión con" };
        public static readonly string[] TextOther = { "Other", "Otro" };
        public static readonly string[] TextParticipantName = { "Participant Name", "Nombre del participante" };
        public static readonly string[] TextPasscode = { "Passcode", "Código de acceso" };
        public static readonly string[] TextPassword = { "Password", "Contraseña" };
        public static readonly string[] TextPasswordChangedSuccessfully = { "Your password was changed successfully.", "Su contraseña se cambió correctamente." };
        public static readonly string[] TextPasswordHasBeenChangedSuccessfully = { "Your password has been changed successfully.", "Su contraseña ha sido cambiada correctamente." };
        public static readonly string[] TextPastAppointments = { "Past Appointments", "Citas pasadas" };
        public static readonly string[] TextPercentageBenefitRedeemed = { "Percentage of Benefits Redeemed", "Porcentaje de beneficios canjeados" };
        public static readonly string[] TextPhone = { "Phone", "Teléfono" };
        public static readonly string[] TextPhoneAppointment = { "Phone Appointment", "Cita por teléfono" };
        public static readonly string[] TextPhoneNumber = { "Phone Number", "Número de teléfono" };
        public static readonly string[] TextPhotoGalleryAccessPermission = { "The app needs access to your photos to upload documents.", "La aplicación necesita acceso a sus fotos para subir documentos." };
        public static readonly string[] TextPhotoLibrary = { "Photo Library", "Fotos" };
        public static readonly string[] TextPhotosPermission = { "Photos Permission", "Permiso de fotos" };
        public static readonly string[] TextPhotosPermissionDenied = { "Photos permission was denied. Please allow photo access in your phone settings.", "Se negó el permiso de fotos. Permita el acceso a las fotos en la configuración de su teléfono." };
        /// <summary>
        /// The Spanish entry ends with a comma and the English one does not, and any text appended
        /// after it keeps that difference.
        /// </summary>
        public static readonly string[] TextPlease = { "Please", "Por favor," };
        public static readonly string[] TextPleaseopengoogleplaystoreandsearchforgovIN = { "Please open the Google Play Store and search for the app.", "Abra Google Play Store y busque la aplicación." };
        public static readonly string[] TextPrevious = { "Previous", "Anterior" };
        public static readonly string[] TextPrimaryRALRIVELAccountHolderBirthdate = { "Primary RALRIVEL Account Holder Birth Date", "Fecha de nacimiento del titular principal de la cuenta RALRIVEL" };
        /// <summary>
        /// The FL and non-FL mailing ZIP code texts hold the same words in separate arrays.
        /// </summary>
        public static readonly string[] TextPrimaryRALRIVELAccountHolderFLMailingZipCode = { "Primary RALRIVEL Account Holder Mailing ZIP Code", "Código postal del titular principal de la cuenta RALRIVEL" };
        public static readonly string[] TextPrimaryRALRIVELAccountHolderMailingZipCode = { "Primary RALRIVEL Account Holder Mailing ZIP Code", "Código postal del titular principal de la cuenta RALRIVEL" };
        public static readonly string[] TextProceed = { "Proceed", "Continuar" };
        public static readonly string[] TextProcessed = { "Processed", "Procesado" };
        public static readonly string[] TextRadius = { "Radius", "Radio" };
        public static readonly string[] TextRALRIVELClinicsInMyArea = { "RALRIVEL Clinics In My Area", "Clínicas RALRIVEL en mi área" };
        public static readonly string[] TextRALRIVELResourceLinks = { "RALRIVEL Resource Links", "Enlaces de recursos de RALRIVEL" };
        public static readonly string[] TextRatingSubmit = { "Submit Rating", "Enviar calificación" };
        public static readonly string[] TextReasonToConnectWithAnIBCLC = { "Reason to connect with a lactation consultant", "Motivo para comunicarse con una consultora de lactancia" };
        public static readonly string[] TextRedemptionDashboard = { "Redemption Dashboard", "Panel de canjes" };
        public static readonly string[] TextRedemptionDisclaimerToDisplay = { "Redemption data may not include today's purchases.", "Los datos de canje pueden no incluir las compras de hoy." };
        public static readonly string[] TextRegister = { "Register", "Registrarse" };
        public static readonly string[] TextRegistrationSuccessful = { "Registration successful.", "Registro exitoso." };
        public static readonly string[] TextRemainingQuantity = { "Remaining Quantity", "Cantidad restante" };
        public static readonly string[] TextrememberToBring = { "Remember to bring", "Recuerde traer" };
        public static readonly string[] TextRemindMeLater = { "Remind Me Later", "Recordármelo más tarde" };
        public static readonly string[] TextRemove = { "Remove", "Eliminar" };
        public static readonly string[] TextRemoveSuccessful = { "Card removed successfully.", "Tarjeta eliminada correctamente." };
        /// <summary>
        /// Shorter sibling of TextDroidReportDownloadedSuccessfully, with the same single {0}
        /// placeholder.
        /// </summary>
        public static readonly string[] TextReportDownloadedSuccessfully = { "{0} has been saved.", "{0} se ha guardado." };
        public static readonly string[] TextReportIssue = { "Report an Issue", "Reportar un problema" };
        public static readonly string[] TextReselect = { "Reselect", "Volver a seleccionar" };
        public static readonly string[] TextResend = { "Resend", "Reenviar" };
        public static readonly string[] TextResetPassword = { "Reset Password", "Restablecer contraseña" };
        public static readonly string[] TextResourceLinks = { "Resource Links", "Enlaces de recursos" };
        public static readonly string[] TextResume = { "Resume", "Reanudar" };
        public static readonly string[] TextRetake = { "Retake", "Volver a tomar" };
        public static readonly string[] TextReUpload = { "Upload Again", "Volver a subir" };
        public static readonly string[] TextSave = { "Save", "Guardar" };
        public static readonly string[] TextSavedFeedbackSuccessfully = { "Your feedback was submitted successfully.", "Su comentario se envió correctamente." };
        public static readonly string[] TextSavedSuccessfully = { "Saved successfully.", "Guardado correctamente." };
        public static readonly string[] TextScannerBottom = { "Hold the bar code inside the frame", "Mantenga el código de barras dentro del marco" };
        public static readonly string[] TextScannerTop = { "Scan the product bar code", "Escanee el código de barras del producto" };
        public static readonly string[] TextSearch = { "Search", "Buscar" };
        public static readonly string[] TextSelect = { "Select", "Seleccionar" };
        public static readonly string[] TextSelectDefaultCard = { "Select Default Card", "Seleccionar tarjeta predeterminada" };
        public static readonly string[] TextSelectEBTCard = { "Select EBT Card", "Seleccionar tarjeta EBT" };
        public static readonly string[] TextSelected = { "Selected", "Seleccionado" };
        public static readonly string[] TextSelectedCardNotVerified = { "The selected card is not verified.", "La tarjeta seleccionada no está verificada." };
        public static readonly string[] TextSelectIssueType = { "Select Issue Type", "Seleccione el tipo de problema" };
        public static readonly string[] TextSelectLanguage = { "Select Language", "Seleccionar idioma" };
        public static readonly string[] TextSettings = { "Settings", "Configuración" };
        public static readonly string[] TextShoppingHistoryTitle = { "Shopping History", "Historial de compras" };
        public static readonly string[] TextShowFilters = { "Show Filters", "Mostrar filtros" };
        public static readonly string[] TextSignatureAgrement = { "By signing, I agree to the terms of this document.", "Al firmar, acepto los términos de este documento." };
        public static readonly string[] TextSignatureFor = { "Signature for", "Firma para" };
        public static readonly string[] TextSignatureIsNotCompleted = { "Signature is not completed.", "La firma no está completa." };
        public static readonly string[] TextSignInWithFacebook = { "Sign in with Facebook", "Iniciar sesión con Facebook" };
        public static readonly string[] TextSignInWithGoogle = { "Sign in with Google", "Iniciar sesión con Google" };
        public static readonly string[] TextSkip = { "Skip", "Omitir" };
        public static readonly string[] TextSlideToZoomInOut = { "Slide to zoom in or out", "Deslice para acercar o alejar" };
        public static readonly string[] TextSocialLoginMaintanance = { "Social sign-in is under maintenance. Please try again later.", "El inicio de sesión social está en mantenimiento. Inténtelo más tarde." };
        public static readonly string[] TextStart = { "Start", "Comenzar" };
        public static readonly string[] TextStartOver = { "Start Over", "Empezar de nuevo" };
        public static readonly string[] TextStores = { "Stores", "Tiendas" };
        public static readonly string[] TextSubmit = { "Submit", "Enviar" };
        public static readonly string[] TextSubmitDoument = { "Submit Document", "Enviar documento" };
        public static readonly string[] TextSubmitFoodItem = { "Submit Food Item", "Enviar artículo de comida" };
        public static readonly string[] TextSubmitInstruction1 = { "Take a picture of the front of the product.", "Tome una foto del frente del producto." };
        public static readonly string[] TextSubmitInstruction22 = { "Take a picture of the nutrition facts and package size.", "Tome una foto de la información nutricional y el tamaño del paquete." };
        public static readonly string[] TextSubmitInstruction3 = { "Take a picture of the ingredients.", "Tome una foto de los ingredientes." };
        public static readonly string[] TextSubmitUPC = { "Submit UPC", "Enviar UPC" };
        public static readonly string[] TextSuccess = { "Success", "Éxito" };
        public static readonly string[] TextSuccessfullyCompletedClass = { "You have successfully completed the class.", "Ha completado la clase con éxito." };
        public static readonly string[] TextTermsAndConditions = { "Terms and Conditions", "Términos y condiciones" };
        public static readonly string[] TextThereIsNewVersionAvailable = { "There is a new version of the app available.", "Hay una nueva versión de la aplicación disponible." };
        public static readonly string[] TextTitleToAccess = { "Sign in to RALRIVEL", "Iniciar sesión en RALRIVEL" };
        public static readonly string[] TextTouchID = { "Touch ID", "Touch ID" };
        public static readonly string[] TextTroubleLogin = { "Trouble logging in?", "¿Problemas para iniciar sesión?" };
        /// <summary>
        /// The lower-case Texttryagain and the title-case TextTryAgain on the next line are two
        /// arrays with their own wording.
        /// </summary>
        public static readonly string[] Texttryagain = { "try again", "inténtelo de nuevo" };
        public static readonly string[] TextTryAgain = { "Try Again", "Intentar de nuevo" };
        public static readonly string[] TextUnableSaveDetails = { "Unable to save the details.", "No se pueden guardar los datos." };
        public static readonly string[] TextUnableToCompleteRequest = { "Unable to complete the request.", "No se puede completar la solicitud." };
        public static readonly string[] TextUnabletoopen = { "Unable to open", "No se puede abrir" };
        public static readonly string[] TextUnableToSelectDefault = { "Unable to set the default card.", "No se puede establecer la tarjeta predeterminada." };
        public static readonly string[] TextUnableVerifyAccount = { "Unable to verify the card.", "No se puede verificar la tarjeta." };
        public static readonly string[] TextUPCApprovedButNoBenefits = { "Approved, but you have no benefits left for this product.", "Aprobado, pero no le quedan beneficios para este producto." };
        public static readonly string[] TextUPCCode = { "UPC Code", "Código UPC" };
        public static readonly string[] TextUPCNotRALRIVELApproved3 = { "This product is not RALRIVEL approved.", "Este producto no está aprobado por RALRIVEL." };
        public static readonly string[] TextUPCScan = { "UPC Scan", "Escanear UPC" };
        public static readonly string[] TextUPCSubmitRejected = { "This UPC was reviewed and not approved.", "Este UPC fue revisado y no fue aprobado." };
        public static readonly string[] TextUpdate = { "Update", "Actualizar" };
        public static readonly string[] TextUploadDocTypeTitle = { "Document Type", "Tipo de documento" };
        public static readonly string[] TextUploadDocument = { "Upload Documents", "Subir documentos" };
        public static readonly string[] TextUploadDocumentCheck = { "Make sure the document is clear and readable.", "Asegúrese de que el documento sea claro y legible." };
        /// <summary>
        /// These FL step texts repeat TextUploadDocumentStep1 to 3 word for word, so an edit made
        /// to one set must also be made to the other to keep them alike.
        /// </summary>
        public static readonly string[] TextUploadDocumentFLStep1 = { "Step 1: Select the document type.", "Paso 1: Seleccione el tipo de documento." };
        public static readonly string[] TextUploadDocumentFLStep2 = { "Step 2: Take a picture or choose a file.", "Paso 2: Tome una foto o elija un archivo." };
        public static readonly string[] TextUploadDocumentFLStep3 = { "Step 3: Review and submit.", "Paso 3: Revise y envíe." };
        public static readonly string[] TextUploadDocumentInstr = { "Upload documents for your RALRIVEL clinic.", "Suba documentos para su clínica RALRIVEL." };
        public static readonly string[] TextUploadDocumentStep1 = { "Step 1: Select the document type.", "Paso 1: Seleccione el tipo de documento." };
        public static readonly string[] TextUploadDocumentStep2 = { "Step 2: Take a picture or choose a file.", "Paso 2: Tome una foto o elija un archivo." };
        public static readonly string[] TextUploadDocumentStep3 = { "Step 3: Review and submit.", "Paso 3: Revise y envíe." };
        public static readonly string[] TextUploadGalleryPicture = { "Choose a Photo", "Elegir una foto" };
        public static readonly string[] TextUploadMyDevice = { "Choose a File", "Elegir un archivo" };
        public static readonly string[] TextUploadNextDocument = { "Upload Next Document", "Subir el siguiente documento" };
        public static readonly string[] TextUploadTakeApicture = { "Take a Picture", "Tomar una foto" };
        public static readonly string[] TextURL = { "URL", "URL" };
        public static readonly string[] TextUsed = { "Used", "Usado" };
        public static readonly string[] TextUser = { "User", "Usuario" };
        public static readonly string[] TextValidAddress = { "a valid address", "una dirección válida" };
        public static readonly string[] TextValidConfirmationCode = { "a valid confirmation code", "un código de confirmación válido" };
        public static readonly string[] TextValidConfirmPassword = { "a matching confirm password", "una confirmación de contraseña que coincida" };
        public static readonly string[] TextValidEmailAddress = { "a valid e-mail address", "una dirección de correo electrónico válida" };
        public static readonly string[] TextValidUserDetails = { "valid user details", "datos de usuario válidos" };
        public static readonly string[] TextVerified = { "Verified", "Verificada" };
        public static readonly string[] TextVerifiedSuccessfully = { "Verified successfully.", "Verificado correctamente." };
        public static readonly string[] TextVerify = { "Verify", "Verificar" };
        public static readonly string[] TextVerifyConfirmationCode = { "Verify Confirmation Code", "Verificar código de confirmación" };
        public static readonly string[] TextVersion = { "Version", "Versión" };
        public static readonly string[] TextVideoAppointment = { "Video Appointment", "Cita por video" };
        public static readonly string[] TextView = { "View", "Ver" };
        public static readonly string[] TextViewTutorial = { "View Tutorial", "Ver tutorial" };
        public static readonly string[] TextWelcome = { "Welcome", "Bienvenido" };
        public static readonly string[] TextWillow = { "Willow", "Willow" };
        public static readonly string[] TextWillowChat = { "Willow Chat", "Chat de Willow" };
        public static readonly string[] TextWouldYouLikeToLogout = { "Would you like to log out?", "¿Desea cerrar sesión?" };
        public static readonly string[] TextYes = { "Yes", "Sí" };
        public static readonly string[] TextYouDontHaveAnyAppointmentsAvailable = { "You don't have any appointments.", "No tiene citas." };
        public static readonly string[] TextYouDontHaveAnyRedemptionDataToDisplay = { "You don't have any redemption data to display.", "No tiene datos de canje para mostrar." };
        public static readonly string[] TextYourNextAppointmentIsNotAvailable = { "Your next appointment is not available.", "Su próxima cita no está disponible." };
        /// <summary>
        /// Holds \n line breaks, so it lays out as four lines in plain text. In an HTML view those
        /// breaks collapse into spaces unless they are turned into the "&lt;br/&gt;" that TextNL
        /// gives for TextType.Html. The rules are only stated here; nothing in this class checks a
        /// password against them.
        /// </summary>
        public static readonly string[] TextYourPasswordMustHave = { "Your password must:\n- Be between 8 to 20 characters\n- Contain at least 1 lowercase letter and 1 uppercase letter\n- Contain at least one number (0-9)", "Su contraseña debe:\n- Tener entre 8 y 20 caracteres\n- Contener al menos 1 letra minúscula y 1 letra mayúscula\n- Contener al menos un número (0-9)" };
        /// <summary>
        /// The screen numbers run 1, 22, 3, 4, as written: UPCScreen22Title has the same subject as
        /// TextSubmitInstruction22.
        /// </summary>
        public static readonly string[] UPCScreen1Title = { "Front of Product", "Frente del producto" };
        public static readonly string[] UPCScreen22Title = { "Nutrition Facts and Package Size", "Información nutricional y tamaño del paquete" };
        public static readonly string[] UPCScreen3Title = { "Ingredients", "Ingredientes" };
        public static readonly string[] UPCScreen4Title = { "Review and Submit", "Revisar y enviar" };
        public static readonly string[] YouAreDoneText = { "You are done!", "¡Ha terminado!" };

        /// <summary>
        /// Every text from here to the end of the region has a virtual Get method further down, so
        /// a derived Configuration can swap it by overriding that getter.
        /// </summary>
        public static readonly string[] TextRedeemBy = { "Redeem by", "Canjear antes de" };
        public static readonly string[] TextEnter1 = { "Enter", "Ingrese" };
        public static readonly string[] TextEnterRALRIVEL = { "Enter your RALRIVEL", "Ingrese su RALRIVEL" };
        public static readonly string[] TextEnterDOB = { "Enter date of birth", "Ingrese la fecha de nacimiento" };
        public static readonly string[] TextEnterCPass = { "Enter confirm password", "Ingrese la confirmación de contraseña" };
        public static readonly string[] TextValidNewPassword = { "a valid new password", "una nueva contraseña válida" };
        public static readonly string[] TextPleasewaitwhilewecheckthatproductcode = { "Please wait while we check that product code.", "Espere mientras verificamos ese código de producto." };
        public static readonly string[] TextUPCNotRALRIVELApproved4 = { "", "" };
        public static readonly string[] TextAddressZip = { "Address or ZIP code", "Dirección o código postal" };
        public static readonly string[] TextRALRIVELStoresinmyarea = { "RALRIVEL Stores In My Area", "Tiendas RALRIVEL en mi área" };
        public static readonly string[] TextFamilyID = { "Family ID", "ID de familia" };
        public static readonly string[] TextUserID = { "User ID", "ID de usuario" };
        /// <summary>
        /// Texts about e-mail format checks. The ones with {0} or {1} need string.Format with that
        /// many arguments.
        /// </summary>
        public static readonly string[] TextEntryisNULL = { "Entry is empty", "La entrada está vacía" };
        public static readonly string[] TextEmail_IsMatchvalue_ToLowerTest = { "E-mail does not match the expected format", "El correo electrónico no tiene el formato esperado" };
        public static readonly string[] TextCannothavespaces = { "Cannot have spaces", "No puede tener espacios" };
        public static readonly string[] TextSpliton_AT = { "Split on @", "Dividir en @" };
        public static readonly string[] TextNo_AT_found = { "No @ found", "No se encontró @" };
        public static readonly string[] TextMultiple_AT_s = { "Multiple @s", "Varias @" };
        public static readonly string[] TextSpliton_P = { "Split on .", "Dividir en ." };
        public static readonly string[] TextNo_P_foundintextafterthe_AT = { "No . found in text after the @", "No se encontró . en el texto después de la @" };
        public static readonly string[] Text_P_P_found = { ".. found", "Se encontró .." };
        public static readonly string[] Text_U_U_found = { "__ found", "Se encontró __" };
        public static readonly string[] Text_D_D_found = { "-- found", "Se encontró --" };
        public static readonly string[] TextCannotstartwitha_P = { "Cannot start with a .", "No puede empezar con ." };
        public static readonly string[] Text_P_notvalidrightbeforethe_AT = { ". not valid right before the @", ". no es válido justo antes de la @" };
        /// <summary>
        /// Two placeholders: with "#" and 3 it reads "# at position 3 not valid", and in Spanish "#
        /// en la posición 3 no es válido".
        /// </summary>
        public static readonly string[] Text_0_atposition_1_notvalid = { "{0} at position {1} not valid", "{0} en la posición {1} no es válido" };
        /// <summary>
        /// The position goes in {0} and the second value in {1}. The loop number is fixed in the
        /// wording, and it is the only thing that tells this text from the one for loop 2.
        /// </summary>
        public static readonly string[] TextErrorduringcharactervalidateloop1_C_pos_0_C_1 = { "Error during character check 1: position {0}: {1}", "Error al verificar caracteres 1: posición {0}: {1}" };
        public static readonly string[] TextNocharactersbetween_AT_and_P = { "No characters between @ and .", "No hay caracteres entre @ y ." };
        public static readonly string[] TextCannotendwitha_P = { "Cannot end with a .", "No puede terminar con ." };
        public static readonly string[] Text_D_Cannotberightafterthe_AT = { "- cannot be right after the @", "- no puede ir justo después de la @" };
        public static readonly string[] TextCannotendwitha_D = { "Cannot end with a -", "No puede terminar con -" };
        public static readonly string[] Text_P_D_isnotvalidafterthe_AT = { ".- is not valid after the @", ".- no es válido después de la @" };
        public static readonly string[] Text_D_P_isnotvalidafterthe_AT = { "-. is not valid after the @", "-. no es válido después de la @" };
        public static readonly string[] TextErrorduringcharactervalidateloop2_C_pos_0_C_1 = { "Error during character check 2: position {0}: {1}", "Error al verificar caracteres 2: posición {0}: {1}" };
        public static readonly string[] TextErrorduringtestfor_0_C_1 = { "Error during test for {0}: {1}", "Error al probar {0}: {1}" };
        /// <summary>
        /// {0} takes the reason text, so a message can be built from TextNo_AT_found: "Invalid
        /// e-mail: No @ found".
        /// </summary>
        public static readonly string[] TextErrorinEmailInvalidReasons_C_0 = { "Invalid e-mail: {0}", "Correo electrónico no válido: {0}" };
        /// <summary>
        /// TextPhoneMethod holds the same words as TextPhone but is its own array.
        /// </summary>
        public static readonly string[] TextPerson = { "In person", "En persona" };
        public static readonly string[] TextPhoneMethod = { "Phone", "Teléfono" };
        public static readonly string[] TextOnline = { "Online", "En línea" };
        public static readonly string[] TextVideo = { "Video", "Video" };
        /// <summary>
        /// File names, not wording, and the same name sits in both slots, so the icon is the same
        /// whatever LangNum is.
        /// </summary>
        public static readonly string[] TextShowIcon = { "show_password.png", "show_password.png" };
        public static readonly string[] TextHideIcon = { "hide_password.png", "hide_password.png" };
        /// <summary>
        /// The leading "* " is part of the text in both languages.
        /// </summary>
        public static readonly string[] TextRemenbertoBring = { "* Please have each person's listed items ready for RALRIVEL staff.", "* Por favor, tenga listos los artículos de cada persona para el personal de RALRIVEL." };
        public static readonly string[] TextVendorHotLine = { "", "" };
        public static readonly string[] TextRALRIVELApproved = { "RALRIVEL Approved", "Aprobado por RALRIVEL" };
        public static readonly string[] TextNotRALRIVELApproved = { "Not RALRIVEL Approved", "No aprobado por RALRIVEL" };
        public static readonly string[] TextSubmitInfoTitle1 = { "", "" };
        public static readonly string[] TextSubmitInfoTitle2 = { "", "" };
        public static readonly string[] TextSubmitInfoTitle3 = { "", "" };
        public static readonly string[] TextStateVendorMail = { "", "" };

        #endregion

        #region Logging

        /// <summary>
        /// Writes one line to the app log for an action on a screen; isError marks failures.
        /// </summary>
        public static void LogAppicationAction(IService webservice, string screen, string action, string details, bool isError)
        {
            // Builds "<time> <level> [<session>] <screen>: <action> <details>" and writes it with
            // Console.WriteLine. The time uses the sortable "s" pattern with the invariant
            // culture, so its form is the same in any device language. For example, screen
            // "Login", action "Submit", details "ok" and isError false give "<time> INFO
            // [<AppSessionID>] Login: Submit ok", and isError true swaps INFO for ERROR. A null
            // details value prints as nothing, since string.Format writes null as empty.
            Console.WriteLine(string.Format("{0} {1} [{2}] {3}: {4} {5}", DateTime.Now.ToString("s", CultureInfo.InvariantCulture), isError ? "ERROR" : "INFO", AppSessionID, screen, action, details));
        }

        #endregion

        #region Stored settings

        /// <summary>
        /// Values kept in the app's secure storage, so they last across runs; empty reads as null.
        /// </summary>
        public static string GetStoredValue(string key)
        {
            // DependencyService is asked on every call, so storage registered later is still
            // found. When none is registered, the ?. turns the read into null.
            ISecureStorage storage = DependencyService.Get<ISecureStorage>();
            string value = storage?.GetValue(key);
            // Null and "" both come back as null, and that is what lets the ?? fallbacks in the
            // properties below apply. For example, ApplicationLoginCount reads "0" both when it
            // was never written and when it was written as "".
            return string.IsNullOrEmpty(value) ? null : value;
        }

        public static void SetStoredValue(string key, string value)
        {
            // With no storage registered, the write is skipped without an error.
            DependencyService.Get<ISecureStorage>()?.SetValue(key, value);
        }

        #endregion

        #region Fields set by the Configuration constructors

        /// <summary>
        /// Nothing in this class sets these fields, so strings start null, bools false and ints 0
        /// until a derived constructor fills them. A property over a field that was never set
        /// returns that default.
        /// </summary>
        protected string _applicationName;
        protected string _ebtDigits17;
        protected string _analyticsiOSAPIKey;
        protected string _analyticsAndroidAPIKey;
        protected string _facebookClientID;
        protected string _facebookAccessTokenURL;
        protected string _googleiOSClientID;
        protected string _googleAndroidClientID;
        protected string _googleAndroidRedirectUri;
        protected string _googleDiscoveryEndPoint;
        protected string _twitterConsumerKey;
        protected string _twitterConsumerSecret;
        protected string _twitterCallBackURL;
        protected string _appleCallBackURLScheme;
        /// <summary>
        /// Position is a struct, so when unset it is latitude 0, longitude 0 rather than null.
        /// DefaultMapLocation has no setter, so only a derived class can change it, through this
        /// field.
        /// </summary>
        protected Position _defaultMapLocation;
        protected int _numberOfMinutesBetweenVersionCheck;
        protected string _iTunesAppStoreURL;
        protected string _googlePlayStoreURL;
        protected string _iTunesRALRIVELSmartAppStoreURL;
        protected string _googleRALRIVELSmartPlayStoreURL;
        /// <summary>
        /// Feature switches: every one is off until a derived constructor turns it on, and each has
        /// a matching Enable or Disable property below that reads and writes it.
        /// </summary>
        protected bool _enableUPCSubmit;
        protected bool _enableUPCSubmit4Q;
        protected bool _enableAppVersionUpdate;
        protected bool _enablePushNotification;
        protected bool _enableCountForStoreTypes;
        protected bool _enableNutritionEducation;
        protected bool _enableHelpForStoreTypes;
        protected bool _enableAppReview;
        protected bool _enableIBCLC;
        protected bool _disableAppointmentsWhatToBringInfo;
        protected bool _enableCircleImage;
        protected bool _enableAppointmentmethod;
        protected bool _enableUploadDocumentSubmit;
        protected bool _enableGroupResources;
        protected bool _enableSocialLogins;
        protected bool _enableLoginUPCScan;
        protected bool _enableZeroRemainingBenefitBalence;

        #endregion

        #region Settings

        /// <summary>
        /// Field-backed settings: the getter returns what the derived constructor stored, and the
        /// setter overwrites it for this instance only. Both are virtual, so a derived class can
        /// also replace the property outright and leave the field unused.
        /// </summary>
        public virtual string ApplicationName { get { return _applicationName; } set { _applicationName = value; } }
        public virtual string EBTDigits17 { get { return _ebtDigits17; } set { _ebtDigits17 = value; } }
        public virtual string AnalyticsiOSAPIKey { get { return _analyticsiOSAPIKey; } set { _analyticsiOSAPIKey = value; } }
        public virtual string AnalyticsAndroidAPIKey { get { return _analyticsAndroidAPIKey; } set { _analyticsAndroidAPIKey = value; } }
        public virtual string FacebookClientID { get { return _facebookClientID; } set { _facebookClientID = value; } }
        /// <summary>
        /// Profile address the Facebook access token is appended to, kept in secure storage; the
        /// built-in address until it is set.
        /// </summary>
        public virtual string FacebookAccessTokenURL { get { return GetStoredValue("FacebookAccessTokenURL") ?? _facebookAccessTokenURL; } set { SetStoredValue("FacebookAccessTokenURL", value); } }
        public virtual string GoogleiOSClientID { get { return _googleiOSClientID; } set { _googleiOSClientID = value; } }
        public virtual string GoogleAndroidClientID { get { return _googleAndroidClientID; } set { _googleAndroidClientID = value; } }
        public virtual string GoogleAndroidRedirectUri { get { return _googleAndroidRedirectUri; } set { _googleAndroidRedirectUri = value; } }
        public virtual string GoogleDiscoveryEndPoint { get { return _googleDiscoveryEndPoint; } set { _googleDiscoveryEndPoint = value; } }
        public virtual string TwitterConsumerKey { get { return _twitterConsumerKey; } set { _twitterConsumerKey = value; } }
        public virtual string TwitterConsumerSecret { get { return _twitterConsumerSecret; } set { _twitterConsumerSecret = value; } }
        public virtual string TwitterCallBackURL { get { return _twitterCallBackURL; } set { _twitterCallBackURL = value; } }
        public virtual string AppleCallBackURLScheme { get { return _appleCallBackURLScheme; } set { _appleCallBackURLScheme = value; } }
        /// <summary>
        /// Unlike its neighbours, this property has no setter.
        /// </summary>
        public virtual Position DefaultMapLocation { get { return _defaultMapLocation; } }
        public virtual int NumberOfMinutesBetweenVersionCheck { get { return _numberOfMinutesBetweenVersionCheck; } set { _numberOfMinutesBetweenVersionCheck = value; } }
        public virtual string iTunesAppStoreURL { get { return _iTunesAppStoreURL; } set { _iTunesAppStoreURL = value; } }
        public virtual string GooglePlayStoreURL { get { return _googlePlayStoreURL; } set { _googlePlayStoreURL = value; } }

        /// <summary>
        /// Key for the web service, computed by the platform at start.
        /// </summary>
        public virtual string WebServiceAPIKey { get; set; }
        /// <summary>
        /// The server's public key and the (ciphered) address it came from, kept in secure storage
        /// so the key is fetched again only when the address changes; PublicKeyURL is "" until set.
        /// </summary>
        public virtual string PublicKey { get { return GetStoredValue("PublicKey"); } set { SetStoredValue("PublicKey", value); } }
        /// <summary>
        /// Each read goes to secure storage again; there is no cached copy. PublicKey on the line
        /// above returns null when unset, while this one returns "", so the two need different
        /// empty tests.
        /// </summary>
        public virtual string PublicKeyURL { get { return GetStoredValue("PublicKeyURL") ?? ""; } set { SetStoredValue("PublicKeyURL", value); } }
        /// <summary>
        /// Plain auto properties, unlike the two above. They are not stored, so each new
        /// Configuration instance starts with both false.
        /// </summary>
        public virtual bool PublicKeyAuthenticationIsRequired { get; set; }
        public virtual bool PublicKeyAuthenticationInProgress { get; set; }
        public virtual string AzureRegConnectionString { get { return ""; } }

        /// <summary>
        /// Address of the Willow chat page, kept in secure storage; empty until it is set.
        /// </summary>
        public virtual string WillowURL { get { return GetStoredValue("WillowURL"); } set { SetStoredValue("WillowURL", value); } }

        /// <summary>
        /// Base address of the wichealth.org service, kept in secure storage; empty until it is
        /// set.
        /// </summary>
        public virtual string RALRIVELHealthOrgURL { get { return GetStoredValue("RALRIVELHealthOrgURL"); } set { SetStoredValue("RALRIVELHealthOrgURL", value); } }

        /// <summary>
        /// The push token lives in the application properties under "user.PushToken", where the app
        /// writes it when the platform hands it over.
        /// </summary>
        public virtual string PushToken
        {
            // Looks the token up on each read. A stored value that is not a string reads as null
            // because of the as cast, and when there is no Application.Current the result is null
            // too.
            get
            {
                if (Application.Current != null && Application.Current.Properties.TryGetValue("user.PushToken", out object token))
                {
                    return token as string;
                }
                return null;
            }
            // Without Application.Current the value is dropped with no error, so a token set
            // before the application object exists is lost.
            set
            {
                if (Application.Current != null)
                {
                    Application.Current.Properties["user.PushToken"] = value;
                }
            }
        }

        /// <summary>
        /// The token last sent to the server, so the server can replace it with the new one.
        /// </summary>
        public virtual string OldPushToken { get { return GetStoredValue("OldPushToken"); } set { SetStoredValue("OldPushToken", value); } }

        /// <summary>
        /// Version and build of the app as last started; kept in secure storage so a new install
        /// can be told apart.
        /// </summary>
        public virtual string CurrentAppVersion { get { return GetStoredValue("CurrentAppVersion"); } set { SetStoredValue("CurrentAppVersion", value); } }
        /// <summary>
        /// Each read and write goes to secure storage, so the version pair lasts across restarts.
        /// The Previous pair below is kept the same way, under its own keys.
        /// </summary>
        public virtual string CurrentAppBuildNumber { get { return GetStoredValue("CurrentAppBuildNumber"); } set { SetStoredValue("CurrentAppBuildNumber", value); } }
        /// <summary>
        /// Unlike the stored versions, AppVersion lives only in this instance and is "1.0" until
        /// set.
        /// </summary>
        public virtual string AppVersion { get; set; } = "1.0";
        public virtual string PreviousAppVersion { get { return GetStoredValue("PreviousAppVersion"); } set { SetStoredValue("PreviousAppVersion", value); } }
        public virtual string PreviousAppBuildNumber { get { return GetStoredValue("PreviousAppBuildNumber"); } set { SetStoredValue("PreviousAppBuildNumber", value); } }
        /// <summary>
        /// None of these three is stored: MinRelease starts null, and the two WebService version
        /// strings start as "".
        /// </summary>
        public virtual string MinRelease { get; set; }
        public virtual string WebServiceMinimumSupportedAppVersion { get; set; } = "";
        public virtual string WebServiceLatestSupportedAppVersion { get; set; } = "";
        /// <summary>
        /// Starts at DateTime.MinValue, earlier than any real check time. It is not stored, so each
        /// new instance starts there again.
        /// </summary>
        public virtual DateTime LastCheckedApplicationVersionDate { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Kept as text, so counting needs parsing: "3" is read, parsed to 3, one is added, and "4"
        /// is written back. When unset or "" it reads "0".
        /// </summary>
        public virtual string ApplicationLoginCount { get { return GetStoredValue("ApplicationLoginCount") ?? "0"; } set { SetStoredValue("ApplicationLoginCount", value); } }
        /// <summary>
        /// Set to the moment the instance is created and not stored, so each run it takes that
        /// run's start time unless something assigns it.
        /// </summary>
        public virtual DateTime AppReviewStartDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Stored as text, like ApplicationLoginCount, and reads "0" until written.
        /// </summary>
        public virtual string AppReviewDialogueCount { get { return GetStoredValue("AppReviewDialogueCount") ?? "0"; } set { SetStoredValue("AppReviewDialogueCount", value); } }

        /// <summary>
        /// Image bytes for the four parts of a product submission. Each is null until assigned and
        /// is held in memory only.
        /// </summary>
        public virtual byte[] UPCProductImageByteArray { get; set; }
        public virtual byte[] UPCNutrionInfoImageByteArray { get; set; }
        public virtual byte[] UPCPackageSizeImageByteArray { get; set; }
        public virtual byte[] UPCIngredientsImageByteArray { get; set; }

        public virtual bool DisableSSLVerify { get; set; }
        public virtual bool EnableAppVersionUpdate { get { return _enableAppVersionUpdate; } set { _enableAppVersionUpdate = value; } }
        public virtual bool EnableAppReview { get { return _enableAppReview; } set { _enableAppReview = value; } }
        /// <summary>
        /// An auto property, not field-backed, and the only flag in this group that starts true.
        /// </summary>
        public virtual bool EnableLanguageToggle { get; set; } = true;
        public virtual bool EnableUPCSubmit { get { return _enableUPCSubmit; } set { _enableUPCSubmit = value; } }
        public virtual bool EnableUPCSubmit4Q { get { return _enableUPCSubmit4Q; } set { _enableUPCSubmit4Q = value; } }
        public virtual bool EnableUploadDocumentSubmit { get { return _enableUploadDocumentSubmit; } set { _enableUploadDocumentSubmit = value; } }
        /// <summary>
        /// An auto property: unlike EnableUploadDocumentSubmit above, no constructor field backs
        /// it, so it starts false and only a setter or an override changes it.
        /// </summary>
        public virtual bool EnableUploadSignDocumentSubmit { get; set; }
        public virtual bool EnableAppointmentMethod { get { return _enableAppointmentmethod; } set { _enableAppointmentmethod = value; } }
        public virtual bool EnableCircleImage { get { return _enableCircleImage; } set { _enableCircleImage = value; } }
        public virtual bool EnableNutritionEducation { get { return _enableNutritionEducation; } set { _enableNutritionEducation = value; } }
        public virtual bool EnableIBCLC { get { return _enableIBCLC; } set { _enableIBCLC = value; } }
        public virtual bool EnablePushNotification { get { return _enablePushNotification; } set { _enablePushNotification = value; } }
        public virtual PushNotificationType PushNotification { get; set; } = PushNotificationType.FIREBASE;
        public virtual bool RegisteredPushNotification { get; set; }
        public virtual bool EnableCountForStoreTypes { get { return _enableCountForStoreTypes; } set { _enableCountForStoreTypes = value; } }
        public virtual bool EnableHelpForStoreTypes { get { return _enableHelpForStoreTypes; } set { _enableHelpForStoreTypes = value; } }
        public virtual bool EnableSocialLogins { get { return _enableSocialLogins; } set { _enableSocialLogins = value; } }
        public virtual bool EnableLoginUPCScan { get { return _enableLoginUPCScan; } set { _enableLoginUPCScan = value; } }
        public virtual bool DisableAppointmentsWhatToBringInfo { get { return _disableAppointmentsWhatToBringInfo; } set { _disableAppointmentsWhatToBringInfo = value; } }
        public virtual bool DisableUPCScanAnimation { get; set; }
        public virtual bool EnableZeroRemainingBenefitBalence { get { return _enableZeroRemainingBenefitBalence; } set { _enableZeroRemainingBenefitBalence = value; } }
        /// <summary>
        /// From here to EnableOnBoardingReleaseNote the settings are auto properties with no
        /// constructor field: the flags start false and ParticipantTribePrefix starts as "". A
        /// derived class changes them by overriding them or by setting them on the instance.
        /// </summary>
        public virtual bool EnableSortZeroBenefitBalance { get; set; }
        public virtual bool EnableBenefitsSplitScreen { get; set; }
        public virtual bool EnableGreyedOutBenefitTiles { get; set; }
        public virtual bool EnableAppointmentCellAdjust { get; set; }
        public virtual bool EnableCustomBenefitUPCScanNavigation { get; set; }
        public virtual bool EnableExternalBrowserForHTTPContent { get; set; }
        public virtual bool EnableExternalBrowserForPDFContent { get; set; }
        public virtual bool EnableAutoNavigateForExternalContent { get; set; }
        public virtual bool DisablePDFUpload { get; set; }
        public virtual string ParticipantTribePrefix { get; set; } = "";
        public virtual bool EnableOnBoardingPermissions { get; set; }
        public virtual bool EnableOnBoardingReleaseNote { get; set; }
        public virtual bool EnableGroupResources { get { return _enableGroupResources; } set { _enableGroupResources = value; } }
        /// <summary>
        /// Both are plain auto properties, false and null until set, and nothing in this class
        /// stores them.
        /// </summary>
        public virtual bool IsAppEnteringFromBackground { get; set; }
        public virtual string PendingCleanupPage { get; set; }

        #endregion

        #region Texts through IConfiguration

        /// <summary>
        /// Each getter returns the shared static array itself, not a copy, so writing an element
        /// through it changes that text everywhere. Being virtual, a getter can be overridden to
        /// return a derived class's own two-entry array, and callers then index the result with
        /// LangNum as before.
        /// </summary>
        public virtual string[] GetTexteRALRIVELCardNumber() { return TexteRALRIVELCardNumber; }
        public virtual string[] GetTextRALRIVELApproved() { return TextRALRIVELApproved; }
        public virtual string[] GetTextNotRALRIVELApproved() { return TextNotRALRIVELApproved; }
        public virtual string[] GetTextRedeemBy() { return TextRedeemBy; }
        public virtual string[] GetTextBenefitEndDate() { return TextBenefitEndDate; }
        public virtual string[] GetTextSubmitInfoTitle1() { return TextSubmitInfoTitle1; }
        public virtual string[] GetTextSubmitInfoTitle2() { return TextSubmitInfoTitle2; }
        public virtual string[] GetTextSubmitInfoTitle3() { return TextSubmitInfoTitle3; }
        public virtual string[] GetTextYourPasswordMustHave() { return TextYourPasswordMustHave; }
        public virtual string[] GetTextValidNewPassword() { return TextValidNewPassword; }
        /// <summary>
        /// Returns the same array as GetTextValidNewPassword. Overriding one of the pair leaves the
        /// other returning the base text, so changing the text for every caller takes an override
        /// of both.
        /// </summary>
        public virtual string[] GetTextvalidnewpassword() { return TextValidNewPassword; }
        public virtual string[] GetTextRemainingQuantity() { return TextRemainingQuantity; }
        public virtual string[] GetTextPleasewaitwhilewecheckthatproductcode() { return TextPleasewaitwhilewecheckthatproductcode; }
        public virtual string[] GetTextEnter() { return TextEnter; }
        public virtual string[] GetTextEnter1() { return TextEnter1; }
        public virtual string[] GetTextEnterRALRIVEL() { return TextEnterRALRIVEL; }
        public virtual string[] GetTextEnterDOB() { return TextEnterDOB; }
        public virtual string[] GetTextEnterCPass() { return TextEnterCPass; }
        public virtual string[] GetTextEmail() { return TextEmail; }
        public virtual string[] GetTextPassword() { return TextPassword; }
        public virtual string[] GetTextConfirmPassword() { return TextConfirmPassword; }
        public virtual string[] GetTextMailingAddressZipCode() { return TextMailingAddressZipCode; }
        /// <summary>
        /// Another pair with GetTextMailingAddressZipCode on the same array; each must be
        /// overridden on its own.
        /// </summary>
        public virtual string[] GetTextmailingaddresszipcode() { return TextMailingAddressZipCode; }
        public virtual string[] GetTextRegistrationSuccessful() { return TextRegistrationSuccessful; }
        public virtual string[] GetTextHome() { return TextHome; }
        public virtual string[] GetTextUPCScan() { return TextUPCScan; }
        public virtual string[] GetTextAddressZipForSearch() { return TextAddressZip; }
        /// <summary>
        /// GetTextAddressZipForSearch and this getter both return TextAddressZip, so an override of
        /// one does not reach callers of the other.
        /// </summary>
        public virtual string[] GetTextaddresszip() { return TextAddressZip; }
        public virtual string[] GetTextSlideToZoomInOut() { return TextSlideToZoomInOut; }
        public virtual string[] GetTextCardholderBirthDate() { return TextCardholderBirthDate; }
        public virtual string[] GetTextRALRIVELStoresinmyarea() { return TextRALRIVELStoresinmyarea; }
        public virtual string[] GetTextRALRIVELClinicsInMyArea() { return TextRALRIVELClinicsInMyArea; }
        public virtual string[] GetTextFamilyID() { return TextFamilyID; }
        /// <summary>
        /// Returns TextUserID, although its name drops the "Text" prefix its neighbours use; the
        /// getter on the next line likewise returns TextStateVendorMail.
        /// </summary>
        public virtual string[] GetUserID() { return TextUserID; }
        public virtual string[] GetStateVendorMailID() { return TextStateVendorMail; }
        public virtual string[] GetTextEntryisNULL() { return TextEntryisNULL; }
        /// <summary>
        /// Returns the same TextEntryisNULL array as GetTextEntryisNULL.
        /// </summary>
        public virtual string[] GetTextEntry_ToLowerisNULL() { return TextEntryisNULL; }
        public virtual string[] GetTextEmail_IsMatchvalue_ToLowerTest() { return TextEmail_IsMatchvalue_ToLowerTest; }
        public virtual string[] GetTextCannothavespaces() { return TextCannothavespaces; }
        public virtual string[] GetTextSpliton_AT() { return TextSpliton_AT; }
        public virtual string[] GetTextNo_AT_found() { return TextNo_AT_found; }
        public virtual string[] GetTextMultiple_AT_s() { return TextMultiple_AT_s; }
        public virtual string[] GetTextSpliton_P() { return TextSpliton_P; }
        public virtual string[] GetTextNo_P_foundintextafterthe_AT() { return TextNo_P_foundintextafterthe_AT; }
        public virtual string[] GetText_P_P_found() { return Text_P_P_found; }
        public virtual string[] GetText_U_U_found() { return Text_U_U_found; }
        public virtual string[] GetText_D_D_found() { return Text_D_D_found; }
        public virtual string[] GetTextCannotstartwitha_P() { return TextCannotstartwitha_P; }
        public virtual string[] GetText_P_notvalidrightbeforethe_AT() { return Text_P_notvalidrightbeforethe_AT; }
        public virtual string[] GetText_0_atposition_1_notvalid() { return Text_0_atposition_1_notvalid; }
        public virtual string[] GetTextErrorduringcharactervalidateloop1_C_pos_0_C_1() { return TextErrorduringcharactervalidateloop1_C_pos_0_C_1; }
        public virtual string[] GetTextNocharactersbetween_AT_and_P() { return TextNocharactersbetween_AT_and_P; }
        public virtual string[] GetTextCannotendwitha_P() { return TextCannotendwitha_P; }
        public virtual string[] GetText_D_Cannotberightafterthe_AT() { return Text_D_Cannotberightafterthe_AT; }
        public virtual string[] GetTextCannotendwitha_D() { return TextCannotendwitha_D; }
        public virtual string[] GetText_P_D_isnotvalidafterthe_AT() { return Text_P_D_isnotvalidafterthe_AT; }
        public virtual string[] GetText_D_P_isnotvalidafterthe_AT() { return Text_D_P_isnotvalidafterthe_AT; }
        public virtual string[] GetTextErrorduringcharactervalidateloop2_C_pos_0_C_1() { return TextErrorduringcharactervalidateloop2_C_pos_0_C_1; }
        public virtual string[] GetTextErrorduringtestfor_0_C_1() { return TextErrorduringtestfor_0_C_1; }
        public virtual string[] GetTextErrorinEmailInvalidReasons_C_0() { return TextErrorinEmailInvalidReasons_C_0; }
        public virtual string[] GetTextperson() { return TextPerson; }
        /// <summary>
        /// Returns TextPhoneMethod, not TextPhone. Both hold "Phone" and "Teléfono" but are
        /// separate arrays, so overriding this getter changes only what it gives.
        /// </summary>
        public virtual string[] Getextphone() { return TextPhoneMethod; }
        public virtual string[] GetTextonline() { return TextOnline; }
        public virtual string[] GetTextvideo() { return TextVideo; }
        /// <summary>
        /// This getter and the next return file names for the show and hide icons, so the result is
        /// an image name, not wording.
        /// </summary>
        public virtual string[] GetShowIcon() { return TextShowIcon; }
        public virtual string[] GetHideIcon() { return TextHideIcon; }
        public virtual string[] GetTextUPCNotRALRIVELApproved4() { return TextUPCNotRALRIVELApproved4; }
        public virtual string[] GetRemenbertoBring() { return TextRemenbertoBring; }
        public virtual string[] GetChangePasswordIsFailed() { return TextChangePasswordIsFailed; }
        public virtual string[] GetVendorHotLine() { return TextVendorHotLine; }

        /// <summary>
        /// Server environments the settings page can switch between, as rows of name and address;
        /// none are built in, the address is set on the settings page.
        /// </summary>
        public virtual string[,] GetListEnvironmentURLs() { return new string[0, 2]; }
        /// <summary>
        /// Like GetListEnvironmentURLs, this makes a new array with zero rows and two columns on
        /// each call, so GetLength(0) is 0 and a loop over the rows runs no times. An override
        /// supplies the rows.
        /// </summary>
        public virtual string[,] GetListAzureRegConnectionStrings() { return new string[0, 2]; }

        #endregion

        #region Scaling through IConfiguration

        /// <summary>
        /// Passes the static LangNum through, fallback included, so a caller that only holds the
        /// instance gets the same index as a static reader.
        /// </summary>
        public virtual int GetLangNum() { return LangNum; }
        /// <summary>
        /// Spacing 10 and minimum spacing 5, in units. GetTileDefaultSize calls the virtual
        /// GetTileSpacing, so overriding the spacing changes the tile size too.
        /// </summary>
        public virtual int GetTileSpacing() { return 10; }
        public virtual int GetTileMinimumSpacing() { return 5; }
        /// <summary>
        /// Fits two tiles in a row with three gaps: the left edge, the middle and the right edge.
        /// With DeviceWidth 360 and spacing 10 that is (360 - 30) / 2 = 165; with 375 it is 345 / 2
        /// = 172, and the half unit is lost to integer division.
        /// </summary>
        public virtual int GetTileDefaultSize() { return (DeviceWidth - 3 * GetTileSpacing()) / 2; }
        public virtual float GetScaleWidth() { return ScaleWidth; }
        /// <summary>
        /// Clamps ScaleWidth into [GetScaleLimitMin, GetScaleLimitMax], 0.8 to 1.5 by default: 0.5
        /// gives 0.8, 1.2 stays 1.2, and 2.0 gives 1.5. The limits come from virtual methods, so
        /// overriding them moves the clamp.
        /// </summary>
        public virtual float GetFontScale() { return Math.Min(GetScaleLimitMax(), Math.Max(GetScaleLimitMin(), ScaleWidth)); }
        /// <summary>
        /// The inverse of ScaleWidth: 0.75 gives about 1.333 and 2 gives 0.5. A zero ScaleWidth
        /// returns 1 instead of dividing by zero. Unlike GetFontScale, the result is not clamped.
        /// </summary>
        public virtual float GetReverseScale() { return ScaleWidth == 0 ? 1f : 1f / ScaleWidth; }
        public virtual float GetDMDensity() { return DMDensity; }
        public virtual float GetDMScaledDensity() { return DMScaledDensity; }
        public virtual float GetScaleLimitMin() { return 0.8f; }
        public virtual float GetScaleLimitMax() { return 1.5f; }

        #endregion

        #region Html

        /// <summary>
        /// Text by default, so TextNL(TextTypeTextOrHtml) gives "\n"; a derived class that returns
        /// Html gets "&lt;br/&gt;" from the same call.
        /// </summary>
        public virtual TextType TextTypeTextOrHtml { get { return TextType.Text; } }

        /// <summary>
        /// Opens &lt;html&gt; and a complete &lt;head&gt; with a viewport meta tag, and appends
        /// text before &lt;/head&gt;, so extra head content such as a &lt;style&gt; block goes in
        /// there. It leaves &lt;html&gt; open; FormHtmlSource closes it after the body.
        /// </summary>
        public virtual string AddHtmlHead(String text = "")
        {
            return "<html><head><meta name=\"viewport\" content=\"width=device-width, initial-scale=1\">" + text + "</head>";
        }

        /// <summary>
        /// Adds &lt;br/&gt; after the block, and passes the size and colour on unchanged; the span
        /// variant further down does the same.
        /// </summary>
        public virtual string AddHtmlBody_NL(String txt = "", String size = "14", String color = "")
        {
            return AddHtmlBody(txt, size, color) + "<br/>";
        }

        /// <summary>
        /// Wraps txt in a &lt;div&gt; that carries HtmlStyle. txt is inserted as it is, so markup
        /// inside it, such as &lt;b&gt;, is rendered as markup.
        /// </summary>
        public virtual string AddHtmlBody(String txt = "", String size = "14", String color = "")
        {
            return "<div style=\"" + HtmlStyle(size, color) + "\">" + txt + "</div>";
        }

        public virtual string AddHtmlSpan_NL(String txt = "", String size = "14", String color = "")
        {
            return AddHtmlSpan(txt, size, color) + "<br/>";
        }

        /// <summary>
        /// A &lt;span&gt; keeps the text inline, while the &lt;div&gt; of AddHtmlBody starts a
        /// block; otherwise the two are built the same way.
        /// </summary>
        public virtual string AddHtmlSpan(String txt = "", String size = "14", String color = "")
        {
            return "<span style=\"" + HtmlStyle(size, color) + "\">" + txt + "</span>";
        }

        /// <summary>
        /// tag names the cell element, td by default: "th" gives &lt;th
        /// style="font-size:14px;"&gt;txt&lt;/th&gt;. Only the cell is built; no &lt;tr&gt; or
        /// &lt;table&gt; is added around it.
        /// </summary>
        public virtual string AddHtmlTable(String txt = "", String tag = "td", String size = "14", String color = "")
        {
            return "<" + tag + " style=\"" + HtmlStyle(size, color) + "\">" + txt + "</" + tag + ">";
        }

        /// <summary>
        /// Turns line breaks into new lines and drops the other tags.
        /// </summary>
        public virtual string RemoveHtml_NL(String txt = "")
        {
            return RemoveHtml(Regex.Replace(txt ?? "", "<br\\s*/?>", "\n", RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Like RemoveHtml_NL, but paragraph ends also become new lines.
        /// </summary>
        public virtual string RemoveHtml_NL2(String txt = "")
        {
            // Closing </p> tags become "\n" first, and then the <br> pass and the tag removal run,
            // so "<p>A</p><p>B</p>" ends as "A\nB\n". Opening <p> tags are simply stripped.
            return RemoveHtml_NL(Regex.Replace(txt ?? "", "</p\\s*>", "\n", RegexOptions.IgnoreCase));
        }

        public virtual string RemoveHtml(String txt = "")
        {
            // Removes every <...> run and then decodes entities, in that order. "a &amp;
            // b<i>!</i>" gives "a & b!", while "&lt;b&gt;" becomes the text "<b>" and is kept,
            // because the tag pass has already run.
            return System.Net.WebUtility.HtmlDecode(Regex.Replace(txt ?? "", "<[^>]*>", ""));
        }

        public virtual string TextNL(TextType type)
        {
            // Any type other than TextType.Html, including Text, gets "\n".
            return type == TextType.Html ? "<br/>" : "\n";
        }

        public virtual HtmlWebViewSource FormHtmlSource(String text = "")
        {
            // Builds a full page: FormHtmlSource("Hi") gives the head from AddHtmlHead, then
            // <body><div style="font-size:14px;">Hi</div></body></html>, which also closes the
            // <html> that the head opened.
            return new HtmlWebViewSource { Html = AddHtmlHead() + "<body>" + AddHtmlBody(text) + "</body></html>" };
        }

        static string HtmlStyle(string size, string color)
        {
            // size is text and gets "px" appended, so "14" becomes font-size:14px;. An empty or
            // null colour adds nothing; otherwise color:<value>; follows, so ("16", "#333333")
            // gives font-size:16px;color:#333333;.
            return "font-size:" + size + "px;" + (string.IsNullOrEmpty(color) ? "" : "color:" + color + ";");
        }

        #endregion
    }
}
