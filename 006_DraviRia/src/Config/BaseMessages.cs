/*
 * Holds the app's user-facing message texts, each as a three-entry string array exposed through a
 * property that indexes it with BaseConfiguration.LangNum on every read. LangNum must stay within
 * 0 to 2, or any getter throws IndexOutOfRangeException. Some properties are instance members,
 * reachable only through an object of a derived class because the type is abstract with a
 * protected constructor. Others are static and are read through the type name. Each property also
 * has a private field filled once from LangNum, either when the instance is built or when the type
 * is initialized.
 */
namespace Config
{
    public abstract class BaseMessages
    {
        protected BaseMessages()
        {
        }

        #region Msg List

        /// <summary>
        /// Index 0, 1 and 2 hold the English, Spanish and Haitian Creole forms, and every array in
        /// this class keeps that order and length.
        /// </summary>
        public static readonly string[] internetConnectionIsNotAvailable = new string[]
        {
            "Please ensure your device is connected to the internet",
            "Por favor, asegúrese de que su dispositivo esté conectado a internet",
            "Tanpri asire aparèy ou a konekte ak entènèt la"
        };
        /// <summary>
        /// Evaluated from LangNum once per construction. The getter beside it indexes the array
        /// afresh on each read, so a language switch after construction still shows in the returned
        /// text.
        /// </summary>
        private string _textForInternetConnectionIsNotAvailable = internetConnectionIsNotAvailable[BaseConfiguration.LangNum];
        public string TextForInternetConnectionIsNotAvailable { get { return internetConnectionIsNotAvailable[BaseConfiguration.LangNum]; } set { _textForInternetConnectionIsNotAvailable = value; } }

        /// <summary>
        /// Used when no reply comes back from the server. It differs from UnableToParseResponse
        /// below, which covers a reply that arrived but could not be read.
        /// </summary>
        public static readonly string[] FailedToGetResponseFromTheServer = new string[]
        {
            "Failed to get response from the Server",
            "Error en obtener respuesta del servidor",
            "Echwe pou jwenn repons nan men sèvè a"
        };
        private string _textForFailedToGetResponseFromTheServer = FailedToGetResponseFromTheServer[BaseConfiguration.LangNum];
        public string TextForFailedToGetResponseFromTheServer { get { return FailedToGetResponseFromTheServer[BaseConfiguration.LangNum]; } set { _textForFailedToGetResponseFromTheServer = value; } }

        /// <summary>
        /// The last entry ends in a newline character, so that language's text carries a trailing
        /// line break wherever it is displayed.
        /// </summary>
        public static readonly string[] LoginSessionExpired = new string[]
        {
            "Your Session is expired",
            "Tu sesión ha terminado",
            "Sesyon ou ekspire\n"
        };
        private string _textForLoginSessionExpired = LoginSessionExpired[BaseConfiguration.LangNum]; 
        public string TextForLoginSessionExpired { get { return LoginSessionExpired[BaseConfiguration.LangNum]; } set { _textForLoginSessionExpired = value; } }

        public static readonly string[] UnableToParseResponse = new string[]
        {
            "Unable to parse response from the Server",
            "No se puede analizar la respuesta del servidor",
            "Unable to parse response from the Server"
        };
        private string _textForUnableToParseResponse = UnableToParseResponse[BaseConfiguration.LangNum];
        public string TextForUnableToParseResponse { get { return UnableToParseResponse[BaseConfiguration.LangNum]; } set { _textForUnableToParseResponse = value; } }

        /// <summary>
        /// Holds the same three strings as internetConnectionIsNotAvailable, so both properties
        /// return identical text for any LangNum. Editing one array does not change the other.
        /// </summary>
        public static readonly string[] internetReachabilityVerificationUnAvailable = new string[]
        {
            "Please ensure your device is connected to the internet",
            "Por favor, asegúrese de que su dispositivo esté conectado a internet",
            "Tanpri asire aparèy ou a konekte ak entènèt la"
        };
        private string _textForInternetReachabilityVerificationUnAvailable = internetReachabilityVerificationUnAvailable[BaseConfiguration.LangNum];
        public string TextForInternetReachabilityVerificationUnAvailable { get { return internetReachabilityVerificationUnAvailable[BaseConfiguration.LangNum]; } set { _textForInternetReachabilityVerificationUnAvailable = value; } }

        public static readonly string[] InvalidLoginCredentials = new string[]
        {
            "Invalid login credentials",
            "Credenciales de acceso inválidas",
            "kalifikasyon pou konekte yo pa valab"
        };
        private string _textForInvalidLoginCredentials = InvalidLoginCredentials[BaseConfiguration.LangNum]; 
        public string TextForInvalidLoginCredentials { get { return InvalidLoginCredentials[BaseConfiguration.LangNum]; } set { _textForInvalidLoginCredentials = value; } }

