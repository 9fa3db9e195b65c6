using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GalraRo.Core
{
    public static class StringExtensions
    {
        /// <summary>
        /// Null or empty input gives default(T). Enums go through case-sensitive Enum.Parse and
        /// every other type through Convert.ChangeType. So "42".Cast&lt;int&gt;() is 42, while an
        /// unknown enum name or "abc".Cast&lt;int&gt;() throws.
        /// </summary>
        public static T Cast<T>(this string value)
        {
            return string.IsNullOrEmpty(value) ? default(T) : (
                typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), value) :
                (T)Convert.ChangeType(value, typeof(T))
            );
        }

        public static bool IsDateTime(this string value)
        {
            DateTime dateTime;
            var result = DateTime.TryParse(value, out dateTime);
            return result;
        }

        /// <summary>
        /// Uses double's default number styles, so "1e3" and " 12 " pass as well as plain digits.
        /// </summary>
        public static bool IsNumeric(this string value)
        {
            double number;
            var result = double.TryParse(value, out number);
            return result;
        }

        public static bool IsValidEmail(this string email)
        {
            if (string.IsNullOrEmpty(email))
                return false;

            try
            {
                // Return true if email is in valid e-mail format.
                return Regex.IsMatch(email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null, not an empty string, for a null or empty list or an empty delimiter. The
        /// delimiter goes before every item after the first: ["a", " b"] with ", " and trimString
        /// true gives "a, b".
        /// </summary>
        public static string Join(this IList<string> list, string delimiter, bool trimString = false)
        {
            if (list == null || !list.Any() || string.IsNullOrEmpty(delimiter))
                return null;

            var sb = new StringBuilder();
            var inter = string.Empty;
            foreach (var item in list)
            {
                var item2 = item;
                if (trimString) item2 = item2.Trim();

                sb.Append($"{inter}{item2}");
                if (string.IsNullOrEmpty(inter)) inter = delimiter;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Função para retirar acentuações de uma string.
        /// Atenção! Restringe apenas aos acentos.
        /// </summary>
        public static string RemoveAccents(this string value)
        {
            // Encodes the text with the "iso-8859-8" code page and reads the bytes back as UTF-8,
            // so the result depends on how that code page maps each character. A null value
            // throws.
            return Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-8").GetBytes(value));
        }

        /// <summary>
        /// Função para retirar caracteres especiais, utilizados no tratamento de numeros e datas.
        /// </summary>
        public static string RemoveSpecialCharacters(this string value)
        {
            // Strips only these ten characters: space, -, +, =, !, @, ?, /, \ and *. Dots, commas,
            // colons and parentheses stay, so "(11) 9999-0000" becomes "(11)99990000".
            return value
                .Replace(" ", string.Empty)
                .Replace("-", string.Empty)
                .Replace("+", string.Empty)
                .Replace("=", string.Empty)
                .Replace("!", string.Empty)
                .Replace("@", string.Empty)
                .Replace("?", string.Empty)
                .Replace("/", string.Empty)
                .Replace("\\", string.Empty)
                .Replace("*", string.Empty);
        }

        /// <summary>
        /// Each key is used as a case-insensitive regex pattern with only square brackets escaped.
        /// So "[Name]" matches a literal "[name]", while any other regex metacharacters in a key
        /// keep their meaning. Keys apply one after another, so later keys also see text inserted
        /// by earlier ones.
        /// </summary>
        public static string ReplaceVariables(this string value, Dictionary<string, string> variables)
        {
            if (variables == null || !variables.Any())
                return value;

            foreach (var item in variables)
                value = Regex.Replace(value, item.Key.Replace("[", "\\[").Replace("]", "\\]"), item.Value, RegexOptions.IgnoreCase);

            return value;
        }

        public static bool ToBoolean(this string value)
        {
            bool converted;
            bool.TryParse(value, out converted);

            return converted;
        }

        public static byte ToByte(this string value)
        {
            byte converted;
            byte.TryParse(value, out converted);

            return converted;
        }

        public static decimal ToDecimal(this string value)
        {
            decimal converted = 0;
            decimal.TryParse(value, out converted);

            return converted;
        }

        /// <summary>
        /// Unlike the other To* methods, this throws on null or unparsable input.
        /// </summary>
        public static double ToDouble(this string value)
        {
            return double.Parse(value);
        }

        /// <summary>
        /// Matches names case-insensitively. An unknown name or null throws.
        /// </summary>
        public static T ToEnum<T>(this string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static float ToFloat(this string value)
        {
            float converted;
            float.TryParse(value, out converted);

            return converted;
        }

        public static short ToInt16(this string current)
        {
            Int16 value = 0;
            short.TryParse(current, out value);

            return value;
        }

        public static int ToInt32(this string value)
        {
            Int32 converted;
            Int32.TryParse(value, out converted);

            return converted;
        }

        public static Int64 ToInt64(this string current)
        {
            Int64 value = 0;
            Int64.TryParse(current, out value);

            return value;
        }

        public static long ToLong(this string value)
        {
            Int64 converted;
            Int64.TryParse(value, out converted);

            return converted;
        }

        public static short ToShort(this string value)
        {
            Int16 converted;
            Int16.TryParse(value, out converted);

            return converted;
        }
    }
}
