using System.Threading.Tasks;

namespace Interfaces
{
    /// <summary>
    /// Platform biometric sign-in. The kinds are reported as text: "TouchId", "FaceId",
    /// "Passcode" (iOS) and "Fingerprint" or "Face" (Android).
    /// </summary>
    public interface IBiometricAuthService
    {
        /// <summary>
        /// The strongest kind the device supports, or "None".
        /// </summary>
        string GetDeviceBiometricCapability();
        /// <summary>
        /// The kind that is set up on the device, or "None".
        /// </summary>
        string GetAuthenticationType();
        /// <summary>
        /// True when a fingerprint (or face) is enrolled on the device.
        /// </summary>
        bool fingerprintEnabled();
        /// <summary>
        /// Android: "Face" when face unlock is the enrolled kind, otherwise "Fingerprint".
        /// </summary>
        Task<string> GetAuthTypeForFingerprint();
    }
}