        /// <summary>
        /// The text tells the user the server cannot be reached, whatever the field name suggests.
        /// </summary>
        public static readonly string[] textForUnAuthorizedAccess = new string[]
        {
            "Cannot connect to server",
            "No es posible conectar con el servidor",
            "Pa ka konekte ak sèvè"
        };
        private string _textForUnAuthorizedAccess = textForUnAuthorizedAccess[BaseConfiguration.LangNum]; 
        public string TextForUnAuthorizedAccess { get { return textForUnAuthorizedAccess[BaseConfiguration.LangNum]; } set { _textForUnAuthorizedAccess = value; } }

        public static readonly string[] InvalidServiceResponse = new string[]
        {
            "Invalid service response",
            "Respuesta de servicio inválida",
            "Repons sèvis envalid"
        };
        private string _textForInvalidServiceResponse = InvalidServiceResponse[BaseConfiguration.LangNum];
        public string TextForInvalidServiceResponse { get { return InvalidServiceResponse[BaseConfiguration.LangNum]; } set { _textForInvalidServiceResponse = value; } }

        /// <summary>
        /// Two properties read this array: the instance TextForInvalidRegistrationInformation here
        /// and the static RegistrationFailed further down. Changing an entry changes what both
        /// return.
        /// </summary>
        public static readonly string[] TextRegistrationFailed = new string[]
        {
            "Registration Failed",
            "Hubo un error en la inscripción",
            "Enskripsyon echwe"
        };
        private string _textForInvalidRegistrationInformation = TextRegistrationFailed[BaseConfiguration.LangNum];
        public string TextForInvalidRegistrationInformation { get { return TextRegistrationFailed[BaseConfiguration.LangNum]; } set { _textForInvalidRegistrationInformation = value; } }

        /// <summary>
        /// Tells a family that already has an EBT card issued to register with that card instead.
        /// </summary>
        public static readonly string[] TextFamilyIDWithEBTCard = new string[]
        {
            "EBT Card has been issued for entered Family. Please use register using EBT Card.",
            "Se ha emitido la tarjeta EBT para la familia ingresada. Utilice el registro con la tarjeta EBT.",
            "Yo te bay kat EBT pou fanmi yo antre nan. Tanpri itilize enskri ak kat EBT."
        };

        private string _textForFamilyIDWithEBTCard = TextFamilyIDWithEBTCard[BaseConfiguration.LangNum];
        public string TextForFamilyIDWithEBTCard { get { return TextFamilyIDWithEBTCard[BaseConfiguration.LangNum]; } set { _textForFamilyIDWithEBTCard = value; } }

        /// <summary>
        /// Holds an image file name rather than message text. All three entries are equal, so
        /// TextForInfoImage returns info.png for any valid LangNum.
        /// </summary>
        public static readonly string[] info = new string[]
        {
            "info.png",
            "info.png",
            "info.png"
        };
        private string _textForInfoImage = info[BaseConfiguration.LangNum];
        public string TextForInfoImage { get { return info[BaseConfiguration.LangNum]; } set { _textForInfoImage = value; } }

        /// <summary>
        /// Each entry embeds newline escapes so the rules display as a multi-line list: 8 to 20
        /// characters, at least one lowercase and one uppercase letter, and at least one digit from
        /// 0 to 9.
        /// </summary>
        public static readonly string[] TextYourPasswordMustHave = new string[]
        {
            "Your password must:\n- Be between 8 to 20 characters\n- Contain at least 1 lowercase and 1 uppercase letter\n- Contain at least one number (0-9)",
            "Su contraseña debe:\n- Tener entre 8 y 20 caracteres\n- Contiene al menos 1 minúscula y 1 mayúscula letra\n- Contiene al menos uno número (0-9)",
            "Modpas ou dwe:\n- Gen ant 8 ak 20 karaktè\n- Gen omwen 1 lèt miniskil ak 1 lèt majiskil\n- Gen omwen yon nimewo (0-9)"
        };
        /// <summary>
        /// From here the fields are static, so this copy is taken from LangNum when the type is
        /// first initialized. An out-of-range LangNum at that moment raises
        /// TypeInitializationException, and the type stays unusable for the rest of the run.
        /// </summary>
        private static string _yourPasswordMustHave = TextYourPasswordMustHave[BaseConfiguration.LangNum]; 
        /// <summary>
        /// Readable as BaseMessages.YourPasswordMustHave without an instance, and still indexed by
        /// whatever LangNum holds at the time of the read.
        /// </summary>
        public static string YourPasswordMustHave { get { return TextYourPasswordMustHave[BaseConfiguration.LangNum]; } set { _yourPasswordMustHave = value; } }

