using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PortalAPI.Utilities
{
    /// <summary>
    /// The portal token: AES (CBC, 256-bit key) with the key derived from the pass phrase by
    /// Rfc2898DeriveBytes over a random salt. The output is salt + IV + cipher text in URL-safe
    /// base64 (+ and / become - and _, no padding), so it can travel in JSON and query strings.
    /// </summary>
    public static class EncryptionHelper
    {
        private const int SaltSize = 16;
        private const int IvSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// The pass phrase of the portal token, from the TokenPassPhrase app setting.
        /// </summary>
        public static string PassPhrase
        {
            get { return ConfigurationManager.AppSettings["TokenPassPhrase"]; }
        }

        public static string Encrypt(string text, string passPhrase)
        {
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            using (Aes aes = Aes.Create())
            using (Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
            {
                aes.Key = keyDerivation.GetBytes(KeySize);
                aes.GenerateIV();

                using (MemoryStream output = new MemoryStream())
                {
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                }
            }
        }

        public static string Decrypt(string cipher, string passPhrase)
        {
            byte[] data = FromBase64(cipher);
            if (data.Length <= SaltSize + IvSize)
            {
                throw new CryptographicException("The token is not valid.");
            }

            byte[] salt = new byte[SaltSize];
            byte[] iv = new byte[IvSize];
            Buffer.BlockCopy(data, 0, salt, 0, SaltSize);
            Buffer.BlockCopy(data, SaltSize, iv, 0, IvSize);

            using (Aes aes = Aes.Create())
            using (Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(passPhrase, salt, Iterations))
            {
                aes.Key = keyDerivation.GetBytes(KeySize);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(data, SaltSize + IvSize, data.Length - SaltSize - IvSize);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }

        /// <summary>
        /// The UTF-8 text of a base64 CRM key, for example "Contact\t42".
        /// </summary>
        public static string Base64Decode(string base64EncodedData)
        {
            if (string.IsNullOrEmpty(base64EncodedData))
            {
                return string.Empty;
            }
            return Encoding.UTF8.GetString(FromBase64(base64EncodedData));
        }

        /// <summary>
        /// Accepts standard and URL-safe base64, with or without padding; a space (a "+" decoded
        /// from a query string) counts as "+".
        /// </summary>
        private static byte[] FromBase64(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException("text");
            }
            string normalized = text.Trim().Replace(' ', '+').Replace('-', '+').Replace('_', '/').TrimEnd('=');
            normalized = normalized.PadRight(normalized.Length + (4 - normalized.Length % 4) % 4, '=');
            return Convert.FromBase64String(normalized);
        }
    }
}
