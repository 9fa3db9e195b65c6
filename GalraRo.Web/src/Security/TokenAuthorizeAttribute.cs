/*
 * Authorizes Web API actions by taking a token from the JSON request body, or else from the
 * "token" query parameter, and checking it against a remote validation endpoint built from
 * AuthConfig with the token and client IP. A success response that deserializes into a
 * UserCredential is stored in the session under "User"; any other outcome sets a 403 response.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Net;
using System.Net.Http;
using GalraRo.Core.Security.Credentials;
using GalraRo.Core.Security;
using System.Net.Http.Headers;

namespace GalraRo.Web.Security
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class TokenAuthorizeAttribute : System.Web.Http.AuthorizeAttribute
    {
        //Override this method  
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            dynamic data = null;
            try {
                // The body is read synchronously; malformed JSON becomes null so the query string
                // is tried next.
                data = JsonConvert.DeserializeObject(actionContext.Request.Content.ReadAsStringAsync().Result);
            } catch (JsonException) {
                data = null;
            }
            if( data == null || data.token == null || String.IsNullOrEmpty(data.token.ToString()) ) {
                var queryParameters = actionContext.Request.GetQueryNameValuePairs().Where( x => x.Key == "token");
                // ToDictionary throws if the query repeats the "token" key.
                var d = queryParameters.ToDictionary(x => x.Key, x => x.Value);
                if(d.ContainsKey("token")) {
                    // An anonymous object keeps the later dynamic data.token access working for
                    // both sources.
                    data = new { token = d["token"]};
                }
            }

            if(data == null || data.token == null || string.IsNullOrEmpty(data.token.ToString())) {
                HandleUnauthorizedRequest(actionContext);
            } else {
                using (HttpClient client = new HttpClient())
                {
                    client.BaseAddress = new Uri(AuthConfig.RestApiBaseAddress);

                    // The URL-encoded token and client IP fill the first and second placeholders
                    // of the path format.
                    HttpResponseMessage response = client.GetAsync(string.Format(AuthConfig.ValidateTokenPath, HttpUtility.UrlEncode(data.token.ToString()), WebHelper.GetClientIpAddress(actionContext.Request))).Result;

                    string str = (response != null && response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : null);

                    if(str != null)
                    {
                        var objAuth = JsonConvert.DeserializeObject<UserCredential>(str);
                        if(objAuth != null)
                        {
                            // Persist user in session
                            HttpContext.Current.Session[ "User" ] = objAuth;
                            // Returning here skips base.OnAuthorization on success.
                            return;
                        }
                    }
                    HandleUnauthorizedRequest(actionContext);
                }
                base.OnAuthorization(actionContext);
            }
        }
        protected override void HandleUnauthorizedRequest(System.Web.Http.Controllers.HttpActionContext actionContext)
        {
            // Setting Response short-circuits the action with 403 Forbidden instead of the base
            // class's 401.
            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden, new {
                msg = "Token inválido"
            });
        }
    }
}