        /// <summary>
        /// Wording refers to a new password and its confirmation.
        /// TextPasswordAndConfirmPasswordsDidNotMatch below covers the same mismatch without the
        /// word "new".
        /// </summary>
        public static readonly string[] TextNewPasswordAndConfirmPasswordDidntMatch = new string[]
        {
            "New password and confirm password didn't match",
            "Nueva contraseña y contraseña de confirmación no son iguales",
            "Nouvo modpas ak konfime modpas pa matche"
        };
        private static string _newPasswordAndConfirmPasswordDidntMatch = TextNewPasswordAndConfirmPasswordDidntMatch[BaseConfiguration.LangNum]; 
        public static string NewPasswordAndConfirmPasswordDidntMatch { get { return TextNewPasswordAndConfirmPasswordDidntMatch[BaseConfiguration.LangNum]; } set { _newPasswordAndConfirmPasswordDidntMatch = value; } }

        /// <summary>
        /// Message for a date of birth later than the present date.
        /// </summary>
        public static readonly string[] TextBirthDateCannotBeFutureDate = new string[]
        {
            "Birth date cannot be future date",
            "La fecha de nacimiento no puede ser una fecha futura",
            "Dat nesans pa ka dat nan lavni"
        };
        private static string _birthDateCannotBeFutureDate = TextBirthDateCannotBeFutureDate[BaseConfiguration.LangNum]; 
        public static string BirthDateCannotBeFutureDate { get { return TextBirthDateCannotBeFutureDate[BaseConfiguration.LangNum]; } set { _birthDateCannotBeFutureDate = value; } }

        public static readonly string[] TextPasswordAndConfirmPasswordsDidNotMatch = new string[]
        {
            "Password and Confirm Passwords did not match",
            "Contraseña y contraseña de confirmación no son iguales",
            "Modpas ak Konfime Modpas pa t matche"
        };
        private static string _passwordAndConfirmPasswordsDidNotMatch = TextPasswordAndConfirmPasswordsDidNotMatch[BaseConfiguration.LangNum]; 
        public static string PasswordAndConfirmPasswordsDidNotMatch { get { return TextPasswordAndConfirmPasswordsDidNotMatch[BaseConfiguration.LangNum]; } set { _passwordAndConfirmPasswordsDidNotMatch = value; } }


        /// <summary>
        /// A lowercase phrase fragment rather than a full sentence, so it reads naturally only when
        /// joined after other text.
        /// </summary>
        public static readonly string[] TextloginAgain = new string[]
        {
            "login again",
            "vuelva a iniciar sesión",
            "konekte ankò"
        };
        private static string _loginAgain = TextloginAgain[BaseConfiguration.LangNum]; 
        public static string loginAgain { get { return TextloginAgain[BaseConfiguration.LangNum]; } set { _loginAgain = value; } }


        /// <summary>
        /// General empty-result text. TextClinicsAreNotAvailable further down is the variant that
        /// mentions a location.
        /// </summary>
        public static readonly string[] TextNoClinicsAvailable = new string[]
        {
            "No clinics available",
            "No hay clínicas disponibles",
            "Pa gen klinik ki disponib"
        };
        private static string _noClinicsAvailable = TextNoClinicsAvailable[BaseConfiguration.LangNum]; 
        public static string NoClinicsAvailable { get { return TextNoClinicsAvailable[BaseConfiguration.LangNum]; } set { _noClinicsAvailable = value; } }

        /// <summary>
        /// General empty-result text for stores. TextStoresAreNotAvailable further down is the
        /// location-specific variant.
        /// </summary>
        public static readonly string[] TextNoStoresAvailable = new string[]
        {
            "No stores available",
            "No hay tiendas disponibles",
            "Pa gen magazen ki disponib"
        };
        private static string _noStoresAvailable = TextNoStoresAvailable[BaseConfiguration.LangNum]; 
        public static string NoStoresAvailable { get { return TextNoStoresAvailable[BaseConfiguration.LangNum]; } set { _noStoresAvailable = value; } }

        /// <summary>
        /// Has no array of its own and reuses TextRegistrationFailed, so it returns the same text
        /// as the instance TextForInvalidRegistrationInformation.
        /// </summary>
        private static string _registrationFailed = TextRegistrationFailed[BaseConfiguration.LangNum]; 
        public static string RegistrationFailed { get { return TextRegistrationFailed[BaseConfiguration.LangNum]; } set { _registrationFailed = value; } }


