using System;
using System.Security.Cryptography;
using System.Text;

namespace Pelnomex.Data
{
    /// <summary>
    /// The suite's encryption of the passwords kept in windent.ini: TripleDES with a key made
    /// from the MD5 of the key text, as Base64.
    /// </summary>
    public static class Decript
    {
        public static string Encrypt(string plain, string key)
        {
            using (TripleDES des = Create(key))
            {
                byte[] data = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// Returns "" for empty input or input that Encrypt with this key did not make.
        /// </summary>
        public static string Decrypt(string cipher, string key)
        {
            if (string.IsNullOrEmpty(cipher))
                return "";
            try
            {
                using (TripleDES des = Create(key))
                {
                    byte[] data = Convert.FromBase64String(cipher);
                    return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        static TripleDES Create(string key)
        {
            TripleDES des = TripleDES.Create();
            using (MD5 md5 = MD5.Create())
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
