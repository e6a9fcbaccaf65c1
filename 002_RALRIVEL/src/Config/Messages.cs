/*
 * Exposes the inherited message strings through IMessages by explicit interface implementations
 * that read and write the base class's members of the same name, so no text lives here. These
 * members are reachable only through an IMessages reference; code holding a Messages reference
 * sees the inherited members directly.
 */
namespace RALRIVEL.Config
{
    public class Messages : global::Config.BaseMessages, Interfaces.IMessages
    {
        public Messages()
        {
            
        }
        /// <summary>
        /// Inside an explicit implementation the simple name cannot refer to the implementation
        /// itself, so it binds to the inherited member and the accessor does not recurse; the same
        /// holds for every property below.
        /// </summary>
        string Interfaces.IMessages.TextForInternetConnectionIsNotAvailable
        {
            get
            {
                return TextForInternetConnectionIsNotAvailable;
            }
            set
            {
                TextForInternetConnectionIsNotAvailable = value;
            }
        }

        string Interfaces.IMessages.TextForFailedToGetResponseFromTheServer
        {
            get
            {
                return TextForFailedToGetResponseFromTheServer;
            }
            set
            {
                TextForFailedToGetResponseFromTheServer = value;
            }
        }

        /// <summary>
        /// A value set here is what a later read through either Messages or IMessages returns,
        /// since both use one inherited member.
        /// </summary>
        string Interfaces.IMessages.TextForLoginSessionExpired
        {
            get
            {
                return TextForLoginSessionExpired;
            }
            set
            {
                TextForLoginSessionExpired = value;
            }
        }

        string Interfaces.IMessages.TextForUnableToParseResponse
        {
            get
            {
                return TextForUnableToParseResponse;
            }
            set
            {
                TextForUnableToParseResponse = value;
            }
        }

        /// <summary>
        /// No fallback applies: a null assigned here is returned as null.
        /// </summary>
        string Interfaces.IMessages.TextForInternetReachabilityVerificationUnAvailable
        {
            get
            {
                return TextForInternetReachabilityVerificationUnAvailable;
            }
            set
            {
                TextForInternetReachabilityVerificationUnAvailable = value;
            }
        }

        string Interfaces.IMessages.TextForInvalidLoginCredentials
        {
            get
            {
                return TextForInvalidLoginCredentials;
            }
            set
            {
                TextForInvalidLoginCredentials = value;
            }
        }

        string Interfaces.IMessages.TextForUnAuthorizedAccess
        {
            get
            {
                return TextForUnAuthorizedAccess;
            }
            set
            {
                TextForUnAuthorizedAccess = value;
            }
        }

        /// <summary>
        /// Passes the inherited value through unchanged, without trimming or formatting.
        /// </summary>
        string Interfaces.IMessages.TextForInvalidServiceResponse
        {
            get
            {
                return TextForInvalidServiceResponse;
            }
            set
            {
                TextForInvalidServiceResponse = value;
            }
        }

        string Interfaces.IMessages.TextForInvalidRegistrationInformation
        {
            get
            {
                return TextForInvalidRegistrationInformation;
            }
            set
            {
                TextForInvalidRegistrationInformation = value;
            }
        }

        /// <summary>
        /// Same forwarding pattern; renaming the base member requires updating this body as well.
        /// </summary>
        string Interfaces.IMessages.TextForFamilyIDWithEBTCard
        {
            get
            {
                return TextForFamilyIDWithEBTCard;
            }
            set
            {
                TextForFamilyIDWithEBTCard = value;
            }
        }

        string Interfaces.IMessages.TextForInfoImage
        {
            get
            {
                return TextForInfoImage;
            }
            set
            {
                TextForInfoImage = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, named without the TextFor prefix, and the body forwards to the
        /// base member of that exact name.
        /// </summary>
        string Interfaces.IMessages.TextSaveAccountFailed
        {
            get
            {
                return TextSaveAccountFailed;
            }

            set
            {
                TextSaveAccountFailed = value;
            }
        }
    }
}
