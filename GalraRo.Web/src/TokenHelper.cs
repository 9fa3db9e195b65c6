/*
 * Turns an object into a URL-safe token and back. The bytes from ToByteArray are protected with
 * MachineKey, using the class's full name as purpose, and then URL-token encoded; DecodeToken
 * reverses each step.
 */
using System;
using System.Web;
using System.Web.Security;
using GalraRo.Core;

namespace GalraRo.Web
{
    public static class TokenHelper
    {
        public static string CreateToken(Object data)
        {
            var serialized = data.ToByteArray();

            // The purpose string must match the one in DecodeToken, or Unprotect fails.
            var encrypted = MachineKey.Protect(serialized, typeof(TokenHelper).FullName);

            return HttpServerUtility.UrlTokenEncode(encrypted);
        }

        public static T DecodeToken<T>(string token)
        {
            try
            {
                var encrypted = HttpServerUtility.UrlTokenDecode(token);

                var serialized = MachineKey.Unprotect(encrypted, typeof(TokenHelper).FullName);

                return serialized.FromByteArrayToObject<T>();
            }
            catch (Exception)
            {
                // Any failure, including a malformed or altered token, yields default(T), e.g.
                // null for reference types.
                return default(T);
            }
        }
    }
}
