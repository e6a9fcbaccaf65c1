using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using BralaNia.Extensions;

[assembly: Xamarin.Forms.Dependency(typeof(NativeEncrypt))]
namespace BralaNia.Extensions
{
    /// <summary>
    /// Derives a key from the passphrase and salt with PasswordDeriveBytes and runs Rijndael in CBC
    /// mode. EncryptInitialization must run before DecryptText or CipherText; otherwise the IV and
    /// salt strings are null and Encoding.ASCII.GetBytes throws ArgumentNullException.
    /// </summary>
    public class NativeEncrypt : Interfaces.IEncrypt
    {
        private string plainText;
        private string passPhrase;
        private string saltValue;
        private string hashAlgorithm;
        private int passwordIterations;
        private string initVector;
        private int keySize;
        private string cipherText;

        /// <summary>
        /// keysize is in bits and is divided by 8 to get the key length, so 256 gives a 32-byte
        /// key. The init vector is read as ASCII, one byte per character. With the default 128-bit
        /// block it must be 16 characters, or creating the transform throws.
        /// </summary>
        public void EncryptInitialization(string passpharse, string saltvalue, string hashalgorithm, int passworditerations, string initvector, int keysize)
        {
            plainText = "";
            passPhrase = passpharse;  
            saltValue = saltvalue;       
            hashAlgorithm = hashalgorithm;       
            passwordIterations = passworditerations;    
            initVector = initvector;    
            keySize = keysize;
        }

        /// <summary>
        /// Decrypts the text.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="text">Text.</param>
        public string DecryptText(string text)
        {
            // Convert strings defining encryption key characteristics.
            byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
            // Salt and IV are rebuilt from the stored strings on every call. Encrypting and
            // decrypting produce matching keys only when both run with the same initialization
            // values.
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
            // Input that is not Base64 throws FormatException in the conversion below. A null text
            // throws ArgumentNullException.
            cipherText = text;
            // Convert our ciphertext into a byte array.
            byte[] cipherTextBytes = Convert.FromBase64String(cipherText);

            // Derive the password from the passphrase and salt value.
            PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

            // Use the password to generate pseudo-random bytes for the encryption
            // key. Specify the size of the key in bytes (instead of bits).
            byte[] keyBytes = password.GetBytes(keySize / 8);

            // Create uninitialized Rijndael encryption object.
            RijndaelManaged symmetricKey = new RijndaelManaged();

            // Use Cipher Block Chaining (CBC) mode.
            symmetricKey.Mode = CipherMode.CBC;

            // Generate decryptor from the existing key bytes and initialization vector.
            ICryptoTransform decryptor = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);

            // Define memory stream which holds the encrypted data.
            var memoryStream = new MemoryStream(cipherTextBytes);

            // Define cryptographic stream (Read mode for decryption).
            var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);

            // Plaintext is never longer than ciphertext.
            byte[] plainTextBytes = new byte[cipherTextBytes.Length];

            // Start decrypting.
            int decryptedByteCount = 0;
            // A single Read may return fewer bytes than asked for, so the loop reads until it gets
            // 0. The buffer is sized to the ciphertext, which padding makes at least as long as
            // the plaintext. A wrong key or damaged data surfaces here as a
            // CryptographicException.
            int bytesRead;
            while ((bytesRead = cryptoStream.Read(plainTextBytes, decryptedByteCount, plainTextBytes.Length - decryptedByteCount)) > 0)
            {
                decryptedByteCount += bytesRead;
            }

            // Close both streams.
            memoryStream.Close();
            cryptoStream.Close();

            // Convert decrypted data into a UTF8 string.
            return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
        }


        /// <summary>
        /// Encrypt the specified text.
        /// </summary>
        /// <returns>The encrypt.</returns>
        /// <param name="text">Text.</param>
        public string CipherText(string text)
        {
            // A null or empty text yields null instead of ciphertext. DecryptText then throws on
            // that value, so callers must check for null before decrypting.
            if (!string.IsNullOrEmpty(text))
            {
                plainText = text;

                // Convert strings defining encryption key characteristics.
                byte[] initVectorBytes = Encoding.ASCII.GetBytes(initVector);
                // The key derivation must stay identical to DecryptText's. Any change to salt,
                // hash, iterations, key size or mode has to be made in both places.
                byte[] saltValueBytes = Encoding.ASCII.GetBytes(saltValue);
                // Convert our plaintext into a byte array.
                // Let us assume that plaintext contains UTF8-encoded characters.
                byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

                // First, we must create a password, from which the key will be derived.
                // This password will be generated from the specified passphrase and 
                // salt value. The password will be created using the specified hash 
                // algorithm. Password creation can be done in several iterations.
                PasswordDeriveBytes password = new PasswordDeriveBytes(passPhrase, saltValueBytes, hashAlgorithm, passwordIterations);

                // Use the password to generate pseudo-random bytes for the encryption
                // key. Specify the size of the key in bytes (instead of bits).
                byte[] keyBytes = password.GetBytes(keySize / 8);

                // Create uninitialized Rijndael encryption object.
                RijndaelManaged symmetricKey = new RijndaelManaged();

                // It is reasonable to set encryption mode to Cipher Block Chaining
                // (CBC). Use default options for other symmetric key parameters.
                symmetricKey.Mode = CipherMode.CBC;

                // Generate encryptor from the existing key bytes and initialization 
                // vector. Key size will be defined based on the number of the key 
                // bytes.
                ICryptoTransform encryptor = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);

                // Define memory stream which will be used to hold encrypted data.
                var memoryStream = new MemoryStream();

                // Define cryptographic stream (always use Write mode for encryption).
                var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);


                // Start encrypting.
                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);

                // Finish encrypting.
                cryptoStream.FlushFinalBlock();

                // Convert our encrypted data from a memory stream into a byte array.
                byte[] cipherTextBytes = memoryStream.ToArray();

                // Close both streams.
                memoryStream.Close();
                cryptoStream.Close();

                // Convert encrypted data into a base64-encoded string.
                cipherText = Convert.ToBase64String(cipherTextBytes);
                // PKCS7 padding rounds the output up to whole 16-byte blocks. Five UTF-8 bytes
                // become 16 cipher bytes, which is 24 Base64 characters.
                return cipherText;
            }
            else
            {
                // The cipherText field is also reset, so it never holds the result of an earlier
                // call.
                cipherText = null;
                return cipherText;
            }

        }
    }
}
