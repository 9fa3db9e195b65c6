/*
 * Encrypts and decrypts strings with DES in its default mode, using a fixed IV and a key taken
 * from the first eight characters of a text key. Ciphertext travels as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GalraRo.Core.Security.Cryptography
{
    public static class DESCryptor
    {
        static readonly byte [] IV = new byte [] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xab, 0xcd, 0xef };

        public static string Desencrypt(string key, string value)
        {
            // Here inputByteArray holds the key bytes and byKey holds the decoded ciphertext.
            // Substring throws when the key has fewer than 8 characters.
            byte [] inputByteArray  = Encoding.UTF8.GetBytes(key.Substring(0, 8)),
                    byKey           = Convert.FromBase64String(value);
            using (var ms = new MemoryStream())
            {
                var des     = new DESCryptoServiceProvider { Key = inputByteArray, IV = IV };
                var crypto  = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);

                crypto.Write(byKey, 0, byKey.Length);
                crypto.FlushFinalBlock();

                // Decrypted bytes are read back as UTF-8 text.
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static string Encrypt(string key, string value)
        {
            byte [] inputByteArray = Encoding.UTF8.GetBytes(value),
                    byKey = Encoding.UTF8.GetBytes(key.Substring(0, key.Length > 8 ? 8 : key.Length));
            using (var ms = new MemoryStream())
            {
                var des = new DESCryptoServiceProvider { Key = byKey, IV = IV };
                var crypto = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);

                crypto.Write(inputByteArray, 0, inputByteArray.Length);
                crypto.FlushFinalBlock();

                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
