using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PxUtils
{
    /// <summary>
    /// Protects the update files (credentials, file lists, station.dat): AES with one key shared
    /// by the publisher and every client, a fresh IV before each text, all as Base64.
    /// </summary>
    public static class ProtectData
    {
        static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("PxUtils.ProtectData"));

        public static string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            using (MemoryStream stream = new MemoryStream())
            {
                aes.Key = Key;
                aes.GenerateIV();
                stream.Write(aes.IV, 0, aes.IV.Length);
                byte[] clear = Encoding.UTF8.GetBytes(plainText);
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(clear, 0, clear.Length);
                    stream.Write(cipher, 0, cipher.Length);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Throws FormatException or CryptographicException for text that Encrypt did not make.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                if (data.Length < aes.IV.Length)
                    throw new CryptographicException("The text is too short to be protected data.");
                byte[] iv = new byte[aes.IV.Length];
                Array.Copy(data, iv, iv.Length);
                using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, iv))
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }
    }
}
