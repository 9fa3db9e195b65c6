/*
 * Signs users in and out with ASP.NET forms authentication. Every Authenticate overload ends up in
 * the three-argument version, which encrypts a ticket valid for 15 days and writes it as the forms
 * cookie on the current response. SignOut ends both the session and the forms login, and on
 * request it builds a logout URL that leads back to this site. SignOutAndRedirect turns that URL
 * into a redirect result.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using GalraRo.Core.Security;

namespace GalraRo.Web
{
    public static class AuthenticationHelper
    {
        public static void Authenticate(string user)
        {
            Authenticate(user, false, null);
        }

        public static void Authenticate(string user, string domain)
        {
            Authenticate(user, false, domain);
        }

        public static void Authenticate(string user, bool isPersistent, string domain)
        {
            // Version 1 ticket, issued now and expiring 15 days later, with empty user data. The
            // expiry inside the ticket applies even when the cookie itself lasts only for the
            // browser session.
            var ticket = new FormsAuthenticationTicket(
                1,
                user,
                DateTime.Now,
                DateTime.Now.AddDays(15),
                isPersistent,
                string.Empty,
                FormsAuthentication.FormsCookiePath);

            string hash = FormsAuthentication.Encrypt(ticket);

            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, hash);
            // A null or empty domain leaves the cookie scoped to the current host.
            if (!string.IsNullOrEmpty(domain)) cookie.Domain = domain;
            // Only persistent logins get a dated cookie, so the browser drops other cookies when
            // it closes.
            if (isPersistent) cookie.Expires = DateTime.Now.AddDays(15);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static string SignOut(bool redirectBack = false)
        {
            HttpContext.Current.Session.Abandon();
            FormsAuthentication.SignOut();

            // Without redirectBack the caller gets null and must build the response itself.
            if (!redirectBack) return null;

            // Monta URL para redirecionar para o UNIDOS voltando para o mesmo link                                
            var logoutUrl = new UriBuilder(AuthConfig.LogoutUrl);
            // Only the scheme, host and port of the current request are kept, so the return
            // address is the site root and the path and query are dropped.
            var thisUrl = new UriBuilder(
                HttpContext.Current.Request.Url.Scheme,                                                 // Scheme
                HttpContext.Current.Request.Url.Host,                                                   // Hostname
                HttpContext.Current.Request.Url.Port);                                                  // Port                
            // This replaces any query the configured logout URL already had.
            logoutUrl.Query = string.Format("ReturnUrl={0}", thisUrl);

            return logoutUrl.ToString();
        }

        public static ActionResult SignOutAndRedirect(bool redirectBack = false)
        {
            var redirectUrl = SignOut(redirectBack);
            // Null means no redirect was asked for, and the caller must then supply its own
            // result.
            return !string.IsNullOrEmpty(redirectUrl) ? new RedirectResult(redirectUrl) : null;
        }
    }
}
