/*
 * Encrypts a string with an RSA public key and returns Base64 text. Both methods wrap a Base64 key
 * body in PEM BEGIN/END PUBLIC KEY lines split every 64 characters, parse it with BouncyCastle's
 * PemReader and convert it to .NET RSAParameters. They then encrypt with RSACryptoServiceProvider
 * using PKCS#1 v1.5 padding. Encrypt takes the key body from its ssoToken argument and encodes
 * familyId as UTF-16; Encrypt3 uses the PublicKey constant and UTF-8.
 */
using System;
using System.Text;
using System.IO;
using Enums;
using Xamarin.Forms;
using ViewModels;
using Services;
using SoldaRex.Services;
using Factories;
using Interfaces;
using Core;
using Xamarin.Auth;
using DraviRia.ServiceModels;
using System.Net.Http;
using Newtonsoft.Json;
using ZXing.Net.Mobile.Forms;
using ZXing.QrCode.Internal;
using ZXing.Common;
using ZXing.Mobile;
using Rg.Plugins.Popup.Services;
using ZXing;

namespace DraviRia.ViewModels
{
    public class EncryptionClass
    {
        private const string PublicKey = "MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEA0T384twSbnddWIjEs97CqiYO39UpAfsFK91ujLNvnnPSlz2NrRmJqr2/ED7sOSsHyE85iVTJ2Kx7SbDkzAo3wnnh5BbHvfBFXa2y+Lag1qQQ18AWyeMVCHFqLU8x1KKPDBez7856qY8KV6a7tXgVV2L99W/RkfKqRzzigIFmQLoPMhSmqAzfNMg9g7JrCBVz120ANhsH1s/VmRSlrsbF8lyfzcs69fmJW527aq+xciK8ssPuPeslmTwwQle942wjgsr7xGVJX5PRztDlKsnI3hQX4R0OeF1w2FuAoK9wCa4GmyKet93ZBHuz7P+gvu0XouatGUlvKnypZQuh76oJIQIDAQAB";

        public static String Encrypt(String ssoToken, String familyId)
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("-----BEGIN PUBLIC KEY-----\n");

            // Splits the body into lines of 64 characters: a 150-character body gives lines of 64,
            // 64 and 22.
            for (int i = 0; i < ssoToken.Length; i += 64)
            {
                builder.Append(ssoToken, i, Math.Min(64, ssoToken.Length - i));

                builder.Append("\n");
            }

            builder.Append("-----END PUBLIC KEY-----");


            // The cast requires the PEM to hold an RSA public key; any other object makes it throw
            // InvalidCastException.
            System.Security.Cryptography.RSAParameters rsaParameters = Org.BouncyCastle.Security.DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)new Org.BouncyCastle.OpenSsl.PemReader(new StringReader(builder.ToString())).ReadObject());

            System.Security.Cryptography.RSACryptoServiceProvider provider = new System.Security.Cryptography.RSACryptoServiceProvider();

            provider.ImportParameters(rsaParameters);


            // UTF-16 gives two bytes per character, so a familyId of "AB" becomes four bytes.
            byte[] plainByteString = Encoding.Unicode.GetBytes(familyId);

            // Passing false selects PKCS#1 v1.5 padding, which limits the input to the key's
            // modulus length minus 11 bytes; longer input throws CryptographicException. The
            // padding is random, so equal inputs give different output each call.
            byte[] ciphBar = provider.Encrypt(plainByteString, false);

            string ciphString = Convert.ToBase64String(ciphBar);

            return ciphString;
        }

        public static String Encrypt3(String ssoToken, String familyId)
        {
            StringBuilder builder = new StringBuilder();

            builder.AppendLine("-----BEGIN PUBLIC KEY-----");

            for (int i = 0; i < PublicKey.Length; i += 64)
            {
                builder.AppendLine(PublicKey.Substring(i, Math.Min(64, PublicKey.Length - i)));
            }

            builder.AppendLine("-----END PUBLIC KEY-----");

            Org.BouncyCastle.Crypto.AsymmetricKeyParameter publicKey;

            using (StringReader reader = new StringReader(builder.ToString()))
            {
                publicKey = (Org.BouncyCastle.Crypto.AsymmetricKeyParameter)new Org.BouncyCastle.OpenSsl.PemReader(reader).ReadObject();
            }

            System.Security.Cryptography.RSAParameters rsaParameters = Org.BouncyCastle.Security.DotNetUtilities.ToRSAParameters((Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters)publicKey);

            System.Security.Cryptography.RSACryptoServiceProvider provider = new System.Security.Cryptography.RSACryptoServiceProvider();

            provider.ImportParameters(rsaParameters);

            // UTF-8 is used here, so "AB" is two bytes, and the ciphertext can never match
            // Encrypt's for the same familyId even under the same key.
            byte[] plainByteString = Encoding.UTF8.GetBytes(familyId);

            byte[] ciphBar = provider.Encrypt(plainByteString, false);

            string ciphString = Convert.ToBase64String(ciphBar);

            return ciphString;
        }
    }
}
