namespace Interfaces
{
    public interface IMessages
    {
        /// <summary>
        /// Implementations return display text for each failure, so the wording can differ per
        /// platform or brand.
        /// </summary>
        string TextForInternetConnectionisnotavailable { get; }

        string TextForFailedToGetResponseFromTheServer { get; }

        string TextForLoginSessionExpired { get; }

        string TextForUnableToParseResponse { get; }

        string TextForInternetReachabilityVerificationUnAvailable { get; }

        string TextForInvalidLoginCredentials { get; }

        string TextForUnAuthorizedAccess { get; }

        string TextForInvalidServiceResponse { get; }

        string TextForRegistrationFailed { get; }

        string TextForInfoImage { get; }

        string TextAddEBTAccountFailed { get; }

        string TexVerifyEBTAccountFailed { get; }

    }
}
