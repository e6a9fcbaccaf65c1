using System.Threading.Tasks;
using Interfaces;
using Plugin.Fingerprint;
using Xamarin.Forms;

[assembly: Dependency(typeof(BralaNia.Extensions.NativeBiometricAuthService))]
namespace BralaNia.Extensions
{
    /// <summary>
    /// Android biometric sign-in through the fingerprint plugin: "Fingerprint" when the device has an
    /// enrolled fingerprint (or face), otherwise "None".
    /// </summary>
    public class NativeBiometricAuthService : IBiometricAuthService
    {
        public string GetDeviceBiometricCapability()
        {
            return fingerprintEnabled() ? "Fingerprint" : "None";
        }

        public string GetAuthenticationType()
        {
            return GetDeviceBiometricCapability();
        }

        public bool fingerprintEnabled()
        {
            return CrossFingerprint.Current.IsAvailableAsync(false).GetAwaiter().GetResult();
        }

        public Task<string> GetAuthTypeForFingerprint()
        {
            return Task.FromResult(GetDeviceBiometricCapability());
        }
    }
}
