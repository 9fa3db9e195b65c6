/*
 * Encrypts and decrypts UTF-8 strings with DES under the fixed IV, keyed by the UTF-8 bytes of the
 * key string's first eight characters, with ciphertext carried as Base64.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public static class DESCryptor
    {
        private static readonly byte[] IV = {0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF};

        public static string Desencrypt(string key, string value)
        {
            // Keys shorter than eight characters throw ArgumentOutOfRangeException here, and the
            // eight characters must encode to exactly eight bytes for DES.
            var keyBytes = Encoding.UTF8.GetBytes(key.Substring(0, 8));
            var inputByteArray = System.Convert.FromBase64String(value);

            using (var ms = new MemoryStream())
            {
                var des = new DESCryptoServiceProvider {Key = keyBytes, IV = IV};

                var desdecrypt = des.CreateDecryptor();
                var cs = new CryptoStream(ms, desdecrypt, CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // FlushFinalBlock removes the padding and writes the last block into ms before
                // ToArray reads it.
                cs.FlushFinalBlock();

                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static string Encrypt(string key, string value)
        {
            var inputByteArray = Encoding.UTF8.GetBytes(value);
            // A key shorter than eight characters passes this Substring but yields too few bytes,
            // which the Key setter rejects.
            var keyBytes = Encoding.UTF8.GetBytes(key.Substring(0, key.Length > 8 ? 8 : key.Length));

            using (var ms = new MemoryStream())
            {
                var des = new DESCryptoServiceProvider {Key = keyBytes, IV = IV};
                var desencrypt = des.CreateEncryptor();
                var cs = new CryptoStream(ms, desencrypt, CryptoStreamMode.Write);

                cs.Write(inputByteArray, 0, inputByteArray.Length);
                cs.FlushFinalBlock();

                return System.Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
