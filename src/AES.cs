using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Assets.Scripts.Common
{
    /// <summary>
    /// AES with a key derived from the password. A fresh random IV goes in front of the cipher text,
    /// and the whole is written as Base64.
    /// </summary>
    public static class AES
    {
        static readonly byte[] Salt = Encoding.UTF8.GetBytes("Assets.Scripts.Common.AES");

        public static string Encrypt(string text, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key(password);
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
                return Convert.ToBase64String(aes.IV.Concat(cipher).ToArray());
            }
        }

        public static string Decrypt(string text, string password)
        {
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key(password);
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            }
        }

        static byte[] Key(string password)
        {
            return Rfc2898DeriveBytes.Pbkdf2(password, Salt, 1000, HashAlgorithmName.SHA256, 32);
        }
    }
}
