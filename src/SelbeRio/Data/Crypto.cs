using System;
using System.Security.Cryptography;
using System.Text;

namespace SelbeRio.Data
{
    /// <summary>
    /// AES with a fixed key and IV, as Base64 text. The same text always gives the same result, so
    /// it can name a PlayerPrefs key.
    /// </summary>
    public class Crypto
    {
        private static readonly byte[] Key = Encoding.UTF8.GetBytes("SelbeRio.Data.Crypto.Key.256bit!");
        private static readonly byte[] IV = Encoding.UTF8.GetBytes("SelbeRio.IV.16b!");

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(plainText), IV));
            }
        }

        public string Decrypt(string cipherText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(cipherText), IV));
            }
        }
    }
}
