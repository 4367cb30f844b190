// Stand-in for the cloud service's client library: AES with a key made from a pass phrase,
// Base64 text out. The unkeyed form uses the library's own phrase.
using System;
using System.Security.Cryptography;
using System.Text;

namespace WebStorage.Utility
{
    public static class SimpleEncrypt
    {
        private const string DefaultKey = "WebStorage.Utility.SimpleEncrypt";

        public static string StringEncrypt(string text) { return StringEncrypt(text, DefaultKey); }

        public static string StringDecrypt(string text) { return StringDecrypt(text, DefaultKey); }

        public static string StringEncrypt(string text, string key)
        {
            using (Aes aes = create(key))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public static string StringDecrypt(string text, string key)
        {
            using (Aes aes = create(key))
            {
                byte[] cipher = Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes create(string key)
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.Key = hash;
                using (MD5 md5 = MD5.Create())
                {
                    aes.IV = md5.ComputeHash(hash);
                }
            }
            return aes;
        }
    }
}
