/*
 * Static helpers for web code: synchronous HTTP downloads to a byte array or a file, URL encoding,
 * client IP and host name lookup, a HEAD request for a Last-Modified time, and reading a named
 * request parameter from the form, the query string or a JSON body. Both download methods build a
 * fresh handler and cookie container on each call, use a ten-minute timeout, and add the caller's
 * cookies, filling in any missing domain from the URL host. Their HTTP calls block on Result
 * instead of awaiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using Microsoft.Owin;
using Newtonsoft.Json;

namespace GalraRo.Web
{
    public static class WebHelper
    {
        /// <summary>
        /// Returns the response body, or null when the status is not a success code.
        /// </summary>
        public static byte[] DownloadAllBytes(string url, IList<Cookie> cookies = null)
        {
            using (var clientHandler = new HttpClientHandler { CookieContainer = new CookieContainer() })
            using (var client = new HttpClient(clientHandler)
            {
                Timeout = TimeSpan.FromMinutes(10)
            })
            {
                if (cookies != null && cookies.Any())
                {
                    foreach (var cookie in cookies)
                    {
                        if (string.IsNullOrEmpty(cookie.Domain))
                        {
                            var uri = new Uri(url);
                            cookie.Domain = uri.Host;
                        }
                        clientHandler.CookieContainer.Add(cookie);
                    }
                }
                return client.GetAsync(url).Result is HttpResponseMessage response && response.IsSuccessStatusCode ? response.Content.ReadAsByteArrayAsync().Result : null;
            }
        }

        /// <summary>
        /// Streams the body into filePath, creating or overwriting the file; unlike
        /// DownloadAllBytes, GetStreamAsync throws on a non-success status, so no file is created
        /// in that case.
        /// </summary>
        public static void DownloadToFile(string url, string filePath, IList<Cookie> cookies = null)
        {
            using (var clientHandler = new HttpClientHandler { CookieContainer = new CookieContainer() })
            using (var client = new HttpClient(clientHandler)
            {
                Timeout = TimeSpan.FromMinutes(10)
            })
            {
                if (cookies != null && cookies.Any())
                {
                    foreach (var cookie in cookies)
                    {
                        if (string.IsNullOrEmpty(cookie.Domain))
                        {
                            var uri = new Uri(url);
                            cookie.Domain = uri.Host;
                        }
                        clientHandler.CookieContainer.Add(cookie);
                    }
                }
                using (var result = client.GetStreamAsync(url).Result)
                {
                    using (var fs = System.IO.File.Create(filePath))
                    {
                        result.CopyTo(fs);
                    }
                }
            }
        }

        /// <summary>
        /// Uses form-style encoding, so a space becomes + rather than %20.
        /// </summary>
        public static string EncodeUrl(this string url)
        {
            return HttpUtility.UrlEncode(url);
        }


        /// <summary>
        /// Web API stores the hosting context under MS_HttpContext when hosted on System.Web and
        /// under MS_OwinContext when hosted on OWIN; if neither key is present the result is null.
        /// </summary>
        public static string GetClientIpAddress(this HttpRequestMessage request)
        {
            if (request.Properties.ContainsKey("MS_HttpContext"))
            {
                // Parsing and reformatting normalises the address text and throws FormatException
                // if the text is not a valid IP.
                return IPAddress.Parse(((HttpContextBase) request.Properties["MS_HttpContext"]).Request.UserHostAddress).ToString();
            }
            if (request.Properties.ContainsKey("MS_OwinContext"))
            {
                return IPAddress.Parse(((OwinContext)request.Properties["MS_OwinContext"]).Request.RemoteIpAddress).ToString();
            }
            return null;
        }

        public static string GetClientIpAddress(this HttpRequestBase request)
        {
            // A null or empty host address gives null; otherwise it is normalised the same way as
            // above.
            return !string.IsNullOrEmpty(request.UserHostAddress) ? IPAddress.Parse(request.UserHostAddress).ToString() : null;
        }

        /// <summary>
        /// Resolves the caller's host name by reverse DNS, preferring the forwarded-for address;
        /// any exception, including a failed lookup, falls back to UserHostName.
        /// </summary>
        public static string GetHostName()
        {
            try
            {
                // Look for a proxy address first
                string remoteIpAddress = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];

                // If there is no proxy, get the standard remote address
                string requestIpAddress = !string.IsNullOrEmpty(remoteIpAddress) ? remoteIpAddress : HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
                var host = !string.IsNullOrEmpty(requestIpAddress) ? Dns.GetHostEntry(requestIpAddress) : null;
                return host != null ? host.HostName : HttpContext.Current.Request.UserHostName;
            }
            catch
            {
                return HttpContext.Current.Request.UserHostName;
            }
        }

        /// <summary>
        /// HEAD fetches only the headers; GetResponse throws on error statuses, and the cast
        /// requires an HTTP or HTTPS URL.
        /// </summary>
        public static DateTime? GetLastModifiedDateTimeFromUrl(string url)
        {
            var req = WebRequest.Create(url);
            req.Method = "HEAD";
            using (var resp = req.GetResponse())
            {
                return ((HttpWebResponse)resp).LastModified;
            }
        }

        /// <summary>
        /// A form value wins whenever it is non-null, even if it is empty, and the query string is
        /// checked only when the form lacks the name; a null or empty result then falls through to
        /// the JSON body.
        /// </summary>
        public static string GetPostData(this HttpContextBase context, string parameterName)
        {
            var form = context.Request.Form;
            var parameterValue = form != null && form[parameterName] != null ? form[parameterName] : context.Request.QueryString?[parameterName];

            if (!string.IsNullOrEmpty(parameterValue)) return parameterValue;

            // Rewinds the body because form parsing may already have read it; the reader is not
            // disposed, so the request stream stays open.
            context.Request.InputStream.Position = 0;
            context.Request.InputStream.Seek(0, System.IO.SeekOrigin.Begin);

            var objStreamReader = new System.IO.StreamReader(context.Request.InputStream);
            var postData = objStreamReader.ReadToEnd();

            if (string.IsNullOrEmpty(postData)) return null;

            // The indexer below needs a JSON object; malformed text or an array throws.
            dynamic jsonParams = JsonConvert.DeserializeObject(postData);

            // Formatting the token's value invariantly means {"page": 2.5} returns "2.5" whatever
            // the server culture.
            return jsonParams != null && jsonParams[parameterName] != null ? Convert.ToString(jsonParams[parameterName].Value, System.Globalization.CultureInfo.InvariantCulture) : null;
        }
    }
}
