/*
 * Hashes the UTF-8 bytes of a string with SHA-512 and returns the 64-byte digest as 128 uppercase
 * hexadecimal characters, two per byte.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System.Security.Cryptography;
    using System.Text;

    public static class SHA512Cryptor
    {
        public static string Hash(string value)
        {
            byte[] buffer = Encoding.UTF8.GetBytes(value);
            SHA512 sha = SHA512.Create();
            byte[] hash = sha.ComputeHash(buffer);

            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
