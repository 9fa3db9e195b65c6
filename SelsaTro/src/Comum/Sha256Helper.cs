/*
 * Produces a random token as a 64-character lowercase hexadecimal string. 32 bytes from a
 * cryptographic random generator are hashed with SHA-256, and the 32-byte digest is written out as
 * two hex digits per byte.
 */
using System.Security.Cryptography;
using System.Text;

namespace SelsaTro.Comum
{
    public static class Sha256Helper
    {
        public static string GerarSha256Aleatorio()
        {
            // Gera 32 bytes aleatórios seguros
            byte[] bytesAleatorios = new byte[32];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytesAleatorios);
            }

            using (var sha256 = SHA256.Create())
            {
                byte[] hashBytes = sha256.ComputeHash(bytesAleatorios);
                return BytesParaHex(hashBytes);
            }
        }

        private static string BytesParaHex(byte[] bytes)
        {
            // The capacity is exact at two characters per byte, so 32 bytes fill 64 characters.
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.AppendFormat("{0:x2}", b); // formata cada byte como 2 dígitos hex minúsculos
            }
            return sb.ToString();
        }
    }
}
