/*
 * Returns the MD5 digest of a string as 32 uppercase hexadecimal characters.
 */
namespace GalraRo.Core.Security.Cryptography
{
    using System.Security.Cryptography;
    using System.Text;

    public class MD5Cryptor
    {
        /// <summary>
        /// Text is encoded with Encoding.Default, which depends on the platform, so the same string
        /// can hash differently elsewhere; ToUpper turns the lowercase "x2" digits into uppercase.
        /// </summary>
        public static string GetMD5Hash(string input)
        {
            // Create a new instance of the MD5 object.
            MD5 md5Hasher = MD5.Create();

            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hasher.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString().ToUpper();
        }
    }
}
