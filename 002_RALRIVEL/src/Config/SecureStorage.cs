/*
 * Exposes the inherited base secure storage as ISecureStorage, adding no behaviour.
 */
using Autofac;

namespace RALRIVEL.Config
{
    public class SecureStorage : global::Config.BaseSecureStorage, Interfaces.ISecureStorage
    {
        public SecureStorage()
        {

        }
    }
}
