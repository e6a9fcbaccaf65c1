/*
 * Supplies message texts through IMessages as a DependencyService service. Most texts forward to
 * BaseMessages storage, while the two EBT account texts live in this class's own fields.
 */
using Config;
using Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Config.Messages))]
namespace RALRIVEL.Config
{
    public class Messages : BaseMessages, IMessages
    {
        /// <summary>
        /// Backing fields reachable only through the explicit IMessages properties below; nothing
        /// here assigns them, so they stay null until a caller sets them.
        /// </summary>
        private string textAddEBTAccountFailed;
        private string texVerifyEBTAccountFailed;

        string IMessages.TextAddEBTAccountFailed { get => textAddEBTAccountFailed; set => textAddEBTAccountFailed = value; }
        string IMessages.TexVerifyEBTAccountFailed { get => texVerifyEBTAccountFailed; set => texVerifyEBTAccountFailed = value; }

        /// <summary>
        /// The base constructor runs first, so any defaults BaseMessages sets are already in place
        /// behind the forwarding properties.
        /// </summary>
        public Messages() : base()
        {
        }


        /// <summary>
        /// Explicit implementations, visible only through an IMessages reference; each reads and
        /// writes the matching BaseMessages property, so a value set through either the interface
        /// or the base is the one both see.
        /// </summary>
        string IMessages.TextForInternetConnectionIsNotAvailable { get => base.TextForInternetConnectionIsNotAvailable; set => base.TextForInternetConnectionIsNotAvailable = value; }
        string IMessages.TextForFailedToGetResponseFromTheServer { get => base.TextForFailedToGetResponseFromTheServer; set => base.TextForFailedToGetResponseFromTheServer = value; }
        string IMessages.TextForLoginSessionExpired { get => base.TextForLoginSessionExpired; set => base.TextForLoginSessionExpired = value; }
        string IMessages.TextForUnableToParseResponse { get => base.TextForUnableToParseResponse; set => base.TextForUnableToParseResponse = value; }
        string IMessages.TextForInternetReachabilityVerificationUnAvailable { get => base.TextForInternetReachabilityVerificationUnAvailable; set => base.TextForInternetReachabilityVerificationUnAvailable = value; }
        string IMessages.TextForInvalidLoginCredentials { get => base.TextForInvalidLoginCredentials; set => base.TextForInvalidLoginCredentials = value; }
        /// <summary>
        /// Reads and writes the same base TextForInvalidLoginCredentials as the property above, so
        /// setting either one changes what both return.
        /// </summary>
        string IMessages.TextForInvalidLoginCredentialsMessage { get => base.TextForInvalidLoginCredentials; set => base.TextForInvalidLoginCredentials = value; }
        string IMessages.TextForUnAuthorizedAccess { get => base.TextForUnAuthorizedAccess; set => base.TextForUnAuthorizedAccess = value; }
        string IMessages.TextForInvalidServiceResponse { get => base.TextForInvalidServiceResponse; set => base.TextForInvalidServiceResponse = value; }
        string IMessages.TextForInvalidRegistrationInformation { get => base.TextForInvalidRegistrationInformation; set => base.TextForInvalidRegistrationInformation = value; }
        string IMessages.TextForInfoImage { get => base.TextForInfoImage; set => base.TextForInfoImage = value; }
    }
}
