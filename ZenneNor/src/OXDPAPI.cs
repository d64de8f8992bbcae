using System;
using System.Security.Cryptography;
using System.Text;

namespace ZenneNor
{
    /// <summary>
    /// Protects text for the current user with the data protection API; the protected bytes travel
    /// as Base64 text.
    /// </summary>
    public static class OXDPAPI
    {
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string text)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
        }
    }
}
