/*
 * Binds BaseSecureStorage to ISecureStorage without adding any members or behavior.
 */
using Interfaces;
using Config;

namespace RALRIVEL.Config
{
    public class SecureStorage : BaseSecureStorage, ISecureStorage
    {
        public SecureStorage() { }
    }
}
