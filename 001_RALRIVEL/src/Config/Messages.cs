/*
 * Exposes ten message strings through IMessages, each implemented explicitly and forwarding both
 * get and set to the BaseMessages property of the same name. The class adds no state of its own,
 * so every value lives in the base class.
 */
using Interfaces;
using Config;

namespace RALRIVEL.Config
{
    public class Messages : BaseMessages, IMessages
    {
        public Messages() { }

        /// <summary>
        /// Explicit implementations are reachable only through an IMessages reference. A write made
        /// through the interface still lands in the base property, so callers holding the concrete
        /// type see the same value.
        /// </summary>
        string IMessages.TextForInternetConnectionIsNotAvailable { get => base.TextForInternetConnectionIsNotAvailable; set => base.TextForInternetConnectionIsNotAvailable = value; }
        string IMessages.TextForFailedToGetResponseFromTheServer { get => base.TextForFailedToGetResponseFromTheServer; set => base.TextForFailedToGetResponseFromTheServer = value; }
        string IMessages.TextForLoginSessionExpired { get => base.TextForLoginSessionExpired; set => base.TextForLoginSessionExpired = value; }
        string IMessages.TextForUnableToParseResponse { get => base.TextForUnableToParseResponse; set => base.TextForUnableToParseResponse = value; }
        string IMessages.TextForInternetReachabilityVerificationUnAvailable { get => base.TextForInternetReachabilityVerificationUnAvailable; set => base.TextForInternetReachabilityVerificationUnAvailable = value; }
        string IMessages.TextForInvalidLoginCredentials { get => base.TextForInvalidLoginCredentials; set => base.TextForInvalidLoginCredentials = value; }
        string IMessages.TextForUnAuthorizedAccess { get => base.TextForUnAuthorizedAccess; set => base.TextForUnAuthorizedAccess = value; }
        string IMessages.TextForInvalidServiceResponse { get => base.TextForInvalidServiceResponse; set => base.TextForInvalidServiceResponse = value; }
        string IMessages.TextForInvalidRegistrationInformation { get => base.TextForInvalidRegistrationInformation; set => base.TextForInvalidRegistrationInformation = value; }
        string IMessages.TextForInfoImage { get => base.TextForInfoImage; set => base.TextForInfoImage = value; }
    }
}
