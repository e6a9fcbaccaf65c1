/*
 * Declares the app's message texts as string properties, one for each error or notice case, such
 * as no connection, a failed server response, an expired login or a failed account step.
 * Implementations supply the wording and callers read it by property.
 */
namespace Interfaces
{
    public interface IMessages
    {
        string TextForInternetConnectionIsNotAvailable { get; set; }

        string TextForFailedToGetResponseFromTheServer { get; set; }

        string TextForLoginSessionExpired { get; set; }

        string TextForUnableToParseResponse { get; set; }

        string TextForInternetReachabilityVerificationUnAvailable { get; set; }

        string TextForInvalidLoginCredentials { get; set; }

        string TextForUnAuthorizedAccess { get; set; }

        string TextForInvalidServiceResponse { get; set; }

        string TextForInvalidRegistrationInformation { get; set; }

        string TextForInfoImage { get; set; }

        string TextAddEBTAccountFailed { get; set; }

        string TexVerifyEBTAccountFailed { get; set; }

        string TextForInvalidLoginCredentialsMessage { get; set; }

        /// <summary>
        /// Unlike the other texts, this one has no setter, so callers cannot replace it through the
        /// interface.
        /// </summary>
        string TextForFamilyIDWithEBTCard { get; }

    }
}
