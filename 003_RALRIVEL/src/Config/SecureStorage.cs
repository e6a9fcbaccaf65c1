/*
 * Registers a DependencyService secure storage whose behavior comes entirely from
 * BaseSecureStorage.
 */
using Config;
using Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(RALRIVEL.Config.SecureStorage))]
namespace RALRIVEL.Config
{
    public class SecureStorage : BaseSecureStorage, ISecureStorage
    {
        public SecureStorage() : base()
        {

        }
    }
}
