/*
 * Declares a text encryption service whose key settings are passed in through
 * EncryptInitialization, apart from the encrypt and decrypt calls.
 */
namespace Interfaces
{
    public interface IEncrypt
    {
        void EncryptInitialization(string passPharse, string saltValue, string hashAlgorithm, int passwordIterations, string initvector, int keySize);
        string CipherText(string text);
        string DecryptText(string text);
    }
}
