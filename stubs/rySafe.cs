// Stand-in for the rySafe library (the maker's encryption helpers): AES with a key derived from a
// key string.
using System;
using System.Security.Cryptography;
using System.Text;

namespace rySafe
{
    public static class AES
    {
        private static byte[] Key(string key)
        {
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(Encoding.UTF8.GetBytes(key ?? ""));
            }
        }

        /// <summary>
        /// Base64 of a random IV followed by the encrypted UTF-8 text.
        /// </summary>
        public static string Encode(string text, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key(key);
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] all = new byte[aes.IV.Length + cipher.Length];
                Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
                Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
                return Convert.ToBase64String(all);
            }
        }

        /// <summary>
        /// "" for anything that was not encoded with this key.
        /// </summary>
        public static string Decode(string text, string key)
        {
            try
            {
                byte[] all = Convert.FromBase64String(text ?? "");
                using (var aes = Aes.Create())
                {
                    aes.Key = Key(key);
                    byte[] iv = new byte[16];
                    Buffer.BlockCopy(all, 0, iv, 0, 16);
                    aes.IV = iv;
                    return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(all, 16, all.Length - 16));
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
