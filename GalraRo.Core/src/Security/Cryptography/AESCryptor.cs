/*
 * Encrypts and decrypts strings with AES, deriving both a 256-bit key and a 128-bit IV from the
 * key string and a random 32-byte salt through Rfc2898DeriveBytes. Encrypt emits Base64 of the
 * salt followed by the ciphertext, and Decrypt splits that same layout and re-derives key and IV
 * from the stored salt, so both sides need the same key string and salt size.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;

    public class AESCryptor
    {
        /// <summary>
        /// Salt length in bytes that prefixes every ciphertext; changing it makes existing values
        /// undecryptable.
        /// </summary>
        private static readonly int _saltSize = 32;

        public static string Decrypt(string ciphertext, string key)
        {
            if (string.IsNullOrEmpty(ciphertext))
                throw new ArgumentNullException("cipherText");
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            byte[] ciphertextBytes = Convert.FromBase64String(ciphertext);
            // Example: 32 salt bytes plus 16 cipher bytes arrive as 64 Base64 characters; the
            // first 32 bytes become the salt and the other 16 the AES input.
            byte[] salt = ciphertextBytes.Take(_saltSize).ToArray();
            byte[] ciphertextContentBytes = ciphertextBytes.Skip(_saltSize).Take(ciphertextBytes.Length - _saltSize).ToArray();

            using (Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(key, salt))
            {
                // Key then IV must be drawn in this order, as in Encrypt, because each GetBytes
                // call continues the same derived byte stream.
                byte[] derivedKey = derivedBytes.GetBytes(256 / 8);
                byte[] derivedInitVector = derivedBytes.GetBytes(128 / 8);

                using (AesManaged cipher = new AesManaged())
                {
                    using (ICryptoTransform decryptor = cipher.CreateDecryptor(derivedKey, derivedInitVector))
                    {
                        using (MemoryStream memoryStream = new MemoryStream(ciphertextContentBytes))
                        {
                            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                using (StreamReader streamReader = new StreamReader(cryptoStream))
                                {
                                    return streamReader.ReadToEnd();
                                }
                            }
                        }
                    }
                }
            }
        }

        public static string Encrypt(string plainText, string key)
        {
            if (string.IsNullOrEmpty(plainText))
                throw new ArgumentNullException("plainText");
            if (string.IsNullOrEmpty(key))
                throw new ArgumentNullException("key");

            byte[] saltBytes;
            byte[] derivedKey;
            byte[] derivedInitVector;
            // This overload generates a fresh random salt, so encrypting the same text twice gives
            // different output.
            using (Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(key, _saltSize))
            {
                saltBytes = derivedBytes.Salt;
                derivedKey = derivedBytes.GetBytes(256 / 8);
                derivedInitVector = derivedBytes.GetBytes(128 / 8);
            }

            using (AesManaged cipher = new AesManaged())
            {

                using (ICryptoTransform encryptor = cipher.CreateEncryptor(derivedKey, derivedInitVector))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(plainText);
                            }
                        }
                        // Read only after the writer and CryptoStream are disposed, since closing
                        // them writes the final padded block into memoryStream.
                        byte[] cipherTextBytes = memoryStream.ToArray();

                        // Appends the ciphertext after the salt in one array, giving the
                        // salt-then-ciphertext layout Decrypt expects.
                        Array.Resize(ref saltBytes, saltBytes.Length + cipherTextBytes.Length);
                        Array.Copy(cipherTextBytes, 0, saltBytes, _saltSize, cipherTextBytes.Length);

                        return Convert.ToBase64String(saltBytes);
                    }
                }
            }
        }
    }
}
