/*
 * Classifies ASCII character codes and builds random strings from a cryptographic random source,
 * drawing codes and rejecting the ones CharCodeIsSpecialCharacter flags.
 */
namespace GalraRo.Core.Text
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public static class StringHelper
    {
        public static bool CharCodeIsNumber(int charCode)
                {
                    return charCode >= 48 && charCode <= 57;
                }

        public static bool CharCodeIsSpecialCharacter(int charCode)
                {
                    return ((charCode >= 33 && charCode <= 47) && charCode != 44) || (charCode >= 58 && charCode <= 64) || (charCode >= 91 && charCode <= 96);
                }

        public static string GetRandomString(int length)
        {
            var result = new StringBuilder();
            var buffer = new byte[4];

            using (var rnd = RandomNumberGenerator.Create())
            {
                // A length of zero or less returns an empty string.
                while (result.Length < length)
                {
                    rnd.GetBytes(buffer);
                    // num lies in 33..121, so after rejection the string holds only digits, A–Z,
                    // a–y and the comma (44), which the special-character test excludes.
                    var num = 33 + (int)(BitConverter.ToUInt32(buffer, 0) % 89);
                    if (CharCodeIsSpecialCharacter(num))
                        continue;
                    result.Append((char)num);
                }
            }

            return result.ToString();
        }
    }
}
