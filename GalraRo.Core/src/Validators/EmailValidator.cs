/*
 * Reports whether a string matches a regular-expression pattern for an email address.
 */
namespace GalraRo.Core.Validators
{
    using System.Text.RegularExpressions;

    public static class EmailValidator
    {
        public static bool Validate(string email)
        {
            Regex emailRegex = new Regex(@"^[_A-Za-z0-9-\+]+(\.[_A-Za-z0-9-]+)*@[A-Za-z0-9-]+(\.[A-Za-z0-9]+)*(\.[A-Za-z]{2,})$");
            return emailRegex.Match(email).Success;
        }
    }
}
