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
        /// Returns default(T) for null or empty input, so "".Cast&lt;int&gt;() is 0. Enum types go
        /// through a case-sensitive Enum.Parse, which also accepts numeric text such as "2". Every
        /// other type uses Convert.ChangeType with the current culture and throws on text that does
        /// not convert.
        /// </summary>
        public static T Cast<T>(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }

            if (!typeof(T).IsEnum)
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }

            return (T)Enum.Parse(typeof(T), value);
        }

        public static bool IsDateTime(this string value)
        {
            DateTime aux;

            // True when DateTime.TryParse accepts the text under the current culture; the parsed
            // value is discarded.
            return DateTime.TryParse(value, out aux);
        }

        public static bool IsNumeric(this string value)
        {
            double aux;

            // Uses double.TryParse's default styles, so text such as "1e3" or a number with the
            // culture's thousands separator counts as numeric.
            return double.TryParse(value, out aux);
        }

        public static bool IsValidEmail(this string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
            }
            catch (RegexMatchTimeoutException)
            {
                // A match that exceeds a configured regex timeout counts as invalid rather than
                // throwing.
                return false;
            }
        }

        public static string Join(this IList<string> list, string delimiter, bool trimString = false)
        {
            // Returns null, not an empty string, when the list is null or empty or when the
            // delimiter is null or empty.
            if (list == null || !list.Any() || string.IsNullOrEmpty(delimiter))
            {
                return null;
            }

            StringBuilder resultado = new StringBuilder();
            // The delimiter starts empty so nothing precedes the first item, and it is switched on
            // after that item. Example: ["a", " b"] with ", " and trimString true gives "a, b".
            string delimitador = string.Empty;

            foreach (string valor in list)
            {
                string valorResultado = valor;

                if (trimString)
                {
                    valorResultado = valorResultado.Trim();
                }

                // Concatenating a null item adds nothing, so without trimming ["a", null, "b"]
                // with "," gives "a,,b".
                resultado.Append(delimitador + valorResultado);
                
                if (string.IsNullOrEmpty(delimitador))
                {
                    delimitador = delimiter;
                }
            }

            return resultado.ToString();
        }

        public static string RemoveAccents(this string value)
        {
            // Encodes the text with the ISO-8859-8 code page and decodes the resulting bytes as
            // UTF-8. ASCII characters come through unchanged because both encodings share that
            // range.
            return Encoding.UTF8.GetString(Encoding.GetEncoding("iso-8859-8").GetBytes(value));
        }

        public static string RemoveSpecialCharacters(this string value)
        {
            // Strips exactly these ten characters, space included, wherever they occur; other
            // punctuation such as '.', '(' or '#' is kept. Example: "+55 (11) 9-8" becomes
            // "55(11)98".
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

        public static string ReplaceVariables(this string value, Dictionary<string, string> variables)
        {
            if (variables == null || !variables.Any())
            {
                // A null or empty dictionary returns the input unchanged, even when the input is
                // null.
                return value;
            }

            foreach (var variable in variables)
            {
                // Each key becomes a regex pattern with only '[' and ']' escaped, matched
                // case-insensitively, so "[Name]" also replaces "[NAME]". Other regex characters
                // in a key keep their meaning, and '$' in a value is read as a substitution. Keys
                // are applied one after another, so later keys also see text inserted by earlier
                // ones.
                value = Regex.Replace(value, variable.Key.Replace("[", @"\[").Replace("]", @"\]"), variable.Value, RegexOptions.IgnoreCase);
            }

            return value;
        }

        public static bool ToBoolean(this string value)
        {
            bool result;

            // A failed parse leaves result false, so anything other than "true" or "false" in any
            // case returns false.
            bool.TryParse(value, out result);

            return result;
        }

        public static byte ToByte(this string value)
        {
            byte result;

            // Text outside 0 to 255, such as "256", fails to parse and returns 0.
            byte.TryParse(value, out result);

            return result;
        }

        public static decimal ToDecimal(this string value)
        {
            decimal result = 0;

            // Null or unparsable text leaves the result at 0.
            decimal.TryParse(value, out result);

            return result;
        }

        public static double ToDouble(this string value)
        {           
            // Unlike the other To* methods, this throws on null or unparsable text instead of
            // returning 0.
            return double.Parse(value);
        }

        public static T ToEnum<T>(this string value)
        {
            // Case-insensitive, so "active" matches a member named Active; an unknown name throws
            // ArgumentException.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static float ToFloat(this string value)
        {
            float result;

            float.TryParse(value, out result);

            return result;
        }

        public static short ToInt16(this string current)
        {
            short result = 0;

            // Gives the same result as ToShort; out-of-range text such as "40000" gives 0.
            short.TryParse(current, out result);

            return result;
        }

        public static Int32 ToInt32(this string value)
        {
            Int32 result;

            Int32.TryParse(value, out result);

            return result;
        }

        public static Int64 ToInt64(this string current)
        {
            Int64 result = 0;

            // Gives the same result as ToLong, since Int64 and long are the same type.
            Int64.TryParse(current, out result);

            return result;
        }

        public static long ToLong(this string value)
        {
            long result;

            long.TryParse(value, out result);

            return result;
        }

        public static short ToShort(this string value)
        {
            short result;

            short.TryParse(value, out result);

            return result;
        }
    }
}