        public static readonly string[] TextInformationNotAvailable = new string[]
        {
            "Information not available",
            "Información no disponible",
            "Information not available"
        };
        private static string _informationNotAvailable = TextInformationNotAvailable[BaseConfiguration.LangNum]; 
        public static string InformationNotAvailable { get { return TextInformationNotAvailable[BaseConfiguration.LangNum]; } set { _informationNotAvailable = value; } }

        /// <summary>
        /// A separate array from TextRegistrationFailed, so editing one wording leaves the other
        /// unchanged.
        /// </summary>
        public static readonly string[] TextFailedToRegister = new string[]
        {
            "Failed to register",
            "Error en la inscripción",
            "Failed to register"
        };
        private static string _failedToRegister = TextFailedToRegister[BaseConfiguration.LangNum]; 
        public static string FailedToRegister { get { return TextFailedToRegister[BaseConfiguration.LangNum]; } set { _failedToRegister = value; } }

        /// <summary>
        /// A lowercase phrase fragment, like loginAgain, rather than a standalone message.
        /// </summary>
        public static readonly string[] TextValidInformation = new string[]
        {
            "valid information",
            "información válida",
            "valid information"
        };
        private static string _validInformation = TextValidInformation[BaseConfiguration.LangNum]; 
        public static string ValidInformation { get { return TextValidInformation[BaseConfiguration.LangNum]; } set { _validInformation = value; } }


        /// <summary>
        /// Location-specific counterpart of NoClinicsAvailable, for when a search around a place
        /// finds nothing.
        /// </summary>
        public static readonly string[] TextClinicsAreNotAvailable = new string[]
        {
            "Clinics are not available in that location",
            "No hay clínicas disponibles en esa localización",
            "Clinics are not available in that location"
        };
        private static string _clinicsAreNotAvailable = TextClinicsAreNotAvailable[BaseConfiguration.LangNum]; 
        public static string ClinicsAreNotAvailable { get { return TextClinicsAreNotAvailable[BaseConfiguration.LangNum]; } set { _clinicsAreNotAvailable = value; } }

        /// <summary>
        /// Location-specific counterpart of NoStoresAvailable.
        /// </summary>
        public static readonly string[] TextStoresAreNotAvailable = new string[]
        {
            "Stores are not available in that location",
            "No hay tiendas disponibles en esa localización",
            "Magazen yo pa disponib nan kote sa a"
        };
        private static string _storesAreNotAvailable = TextStoresAreNotAvailable[BaseConfiguration.LangNum]; 
        public static string StoresAreNotAvailable { get { return TextStoresAreNotAvailable[BaseConfiguration.LangNum]; } set { _storesAreNotAvailable = value; } }


        //Texts
        public static readonly string[] addEBTAccountFailed = new string[]
        {
            "Adding EBT card is Failed",
            "No se pudo agregar la tarjeta EBT",
            "Ajoute kat EBT echwe"
        };
        /// <summary>
        /// Back to instance members: this field is filled on each construction, and the property
        /// needs an object of a derived class, unlike the static block just above.
        /// </summary>
        private string _textAddEBTCardFailed = addEBTAccountFailed[BaseConfiguration.LangNum];
        public string TextAddEBTAccountFailed { get { return addEBTAccountFailed[BaseConfiguration.LangNum]; } set { _textAddEBTCardFailed = value; } }

        public static readonly string[] saveAccountFailed = new string[]
        {
            "Saving is Failed",
            "No se pudo agregar",
            "Ekonomize echwe"
        };
        /// <summary>
        /// Generic save-failure text with no mention of EBT, unlike the arrays on either side.
        /// </summary>
        private string _textSaveAccountFailed = saveAccountFailed[BaseConfiguration.LangNum]; 
        public string TextSaveAccountFailed { get { return saveAccountFailed[BaseConfiguration.LangNum]; } set { _textSaveAccountFailed = value; } }


        /// <summary>
        /// The English and Spanish text covers failure to verify either the account or the EBT
        /// card, as the slash in the wording shows.
        /// </summary>
        public static readonly string[] verifyEBTAccountFailed = new string[]
        {
            "Verifying Account / EBT card is Failed",
            "La cuenta de verificación / tarjeta EBT ha fallado",
            "Verifikasyon kont / kat EBT echwe"
        };

        private string _textVerifyEBTAccountFailed = verifyEBTAccountFailed[BaseConfiguration.LangNum]; 
        public string TexVerifyEBTAccountFailed { get { return verifyEBTAccountFailed[BaseConfiguration.LangNum]; } set { _textVerifyEBTAccountFailed = value; } }

        #endregion

    }
}
