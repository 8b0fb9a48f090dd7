using System;
using System.Security.Cryptography;
using System.Text;

namespace RalleLor.GuardTracker.Common.Utils
{
    /// <summary>
    /// Password hashes kept in the database and the in-place decryption of legacy device data.
    /// </summary>
    public static class CryptoUtils
    {
        public static string EncryptPassword(string password)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)));
        }

        /// <summary>
        /// The older hash form, still accepted at login.
        /// </summary>
        public static string EncryptPasswordOld(string password)
        {
            using (var md5 = MD5.Create())
                return Convert.ToBase64String(md5.ComputeHash(Encoding.Unicode.GetBytes(password ?? string.Empty)));
        }

        /// <summary>
        /// The hidden strings are not decoded in this build: the result is always empty.
        /// </summary>
        public static string DecryptByDESFromBase64(string data)
        {
            return string.Empty;
        }

        /// <summary>
        /// Decrypts data in place with the device key (each byte XORed with the key, repeated).
        /// </summary>
        public static void Decrypt(byte[] key, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
                data[i] ^= key[i % key.Length];
        }
    }
}
