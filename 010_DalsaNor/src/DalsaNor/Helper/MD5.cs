using System.Text;

namespace DalsaNor.Helper
{
    /// <summary>
    /// MD5 hash of a password as the service expects it: the UTF-8 bytes are hashed, and callers
    /// send the 16-byte result as Base64.
    /// </summary>
    public static class MD5
    {
        /// <summary>
        /// A null text hashes as the empty string.
        /// </summary>
        public static byte[] GetMd5Bytes(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
            }
        }
    }
}
