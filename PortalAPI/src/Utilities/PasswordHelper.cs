using System.Security.Cryptography;
using System.Text;

namespace PortalAPI.Utilities
{
    /// <summary>
    /// The stored partner password is a 64-character salt followed by this hash.
    /// </summary>
    public static class PasswordHelper
    {
        /// <summary>
        /// Lowercase hex of SHA256(UTF8(password + salt)), 64 characters.
        /// </summary>
        public static string PasswordHashedWithSalt(string password, string salt)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password + salt));
                StringBuilder hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
