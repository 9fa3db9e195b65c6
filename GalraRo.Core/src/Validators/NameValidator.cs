/*
 * Unanchored, so any text containing two runs of two or more word characters split by whitespace
 * passes, e.g. "ab cd".
 */
namespace GalraRo.Core.Validators
{
    using System.Text.RegularExpressions;

    public static class NameValidator
    {
        public static bool ValidateFullName(string fullName)
        {
            Regex fullNameRegex = new Regex(@"\w{2,}\s+\w{2,}");
            return fullNameRegex.Match(fullName).Success;
        }
    }
}
