// Stand-in for the Plugin.Fingerprint package (not served here): only the members the app calls.
// The stand-in device has a fingerprint sensor whose prompt is an action sheet on its screen: the
// device's user answers it (authenticated, failed, not available, or cancel).
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;
using Xamarin.Forms;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static FingerprintImplementation Current { get; } = new FingerprintImplementation();
    }

    public class FingerprintImplementation
    {
        public const string Authenticated = "Authenticated", Failed = "Failed", NotAvailable = "Not available";

        /// <summary>
        /// Gives true on every call, whatever the argument. Plugin.Fingerprint instead checks
        /// whether the device has a sensor and an enrolled fingerprint.
        /// </summary>
        public Task<bool> IsAvailableAsync(bool allowAlternativeAuthentication = false) => Task.FromResult(true);

        /// <summary>
        /// The cancellation token and the fallback and alternative-authentication settings are
        /// ignored here, while Plugin.Fingerprint honours them.
        /// </summary>
        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default)
        {
            var page = Application.Current?.MainPage;
            if (page == null)
                return new FingerprintAuthenticationResult { Status = FingerprintAuthenticationResultStatus.NotAvailable, ErrorMessage = "No screen to ask on." };
            var answer = await page.DisplayActionSheet(authRequestConfig.Title + ": " + authRequestConfig.Reason,
                authRequestConfig.CancelTitle ?? "Cancel", null, Authenticated, Failed, NotAvailable);
            var status = answer == Authenticated ? FingerprintAuthenticationResultStatus.Succeeded
                : answer == Failed ? FingerprintAuthenticationResultStatus.Failed
                : answer == NotAvailable ? FingerprintAuthenticationResultStatus.NotAvailable
                : FingerprintAuthenticationResultStatus.Canceled;
            return new FingerprintAuthenticationResult { Status = status, ErrorMessage = status == FingerprintAuthenticationResultStatus.Succeeded ? null : answer };
        }
    }
}

namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAuthenticationResultStatus { Unknown, Succeeded, Failed, Canceled, NotAvailable }

    public class FingerprintAuthenticationResult
    {
        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
        public FingerprintAuthenticationResultStatus Status { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class AuthenticationHelpTexts
    {
        public string MovedTooFast { get; set; }
    }

    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }
        public string Reason { get; }
        public string CancelTitle { get; set; }
        public string FallbackTitle { get; set; }
        public bool AllowAlternativeAuthentication { get; set; }
        public bool ConfirmationRequired { get; set; } = true;
        public AuthenticationHelpTexts HelpTexts { get; } = new AuthenticationHelpTexts();
    }
}
